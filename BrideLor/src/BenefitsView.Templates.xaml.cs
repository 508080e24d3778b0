/*
 * Declares BenefitRowTemplate's two fields: the owning page and the parent values array.
 */
namespace BrideLor
{
    public partial class BenefitsView
    {
        private sealed partial class BenefitRowTemplate
        {
            internal object[] parentValues;
            internal BenefitsView root;
        }
    }
}
