using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class TimeOffView
    {
        /// <summary>
        /// Assigned by the hand-written InitializeComponent in TimeOffView, where vwTimeOff is set
        /// to the page itself. The types here must match what is assigned there.
        /// </summary>
        private TimeOffView vwTimeOff;
        private StackLayout HeaderLayout;
        private StackLayout slPolicies;
        private Picker pickerPolicies;
        private SvgCachedImage imgSelector;
        private CustomLabel AvailableTitleText;
        private CustomLabel AvailableSubTitleText;
        private CustomLabel UsedTitleText;
        private CustomLabel UsedSubTitleText;
        private StackLayout slTimeOff;
        private CustomButton RequestTimeOff;
        private FeatureRefreshView featureRefreshView;
        private Label lblRetryMessage;
        private CustomNavigationList TimeOffRequests;
        private CustomLabel RecentTimeOffRequestsLabel;
    }
}
