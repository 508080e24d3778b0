namespace BrideLor
{
    public partial class BenefitsView
    {
        private sealed partial class fp
        {
            internal object[] parentValues;
            internal BenefitsView root;
        }
    }
}
