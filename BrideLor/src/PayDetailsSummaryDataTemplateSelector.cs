/*
 * Picks SummaryTotalTemplate for the summary item whose Header equals the localised total pay
 * label, and SummaryDataTemplate for every other summary item.
 */
using BrideLor.ViewModels.PayDetails;
using Xamarin.Forms;

namespace BrideLor
{
    public class PayDetailsSummaryDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SummaryTotalTemplate { get; set; }
        public DataTemplate SummaryDataTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Because of the direct cast, an item that is not a PayDetailSummaryViewModel throws
            // InvalidCastException. A null item throws when Header is read.
            if (((PayDetailSummaryViewModel)item).Header == ResourceHandler.GetPropertyValue("lblTotalPay"))
            {
                return SummaryTotalTemplate;
            }
            return SummaryDataTemplate;
        }
    }
}
