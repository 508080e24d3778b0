/*
 * Named elements of the benefit detail page that LoadUIControls fills and binds: the title and
 * warning labels, the empty-state text, and the lists of details, dependents, beneficiaries and
 * resources.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public partial class BenefitDetailsView
    {
        private BenefitDetailsView vwBenefitDetails;
        private CustomLabel TitleText;
        private CustomLabel SubTitleText;
        private Label NoRecordsText;
        private Label lblEOIWarning;
        private ListView BenefitDetailsList;
        private Label lblDependents;
        private ListView DependentsList;
        private Label lblBeneficiaries;
        private ListView BeneficiariesList;
        private Label lblResources;
        private StackLayout ResourcesList;
    }
}
