// Named elements of TimeCardDetailsView that its hand-kept InitializeComponent assigns (XamlG would declare them).
using Xamarin.Forms;

namespace BrideLor
{
    public partial class TimeCardDetailsView
    {
        /// <summary>
        /// Each field stays null until InitializeComponent assigns it, so any code that reads one
        /// must run after that call.
        /// </summary>
        private Label ReportAMissedPunch;
        private Label TimecardDetailsExceptionMessage;
        private Label TimecardError;
        private Label TimecardMissedPunch;
        private BoxView bvAdditionalPay;
        private Grid dgPunches;
        /// <summary>
        /// featureRefreshView and lblRetryMessage form the error and retry area, kept apart from
        /// the schedule and actual-hours sections.
        /// </summary>
        private FeatureRefreshView featureRefreshView;
        private Label lblActual;
        private Label lblActualHours;
        private Label lblAdditionalPay;
        private Label lblAsOf;
        private Label lblDepartmentAndEarningCodes;
        private Label lblGuide;
        /// <summary>
        /// lblNoScheduleData and lblNoTimeLogged are the only fields here typed CustomLabel; the
        /// rest use Xamarin.Forms types.
        /// </summary>
        private CustomLabel lblNoScheduleData;
        private CustomLabel lblNoTimeLogged;
        private Label lblOtherHours;
        private Label lblRetryMessage;
        private Label lblSchedule;
        private Label lblScheduleData;
        private Label lblScheduleHours;
        private Label lblScheduleTotal;
        private Label lblTimeCardDetailDay;
        private Label lblTimeCardDetailsDate;
        private Grid punchErrors;
        private StackLayout reportMissedPunch;
        private StackLayout slActualDetails;
        private StackLayout slAdditionalPay;
        private StackLayout slAdditionalPayData;
        private StackLayout slDataContainer;
        private StackLayout slDepartmentAndEarningCodes;
        private StackLayout slDepartmentAndEarningCodesData;
        private StackLayout slGuide;
        private StackLayout slOtherHours;
        private StackLayout slOtherHoursData;
        private StackLayout slScheduleDetails;
        private StackLayout slTimeCardDetail;
        private StackLayout slTimeCardDetailsItems;
        private TimeCardDetailsView vwTimeCardDetails;
    }
}
