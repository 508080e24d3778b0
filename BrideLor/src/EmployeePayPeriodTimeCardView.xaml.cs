/*
 * A Xamarin.Forms page that shows one employee's pay-period time card, with its view model as the
 * binding context. The constructor wires view model events for a selected day, a finished approval
 * and a chosen time-off request, then starts the first load. Tapping a day or a request pushes a
 * detail page, but only after a session check and a tap lock. The approval button asks for
 * confirmation before posting, and OnAppearing reloads the details when the shared Util flag is
 * set.
 */
using System;
using BrideLor.Models.ManageTimeOff;
using BrideLor.Models.ManagerDashboard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeePayPeriodTimeCardView : ITapLock
    {
        private EmployeePayPeriodTimeCardViewModel _vm;
        private readonly IActivityIndicator _activityIndicator;

        public TapLockVars TapLockVars { get; set; }

        #region Contructors
        public EmployeePayPeriodTimeCardView(TimeCardInfo timeCardInfo)
        {
            // The view model is assigned before InitializeComponent, so the XAML bindings find it
            // when they are built.
            BindingContext = _vm = new EmployeePayPeriodTimeCardViewModel(timeCardInfo);
            InitializeComponent();
            // IsCurrentPayPeriod picks the style id: true gives "CurrentPayPeriodTimeCard", false
            // gives "PreviousPayPeriodTimeCard".
            string timecardContentPageStyleId = timeCardInfo.IsCurrentPayPeriod ? "CurrentPayPeriodTimeCard" : "PreviousPayPeriodTimeCard";
            vwEmployeePayPeriodTimeCard.StyleId = timecardContentPageStyleId;
            LoadUIControls();
            _vm.DaySelected += NavigateToDailyDetails;
            _vm.HandlePostTimeCardApproval += HandlePostTimeCardApproval;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // The shared flag is cleared here, so the first OnAppearing does not start a second
            // load on top of LoadData.
            Util.Instance.RefreshManageEmployeePayPeriodView = false;
            _vm.LoadData();
            _vm.ShowManageTimeoffRequestDetails += ShowManageTimeOffRequestDetails;
        }

        #endregion

        private void LoadUIControls()
        {
            if (Device.RuntimePlatform == Device.iOS)
                vwEmployeePayPeriodTimeCard.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
        }
        /// <summary>
        /// The default null arguments let this run either as a click handler or as a direct call
        /// with no arguments.
        /// </summary>
        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
			_activityIndicator.ShowActivityIndicator();
            _vm?.LoadTimeCardDetailsForEmployee();
            _activityIndicator.HideActivityIndicator();
        }
        
		private async void NavigateToDailyDetails(object sender, EventArgs e)
        {
            // If there is no valid session, or AcquireTapLock returns false, the tap is ignored.
            if (!Util.Instance.HasValidSession(false))
                return;
            if (!this.AcquireTapLock())
                return;
            BrideLorMainApp.DisplayNetworkError();
            Logger.TrackEvent("User Accessed Employee's timecard daily details");
            // The handler ignores its arguments and reads the chosen day from _vm.TimeCardDayInfo,
            // which must already be set when DaySelected is raised.
            await Navigation.PushAsync(new EmployeeTimeCardDailyDetailsView(_vm.TimeCardDayInfo));
        }

        public void HandlePostTimeCardApproval(object sender, EventArgs args = null)
        {
            if (btnTimeCardApproval != null)
            {
                // Clearing Command, not just restyling the button, stops further taps from posting
                // the approval again.
                btnTimeCardApproval.Style = DeviceStyles.GetStyle_DisabledButton(AppConstants.Font14, 50);
                btnTimeCardApproval.Command = null;
            }
        }

        private void DisplayConfirmationPopup(object sender, EventArgs e)
        {
            // The prompt appears only if approval is enabled and the verbiage is not blank;
            // otherwise the tap does nothing.
            if (_vm.IsTimeCardApprovalEnabled &&
                !string.IsNullOrWhiteSpace(_vm.ApprovalVerbiage))
            {
                AlertsHelper.DisplayQuestion(ResourceHandler.GetPropertyValue("lblApproveTimeCard"), _vm.ApprovalVerbiage, ResourceHandler.GetPropertyValue("lblApprove"), ResourceHandler.GetPropertyValue("lblCancel"), async (yes) =>
                {
                    if (yes)
                        await _vm.PostTimeCardApproval();
                });
            }
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Pages elsewhere can set this flag to make this page reload when it shows again.
            if (Util.Instance.RefreshManageEmployeePayPeriodView)
            {
                _activityIndicator?.ShowActivityIndicator();
                _vm?.LoadTimeCardDetailsForEmployee();
            }
        }
        private async void ShowManageTimeOffRequestDetails(object sender, ManageTimeOffRequest timeOffRequest)
        {
            if (!Util.Instance.HasValidSession(false))
                return;
            if (!this.AcquireTapLock())
                return;
            BrideLorMainApp.DisplayNetworkError();
            Logger.TrackEvent("User Accessed Employee's time off details");
            ManageTimeOffDetailsView detailsView = new ManageTimeOffDetailsView(timeOffRequest);
            // The false argument pushes the detail page without animation.
            await Navigation.PushAsync(detailsView, false);
        }
    }
}
