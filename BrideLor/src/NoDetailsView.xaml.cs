/*
 * Shows a task that has no extra details and lets the user either go back or mark the task
 * complete. The constructor binds the view model, resolves the platform activity indicator and
 * toast services, and fills the labels with localized text. Both tap handlers first take the tap
 * lock and check the session before doing anything. Completing sends an approved-and-completed
 * action to the tasks service; on success the page pops, a toast shows and a refresh message is
 * broadcast, while failures show an alert and keep the page open.
 */
using BrideLor.Services;
using BrideLor.Services.Factory;
using BrideLor.ViewModels.TasksAndNotifications;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NoDetailsView : ContentPage, ITapLock
	{
		/// <summary>
		/// Resolved through DependencyService, so it may be null when no platform implementation is
		/// registered; every use goes through the null-conditional operator.
		/// </summary>
		readonly IActivityIndicator _activityIndicator;
		readonly IToast _toastInterface;

		public NoDetailsView (NoDetailsViewModel vm)
		{
			// Set before InitializeComponent so the XAML bindings and the iOS title lookup below
			// both see the view model.
			BindingContext = vm;
			_activityIndicator = DependencyService.Get<IActivityIndicator> ();
			_toastInterface = DependencyService.Get<IToast> ();
			InitializeComponent ();
			// Only on iOS is the page title computed from StyleId and the view model.
			if (Device.RuntimePlatform == "iOS") {
				vwNoDetails.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
			}
            LoadUI ();
		}

        void LoadUI()
        {
            // Each label's text comes from a resource lookup by key rather than from the XAML.
            InitiatedBy.Text = ResourceHandler.GetControlValue ("InitiatedBy");
            InitiatedOn.Text = ResourceHandler.GetControlValue ("InitiatedOn");
            InitiatedFor.Text = ResourceHandler.GetControlValue ("InitiatedFor");
            DueDate.Text = ResourceHandler.GetControlValue ("DueDate");
            PlannedStartDate.Text = ResourceHandler.GetControlValue ("PlannedStartDate");
            MarkComplete.Text = ResourceHandler.GetControlValue ("MarkComplete");
            Cancel.Text = ResourceHandler.GetControlValue("lblCancel");
            VisitZallariaDotCom.Text = ResourceHandler.GetControlValue ("VisitZallariaDotCom");
        }

		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			// App-wide static flag that is true while this page is on screen and is cleared again
			// in OnDisappearing.
			AppConstants.SubView = true;
		}

		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();
			AppConstants.SubView = false;
		}

		public TapLockVars TapLockVars { get; set; }

		public async void OnCancelAsync (object sender, EventArgs e)
		{
			// When the lock can't be taken, the tap is ignored.
			if (!this.AcquireTapLock()) return;

			// Without a valid session the page stays where it is.
			if (!Util.Instance.HasValidSession ()) {
				return;
			}
			await Navigation.PopAsync ();
		}
        /// <summary>
        /// Called when [mark complete asynchronous] and sends back the data to the server to mark it complete
        /// Needs to let the server know what type of task it is and what action we're taking
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public async void OnMarkCompleteAsync (object sender, EventArgs e)
        {
            if (!this.AcquireTapLock()) return;

            if (!Util.Instance.HasValidSession()) return;

            var tasksService = ServiceFactory.CreateTasksAndNotificationsService();
            // The task comes from the view model and the company, client and employee ids from the
            // shared selected client.
            var taskData = (BindingContext as NoDetailsViewModel).SelectedTask;
            var client = Util.Instance.SelectedClient;

            // Completion is sent as an Approved action with TaskCompleted set, carrying the task's
            // own type.
            var actionBody = new Models.TasksAndNotifications.TaskActionBody
            {
                TaskAction = TaskAction.Approved,
                TaskCompleted = true,
                TaskType = taskData.TaskType
            };

            try
            {
                _activityIndicator?.ShowActivityIndicator();

                // EmployeeUid is nullable; if it has no value, .Value throws inside the try and
                // the user sees the unknown-error alert.
                var response = await tasksService.CompleteTask(client.CompanyId, client.ClientId, client.EmployeeUid.Value, taskData.Id, taskData.TaskType, actionBody);

                // Only HTTP 200 counts as success; any other status shows the completion error
                // alert and leaves the page open.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    _activityIndicator?.HideActivityIndicator();
                    // The page is popped before the toast and before the "RefreshTasks" message,
                    // which listeners can use to reload the task list.
                    await Navigation.PopAsync(true);
                    _toastInterface.ShowToast(ResourceHandler.GetControlValue("toastMarkCompletedSuccess"), true, true);
                    Logger.TrackEvent("Tasks: Completing Task Success");
                    MessagingCenter.Send("TaskDetailActions", "RefreshTasks");
                }
                else
                {
                    _activityIndicator?.HideActivityIndicator();
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "lblTaskCompletionError", "AlertOk");
                    Logger.TrackEvent("Tasks: Completing Task Failure");
                }
            }
            catch (AppNetworkError exception)
            {
                // Network errors are caught before the general handler so they get the connection
                // alert instead of the unknown-error one.
                Logger.ReportException(exception);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                Logger.TrackEvent("Tasks: Network error completing a task");
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                Logger.TrackEvent("Tasks: Unknown error completing a task");
            }
            finally
            {
                // Hides the indicator once more on every path out of the try, whichever branch
                // ran.
                _activityIndicator?.HideActivityIndicator();
            }
        }
    }
}
