/*
 * Builds the page's controls and fixed texts, then binds the page to the given view model.
 */
namespace BrideLor
{
    public partial class BenefitDetailsView
    {
        public BenefitDetailsView(BenefitDetailsViewModel viewModel)
        {
            InitializeComponent();
            LoadUIControls();
            BindingContext = viewModel;
        }
    }
}
