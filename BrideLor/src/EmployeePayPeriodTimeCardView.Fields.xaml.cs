// Named elements of EmployeePayPeriodTimeCardView that its hand-kept InitializeComponent assigns (XamlG would declare them).
using Xamarin.Forms;

namespace BrideLor
{
    public partial class EmployeePayPeriodTimeCardView
    {
        private Label PTOErrorCallout;
        private Label TimeCardErrorCallout;
        private Button btnTimeCardApproval;
        /// <summary>
        /// The FeatureRefreshView field and the labels around it are plain references that the
        /// view's code reads and updates, not bindable properties of their own.
        /// </summary>
        private FeatureRefreshView featureRefreshView;
        private Label lblPayPeriod;
        private Label lblPayPeriodDates;
        private Label lblPayPeriodEndInDays;
        private Label lblRetryMessage;
        /// <summary>
        /// slEarningCodeHours and slPayPeriodDailyHours get their rows from
        /// EarningCodeHoursTemplate and PayPeriodDailyHoursTemplate in the templates part of this
        /// class.
        /// </summary>
        private BindableStackLayout slEarningCodeHours;
        private StackLayout slPayPeriod;
        private BindableStackLayout slPayPeriodDailyHours;
        private EmployeePayPeriodTimeCardView vwEmployeePayPeriodTimeCard;
    }
}
