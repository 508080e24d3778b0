/*
 * Chooses a row template for pay detail items. Deduction rows whose key is one of the totals
 * labels get TotalTemplate, other deductions get DataTemplate, and summary items get
 * AccrualDataTemplate.
 */
using BrideLor.ViewModels.PayDetails;
using Xamarin.Forms;

namespace BrideLor
{
    public class PayDetailsDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TotalTemplate { get; set; }
        public DataTemplate DataTemplate { get; set; }
        public DataTemplate AccrualDataTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is PayDetailDeductionViewModel deductionViewModel)
            {
                // The three labels are looked up on every call. The comparison is an exact,
                // case-sensitive match against those localised strings.
                if (deductionViewModel.DeductionKey == ResourceHandler.GetPropertyValue("lblTotalDeductions") ||
                deductionViewModel.DeductionKey == ResourceHandler.GetPropertyValue("lblTotalTaxes") ||
                deductionViewModel.DeductionKey == ResourceHandler.GetPropertyValue("lblNetWages"))
                {
                    return TotalTemplate;
                }
                return DataTemplate;
            }
            else if (item is PayDetailSummaryViewModel)
            {
                return AccrualDataTemplate;
            }
            else
            {
                // Any other item type, including null, falls back to DataTemplate.
                return DataTemplate;
            }
        }
    }
}
