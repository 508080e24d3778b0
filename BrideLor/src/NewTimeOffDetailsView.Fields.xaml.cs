/*
 * Holds the named elements of the time-off details page: approval and denial icons with their
 * labels, the date, hours and benefit labels, the list of requested days, the note editor, the
 * available and new balance rows, and the delete and cancel buttons.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class NewTimeOffDetailsView
    {
        private NewTimeOffDetailsView vwNewTimeOffDetails;
        private SvgCachedImage iconApproved;
        private Label lblTimeOffRequestApproved;
        private SvgCachedImage iconDenied;
        private Label lblTimeOffRequestDenied;
        private Label lblDate;
        private Label lblTotalHours;
        private Label lblBenefit;
        private Label DaysAndHours;
        /// <summary>
        /// Its rows are built by DayTemplateLoader.
        /// </summary>
        private BindableStackLayout slTimeOffHours;
        private CustomEditor NoteEditor;
        private StackLayout slAvailableBalance;
        private Label lblAvailableBalance;
        private Label lblAvailableBalanceInfo;
        private Label lblAvailableHours;
        private StackLayout slNewBalance;
        private Label lblNewBalance;
        private Label lblNewBalanceInfo;
        private Label lblNewHours;
        private Button btnDelete;
        private Button btnCancelRequest;
        private Label lblCannedResponse;
    }
}
