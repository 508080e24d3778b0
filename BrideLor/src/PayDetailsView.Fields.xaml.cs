/*
 * Holds the pay details page's accrual and summary row templates.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public partial class PayDetailsView
    {
        private DataTemplate accrualDataTemplate;
        private DataTemplate summaryDataTemplate;
    }
}
