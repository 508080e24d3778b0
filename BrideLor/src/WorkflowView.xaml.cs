/*
 * Shows one employee workflow task and lets the user approve or deny it. The constructor wraps the
 * task in a WorkflowViewModel, fills the localized labels and, on iOS, sets the page title. The
 * Approve and Deny handlers pass through a session check and a tap lock before WorkflowPost sends
 * a TaskActionBody built from the view model's SelectedTask and TaskDetails. A 200 response pops
 * the page, shows a toast and broadcasts "RefreshTasks"; other outcomes show an alert. OnAppearing
 * and OnDisappearing toggle AppConstants.SubView while the page is visible.
 */
using System;

using BrideLor.ViewModels.TasksAndNotifications;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.Services;
using System.Threading.Tasks;
using BrideLor.Services.Factory;
using BrideLor.Models;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WorkflowView : ContentPage , ITapLock
	{

		/// <summary>
		/// Resolved through DependencyService; every call on it in WorkflowPost uses ?. so a
		/// missing implementation is skipped.
		/// </summary>
		readonly IActivityIndicator _activityIndicator;
		readonly IToast _toastInterface;
        /// <summary>
        /// State for the ITapLock contract, consumed through AcquireTapLock in the Approve and Deny
        /// handlers.
        /// </summary>
        public TapLockVars TapLockVars { get; set; }

		public WorkflowView (EmployeeTask task)
		{

			// Set before InitializeComponent so XAML bindings resolve against the view model when
			// the page loads, and so the iOS title lookup below can read it.
			BindingContext = new WorkflowViewModel(task);

			_activityIndicator = DependencyService.Get<IActivityIndicator>();
			_toastInterface = DependencyService.Get<IToast>();

            InitializeComponent();

			if (Device.RuntimePlatform == Device.iOS)
			{
				// The title is derived from StyleId and the view model and is assigned only on
				// iOS.
				vwWorkflow.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
			}

			LoadUI();

		}

		void LoadUI()
		{

			// nameof keeps each resource key identical to the label's field name; the header and
			// button labels below use explicit keys instead.
			InitiatedBy.Text = ResourceHandler.GetControlValue(nameof(InitiatedBy));
			InitiatedOn.Text = ResourceHandler.GetControlValue(nameof(InitiatedOn));
			InitiatedFor.Text = ResourceHandler.GetControlValue(nameof(InitiatedFor));
			DueDate.Text = ResourceHandler.GetControlValue(nameof(DueDate));
			Approvers.Text = ResourceHandler.GetControlValue(nameof(Approvers));
			EffectiveOn.Text = ResourceHandler.GetControlValue(nameof(EffectiveOn));
            lblHeaderWhatChanged.Text = ResourceHandler.GetPropertyValue("lblWhatChanged");
            lblHeaderOldValue.Text = ResourceHandler.GetPropertyValue("lblOldValue");
            lblHeaderNewValue.Text = ResourceHandler.GetPropertyValue("lblNewValue");
            Approve.Text = ResourceHandler.GetControlValue("lblApprove");
            Deny.Text = ResourceHandler.GetControlValue("lblDeny");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("WorkflowView was appeared.");
            // Stays true only while this page is on screen; OnDisappearing resets it.
            AppConstants.SubView = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            AppConstants.SubView = false;
        }

        public async void OnApproveAsync(object sender, EventArgs e)
        {
            // && short-circuits, so the tap lock is taken only after the session check passes.
            if (Util.Instance.HasValidSession(false) && this.AcquireTapLock())
            {
                await WorkflowPost(TaskAction.Approved);
            }
        }

        public async void OnDenyAsync(object sender, EventArgs e)
        {
            if (Util.Instance.HasValidSession(false) && this.AcquireTapLock())
            {
                await WorkflowPost(TaskAction.Denied);
            }
        }

        /// <summary>
        /// Default parameters let this be called directly as well as from a button; the refresh is
        /// not awaited and does nothing if BindingContext is not a WorkflowViewModel.
        /// </summary>
        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
		{
			(this.BindingContext as WorkflowViewModel)?.GetTaskDetailsAsync();
		}

        async Task WorkflowPost(TaskAction taskAction)
        {

            var _tasksService = ServiceFactory.CreateTasksAndNotificationsService();

            var selectedTask = (this.BindingContext as WorkflowViewModel).SelectedTask;
            var taskDetails = (this.BindingContext as WorkflowViewModel).TaskDetails;

            var currentClient = Util.Instance.SelectedClient;

            // TaskCompleted is always true; the nullable ApprovalRequestToken falls back to its
            // type's default through GetValueOrDefault when absent.
            var taskActionBody = new Models.TasksAndNotifications.TaskActionBody()
            {
                TaskAction = taskAction,
                TaskCompleted = true,
                TaskType = selectedTask.TaskType,
                WorkflowAction = new Models.TasksAndNotifications.CheckpointInstanceAction() { ApprovalRequestToken = taskDetails.ApprovalRequestToken.GetValueOrDefault() }

            };
            try
            {

                _activityIndicator?.ShowActivityIndicator();
                // If EmployeeUid is null, .Value throws InvalidOperationException, which the
                // general catch below handles.
                var response = await _tasksService.CompleteTask(currentClient.CompanyId, currentClient.ClientId, currentClient.EmployeeUid.Value, selectedTask.Id, selectedTask.TaskType, taskActionBody);
                // Only exactly 200 counts as success; any other status, such as 204, takes the
                // failure branch.
                if ((int)response.StatusCode == 200)
                {
                    _activityIndicator?.HideActivityIndicator();
					await Navigation.PopAsync();
					_toastInterface.ShowToast(ResourceHandler.GetControlValue("toastMarkCompletedSuccess"), true, true);

					Logger.TrackEvent($"Tasks: Approve Workflow Task Success", new System.Collections.Generic.Dictionary<string, string> { { "TaskId", $"{selectedTask.Id}" }, { "CheckpointInstanceUid", $"{taskDetails.CheckpointInstanceUid}" } });
					// Sends the string "TaskDetailActions" as sender with message "RefreshTasks",
					// so string-typed subscribers to that message can reload their task lists.
					MessagingCenter.Send<string>("TaskDetailActions", "RefreshTasks");
				}
                else
                {
                    _activityIndicator?.HideActivityIndicator();
                    AlertsHelper.DisplayAlertWithDictionaryData(Constants.BasicLoc_Error, Constants.Task_lblTaskCompletionError, Constants.BasicLoc_AlertOk);
                    Logger.TrackEvent($"Tasks: Approve Workflow Task Failure", new System.Collections.Generic.Dictionary<string, string> { { "TaskId", $"{selectedTask.Id}" }, { "CheckpointInstanceUid", $"{taskDetails.CheckpointInstanceUid}" } });
                }
            }
            catch (AppNetworkError e)
            {
                // This specific catch must stay above the Exception catch, or network errors would
                // reach the generic handler.
                Logger.ReportException(e);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData(Constants.AppNetworkError_ConnectionErrorTitle, Constants.AppNetworkError_NoConnectionMessage, Constants.AppNetworkError_AlertOk);
                Logger.TrackEvent($"Tasks: Network error ");
            }
            catch (Exception e)
            {
                // Each branch hides the indicator itself, so any new exit path must do the same.
                Logger.ReportException(e);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData(Constants.BasicLoc_Error, "UnknownError", Constants.BasicLoc_AlertOk);
                Logger.TrackEvent($"Tasks: Unknown error completing a task");
            }
        }
    }
}
