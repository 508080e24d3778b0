/*
 * Declares fields for the named elements of TimeSheetDetailsView: the retry area, a header with
 * previous-day and next-day arrows, the hour and allocation labels, the allocations stack, the
 * add-allocation row, the total labels and the save button.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class TimeSheetDetailsView
    {
        private TimeSheetDetailsView vwTimeSheetDetails;
        private FeatureRefreshView featureRefreshView;
        private Label lblRetryMessage;
        private StackLayout HeaderLayout;
        private StackLayout slPrevDay;
        private SvgCachedImage leftArrow;
        private StackLayout slNextDay;
        private SvgCachedImage rightArrow;
        private Label lblPunchedHours;
        private Label lblAllocations;
        private Label lblHours;
        private BindableStackLayout allocations;
        private StackLayout slAddAllocation;
        private Label lblAddAllocation;
        private Label lblTotalHours;
        private Label lblToday;
        private Label lblPayPeriodTotal;
        private Button btnSaveHours;
    }
}
