/*
 * Modal page where a manager approves or denies one missed punch request. The constructor binds a
 * ManagerHandleMissedPunchRequestViewModel built from the request info and fills in localized
 * labels. While the page is visible, it listens for string-sent MessagingCenter messages. A
 * success message shows a toast naming the employee, sets the app-wide refresh flags and closes
 * the modal. A failure message shows an alert and keeps the page open. The subscriptions are
 * removed when the page disappears.
 */
using BrideLor.Models.ManagerDashboard;
using BrideLor.ViewModels.ManageEmployeeProfile.Overlays;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor.Views.ManagerDashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManagerHandleMissedPunchRequestView : ContentPage
    {
        private readonly IToast _toastInterface;
        /// <summary>
        /// Kept so the success toasts can format the employee's FirstName into the localized
        /// message.
        /// </summary>
        private readonly MissedPunchRequestInfo _missedPunchRequestInfo;

        public ManagerHandleMissedPunchRequestView(MissedPunchRequestInfo missedPunchRequestInfo)
        {
            InitializeComponent();

            _toastInterface = DependencyService.Get<IToast>();
            _missedPunchRequestInfo = missedPunchRequestInfo;

            // The same request info is passed to the view model.
            BindingContext = new ManagerHandleMissedPunchRequestViewModel(_missedPunchRequestInfo);

            LoadUI();
        }

        private void LoadUI()
        {
            TitleLabel.Text = ResourceHandler.GetPropertyValue("MissedPunchRequest");
            TitleLabel.Style = DeviceStyles.GetStyle_FeedbackToolbarTitle();
            ApprovePunch.Text = ResourceHandler.GetControlValue("ApprovePunch");
            DenyPunch.Text = ResourceHandler.GetControlValue("DenyPunch");
            lblCantLoadPunches.Text = ResourceHandler.GetControlValue("CantLoadPunches");
            lblRetryMessage.Text = ResourceHandler.GetControlValue("lblRetry");
        }

        protected override void OnAppearing()
        {
            // The string literal "MissedPunchRequestModal" is the subscriber identity, so
            // OnDisappearing must unsubscribe with the same literal and message names.
            MessagingCenter.Subscribe<string>("MissedPunchRequestModal", "PopBack", async sender =>
            {
                await Navigation.PopModalAsync();
            });
            MessagingCenter.Subscribe<string>("MissedPunchRequestModal", "ApproveSuccess", async sender =>
            {
                _toastInterface.ShowToast(string.Format(ResourceHandler.GetControlValue("MissedPunchRequestApproved"), _missedPunchRequestInfo.FirstName), true, true);
                SetRefreshFlags();
                await Navigation.PopModalAsync();
            });
            MessagingCenter.Subscribe<string>("MissedPunchRequestModal", "DenySuccess", async sender =>
            {
                _toastInterface.ShowToast(string.Format(ResourceHandler.GetControlValue("MissedPunchRequestDenied"), _missedPunchRequestInfo.FirstName), true, true);
                SetRefreshFlags();
                await Navigation.PopModalAsync();
            });
            // Failure handlers only show an alert and do not pop, so the manager can retry from
            // this page.
            MessagingCenter.Subscribe<string>("MissedPunchRequestModal", "ApproveFail", sender =>
            {
                AlertsHelper.DisplayAlertWithDictionaryData("MissedPunchRequest", "MissedPunchRequestNotApproved", "AlertOk", null);
            });
            MessagingCenter.Subscribe<string>("MissedPunchRequestModal", "DenyFail", sender =>
            {
                AlertsHelper.DisplayAlertWithDictionaryData("MissedPunchRequest", "MissedPunchRequestNotDenied", "AlertOk", null);
            });
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Pairing these unsubscribes with the subscribes in OnAppearing keeps handlers from
            // being registered twice if the page appears again.
            MessagingCenter.Unsubscribe<string>("MissedPunchRequestModal", "PopBack");
            MessagingCenter.Unsubscribe<string>("MissedPunchRequestModal", "ApproveSuccess");
            MessagingCenter.Unsubscribe<string>("MissedPunchRequestModal", "DenySuccess");
            MessagingCenter.Unsubscribe<string>("MissedPunchRequestModal", "ApproveFail");
            MessagingCenter.Unsubscribe<string>("MissedPunchRequestModal", "DenyFail");
            base.OnDisappearing();
        }

        /// <summary>
        /// Sets flags on the shared Util instance after a successful approve or deny.
        /// </summary>
        private void SetRefreshFlags()
        {
            Util.Instance.RefreshManagerTimeCard = true;
            Util.Instance.RefreshManageEmployeeDailyDetailsView = true;
            Util.Instance.UpdateTimeCardExceptionCounts = true;
            Util.Instance.UpdateTimeCardsList = true;
        }
    }
}
