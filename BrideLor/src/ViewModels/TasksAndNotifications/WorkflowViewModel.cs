/*
 * Loads and shows the details of a workflow task. The constructor starts GetTaskDetailsAsync on a
 * background task, which requests the task using its own TaskType and publishes the workflow
 * checkpoint state and its pending items. RefreshObj, NoRecordsText and HasTaskDetails drive the
 * loading, error and retry states. The tap command opens the task's EventUrl.
 */
namespace BrideLor.ViewModels.TasksAndNotifications
{
    using Newtonsoft.Json;
    using BrideLor.Services;
    using BrideLor.Services.Factory;
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using Xamarin.Forms;

    public class WorkflowViewModel : ViewModelBase
    {
        private readonly IActivityIndicator _activityIndicator;
        private RefreshObject _refreshObj;
        private string _noRecordsText;
        private bool _hasTaskDetails;
        private CheckpointStateModel _taskDetails;
        private EmployeeTask _selectedTask;
        /// <summary>
        /// An observable copy of TaskDetails.PendingData, made so the view's list can bind to it.
        /// </summary>
        private ObservableCollection<CheckpointPendingData> _pendingData;

        public RefreshObject RefreshObj
        {
            get => _refreshObj;

            private set
            {
                _refreshObj = value;
                OnPropertyChanged();
            }
        }

        public string NoRecordsText
        {
            get => _noRecordsText;

            private set
            {
                _noRecordsText = value;
                OnPropertyChanged();
            }
        }

        public bool HasTaskDetails
        {
            get => _hasTaskDetails;
            set
            {
                _hasTaskDetails = value;
                OnPropertyChanged();
            }
        }

        public CheckpointStateModel TaskDetails
        {
            get => _taskDetails;
            set
            {
                _taskDetails = value;
                OnPropertyChanged();
            }
        }

        public EmployeeTask SelectedTask
        {
            get => _selectedTask;
            set
            {
                _selectedTask = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<CheckpointPendingData> PendingData
        {
            get => _pendingData;
            set
            {
                _pendingData = value;
                OnPropertyChanged();
            }
        }

        public ICommand TappedZallariaUrlCommand => new Command(() =>
        {
            if (!string.IsNullOrEmpty(_selectedTask.EventUrl))
            {
                Device.OpenUri(new Uri(_selectedTask.EventUrl));
            }
        });

        public WorkflowViewModel(EmployeeTask task)
        {
            // The indicator service is resolved through DependencyService and may be null, so
            // every use goes through ?..
            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            RefreshObj = new RefreshObject
            {
                ErrorText = ResourceHandler.GetControlValue("TaskRefreshError")
            };

            // RefreshObj and SelectedTask are set before the load starts because
            // GetTaskDetailsAsync reads both.
            SelectedTask = task;

            // We have to spin this up on a different thread in the constructor
            // in order to have the UI properly update with the data
            System.Threading.Tasks.Task.Run(async () => await GetTaskDetailsAsync());
        }

        public async System.Threading.Tasks.Task GetTaskDetailsAsync()
        {
            try
            {
                // This method starts on a pool thread, so showing the indicator is marshalled to
                // the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.ShowActivityIndicator();
                });

                // The loading state leaves IsNoRecordsTextVisible true, and the error branch below
                // relies on that to show its message.
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTask");
                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = true;
                HasTaskDetails = false;

                // Make the call
                ActiveClient activeClient = Util.Instance.SelectedClient;
                // Unlike the feedback view, the task type sent here comes from the selected task
                // rather than a fixed string.
                var response = await ServiceFactory.CreateTasksAndNotificationsService().GetTaskDetails(activeClient.CompanyId, activeClient.ClientId, activeClient.EmployeeUid.Value, SelectedTask.CorrelationId, _selectedTask.TaskType);
                // Only exactly 200 counts as success.
                if ((int)response.StatusCode == 200)
                {
                    // .Result blocks until the body has been read, and only WorkflowDetails is
                    // kept from the response.
                    var data = JsonConvert.DeserializeObject<TaskDetailsModel>(response.Content.ReadAsStringAsync().Result);
                    TaskDetails = data.WorkflowDetails;
                    HasTaskDetails = true;
                    RefreshObj.IsNoRecordsTextVisible = false;
                    // A null PendingData makes the ObservableCollection constructor throw
                    // ArgumentNullException. The general catch then sets HasTaskDetails back to
                    // false.
                    PendingData = new ObservableCollection<CheckpointPendingData>(TaskDetails.PendingData);
                }
                else
                {
                    // IsNoRecordsTextVisible is still true from the loading step, so the error
                    // text replaces the loading message, and retry is enabled.
                    HasTaskDetails = false;
                    NoRecordsText = ResourceHandler.GetPropertyValue("TaskRefreshError");
                    RefreshObj.DataRefresh = true;
                    Logger.TrackEvent("Tasks: Error getting workflow task details.");
                }
            }
            catch (AppNetworkError ee)
            {
                // Network failures set the same error state and also show the connection alert.
                HasTaskDetails = false;
                NoRecordsText = ResourceHandler.GetPropertyValue("TaskRefreshError");
                RefreshObj.DataRefresh = true;
                Logger.ReportException(ee);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                Logger.TrackEvent("Tasks: Network error getting workflow task details.");
            }
            catch (Exception e)
            {
                HasTaskDetails = false;
                // Set explicitly here because the exception may come after the success branch hid
                // the text, for example at the PendingData copy.
                RefreshObj.IsNoRecordsTextVisible = true;
                NoRecordsText = ResourceHandler.GetPropertyValue("TaskRefreshError");
                RefreshObj.DataRefresh = true;
                Logger.ReportException(e);
                Logger.TrackEvent("Tasks: Unknown error getting workflow task details.");
            }
            finally
            {
                // Runs whatever the outcome, so the indicator is always hidden on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
            }
        }
    }
}
