/*
 * Shows one ExceptionInfo as a page whose bindings come from a
 * ManagerAcknowledgeExceptionViewModel built from that same object. The constructor loads the
 * XAML, sets the binding context and fills the visible texts from localized resources. While the
 * page is visible, it listens for three MessagingCenter messages: one closes it, one reports
 * success and closes it, and one reports failure and leaves it open. All three handlers are
 * removed when the page disappears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BrideLor.Models.ManagerDashboard;
using BrideLor.ViewModels.ManageEmployeeProfile;

namespace BrideLor.Views.ManageEmployeeProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManagerAcknowledgeExceptionView
    {
        private readonly IToast _toastInterface;
        /// <summary>
        /// Kept after construction because the success handler reads its FirstName to build the
        /// toast text.
        /// </summary>
        private readonly ExceptionInfo _exceptionInfo;

        public ManagerAcknowledgeExceptionView(ExceptionInfo exceptionInfo)
        {
            InitializeComponent();

            _toastInterface = DependencyService.Get<IToast>();
            _exceptionInfo = exceptionInfo;
            BindingContext = new ManagerAcknowledgeExceptionViewModel(_exceptionInfo);

            LoadUI();
        }

        void LoadUI()
        {
            TitleLabel.Text = ResourceHandler.GetPropertyValue("ExceptionDetails");
            TitleLabel.Style = DeviceStyles.GetStyle_FeedbackToolbarTitle();

            AcknowledgeException.Text = ResourceHandler.GetControlValue("Acknowledge");
            ErrorMessage.Text = ResourceHandler.GetControlValue("ExceptionDetailsError");
            ThisIsTheRetryMessage.Text = ResourceHandler.GetControlValue("lblRetry");
            ManagerNote.Placeholder = ResourceHandler.GetControlValue("lblNotePlaceholder");
            Cancel.Text = ResourceHandler.GetControlValue("lblCancel");
        }

        protected override void OnAppearing()
        {
            // All three subscriptions use the fixed subscriber key "AcknowledgeExceptionModal" and
            // a string sender type, so Unsubscribe must pass the same key and type to remove them.
            MessagingCenter.Subscribe<string>("AcknowledgeExceptionModal", "PopBack", async (sender) =>
            {
                await Navigation.PopModalAsync();
            });

            MessagingCenter.Subscribe<string>("AcknowledgeExceptionModal", "PopSuccess", async (sender) =>
            {
                // The localized success text is a format string, and the employee's first name
                // fills its placeholder.
                _toastInterface.ShowToast(string.Format(ResourceHandler.GetControlValue("AcknowledgeExceptionSuccess"), _exceptionInfo.FirstName), true, true);

                Util.Instance.RefreshManagerTimeCard = true;
                Util.Instance.RefreshManageEmployeeDailyDetailsView = true;
                Util.Instance.UpdateTimeCardExceptionCounts = true;
                Util.Instance.UpdateTimeCardsList = true;
                await Navigation.PopModalAsync();
            });

            // On failure the handler only shows a toast and does not pop, so the page stays open.
            MessagingCenter.Subscribe<string>("AcknowledgeExceptionModal", "PopFail", async (sender) =>
            {
                _toastInterface.ShowToast(ResourceHandler.GetControlValue("AcknowledgeExceptionFail"), false, true);
            });
                
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Without these calls, each later appearance would add another handler per message,
            // and every message would then pop or toast more than once.
            MessagingCenter.Unsubscribe<string>("AcknowledgeExceptionModal", "PopBack");
            MessagingCenter.Unsubscribe<string>("AcknowledgeExceptionModal", "PopSuccess");
            MessagingCenter.Unsubscribe<string>("AcknowledgeExceptionModal", "PopFail");
            base.OnDisappearing();
        }

        void ChangeReasonCodePickerFocus(System.Object sender, EventArgs e)
        {
            ReasonCodePicker.Focus();
            // Any time the picker is focused through this handler, the selected-reason label's
            // text colour is set back to gray.
            SelectedReasonCodeLabel.TextColor = AppConstants.ColorGray3;
        }
    }
}
