// Named elements of ManagerHandleMissedPunchRequestView that its hand-kept InitializeComponent assigns (XamlG would declare them).
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace BrideLor.Views.ManagerDashboard
{
    public partial class ManagerHandleMissedPunchRequestView
    {
        private Button ApprovePunch;
        private StackLayout CancelTouchArea;
        /// <summary>
        /// ChevronBack is the only field of SvgCachedImage type, which is why this file needs the
        /// FFImageLoading namespace.
        /// </summary>
        private SvgCachedImage ChevronBack;
        private Button DenyPunch;
        private Label EmployeeNote;
        private Label NotesFrom;
        private Label TitleLabel;
        private Label lblCantLoadPunches;
        /// <summary>
        /// lblPunchStatus is the only CustomLabel; the other text fields are plain Labels.
        /// </summary>
        private CustomLabel lblPunchStatus;
        private Label lblPunchesFor;
        private Label lblRetryMessage;
        private StackLayout slActualDetails;
        private BindableStackLayout slPunches;
    }
}
