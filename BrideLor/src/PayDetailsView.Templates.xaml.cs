/*
 * Declares SummaryTotalTemplate's chain of enclosing objects and the page it belongs to.
 */
namespace BrideLor
{
    public partial class PayDetailsView
    {
        private sealed partial class SummaryTotalTemplate
        {
            internal object[] parentValues;
            internal PayDetailsView root;
        }
    }
}
