/*
 * Shows a feedback form for one employee task, backed by a view model built from that task. On iOS
 * it sets the page title, and it fills its labels with texts looked up by resource key. When the
 * view model raises FeedbackSubmitted, the page goes back, shows a toast, logs an event and sends
 * a refresh message. AppConstants.SubView is true while the page is visible.
 */
using BrideLor.ViewModels.TasksAndNotifications;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackRequestView : ContentPage
    {
        private FeedbackRequestViewModel _feedbackViewModel;
        private readonly IToast _toastInterface;

        public FeedbackRequestView(EmployeeTask task)
        {
            // The field and BindingContext hold the same view model, so the refresh and submit
            // paths act on the object the page is bound to.
            BindingContext = _feedbackViewModel = new FeedbackRequestViewModel(task);
            _toastInterface = DependencyService.Get<IToast>();

            InitializeComponent();
            // This subscription is removed in OnDisappearing.
            _feedbackViewModel.FeedbackSubmitted += GoToTaskList;

            LoadUIControls();
        }

        private void LoadUIControls()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // The title is set only on iOS, from the page's StyleId and its binding context.
                vwFeedback.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }

            RequestedBy.Text = ResourceHandler.GetControlValue("RequestedBy");
            RequestedOn.Text = ResourceHandler.GetControlValue("RequestedOn");
            Topic.Text = ResourceHandler.GetControlValue("Topic");
            Submit.Text = ResourceHandler.GetControlValue("SubmitFeedback");
            VisitZallariaDotCom.Text = ResourceHandler.GetControlValue("VisitZallariaDotCom");
            lblRetryMessage.Text = ResourceHandler.GetControlValue("RetryLoadingTask");

            //in case the page loads and has an error getting the data
            VisitZallariaDotComOnError.Text = ResourceHandler.GetControlValue("VisitZallariaDotCom");
        }

        /// <summary>
        /// The default arguments let code call this with no arguments, as well as being wired to a
        /// button's click.
        /// </summary>
        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
            _feedbackViewModel?.GetTaskDetailsAsync();
        }

        private async void GoToTaskList(object sender, EventArgs e)
        {
            // The page is popped first, so the toast, log entry and refresh message follow the
            // return to the previous page.
            await Navigation.PopAsync(animated: true);
            _toastInterface.ShowToast(ResourceHandler.GetControlValue("toastMarkCompletedSuccess"), true, true);
            Logger.TrackEvent("Tasks: Completing Task Success");
            // Sends "RefreshTasks" with the string "TaskDetailActions" as sender, for subscribers
            // of that message.
            MessagingCenter.Send<string>("TaskDetailActions", "RefreshTasks");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            AppConstants.SubView = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            AppConstants.SubView = false;
            _feedbackViewModel.FeedbackSubmitted -= GoToTaskList;
        }
    }
}
