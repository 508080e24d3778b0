using BrideLor.ViewModels.PayDetails;

namespace BrideLor
{
    public partial class PayDetailsView
    {
        /// <summary>
        /// One pay stub (this period or year to date) shown inside the pay details page.
        /// </summary>
        public PayDetailsView(PayDetailsViewModel viewModel) : this()
        {
            BindingContext = viewModel;
        }

        public bool IsYearToDate
        {
            get => (bool)GetValue(IsYearToDateProperty);
            set => SetValue(IsYearToDateProperty, value);
        }
    }
}
