/*
 * Holds the named elements of the pay period time sheet page: the refresh and retry views, the
 * locked notice, the pay period header labels, the daily hours and item layouts, the approval
 * section with its info block, divider, button and list, and the approval popup's warning, title
 * and buttons.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class PayPeriodTimeSheetView
    {
        private PayPeriodTimeSheetView vwPayPeriodTimeSheet;
        private FeatureRefreshView featureRefreshView;
        private Label lblRetryMessage;
        private Label lblTimeSheetLocked;
        private StackLayout slPayPeriod;
        private Label lblPayPeriod;
        private Label lblPayPeriodEndInDays;
        private Label lblPayPeriodDates;
        private StackLayout slPayPeriodDailyHours;
        private StackLayout slPayPeriodItems;
        private StackLayout slTimeSheetApproval;
        private StackLayout slApproveTimeSheetInfo;
        private SvgCachedImage imgApproveTimeSheetInfo;
        private Label lblApproveTimeSheetInfo;
        private BoxView divTimeSheetApproval;
        private Button btnTimeSheetApproval;
        /// <summary>
        /// Its height is set from the approval count in HandleGetTimeSheetApproval.
        /// </summary>
        private ListView lvTimeSheetApproval;
        private StackLayout slWarning;
        private Label lblApprovalPopupTitle;
        private Button btnCancelApproval;
        private Button btnConfirmApproval;
    }
}
