/*
 * Drives a feedback task screen. On construction it starts loading the task's feedback details on
 * a background task, then exposes them for editing with a character counter, and
 * PostFeedbackCommand posts the response. Loading and posting both call the
 * tasks-and-notifications service with the task type "Feedback", the selected client's company,
 * client and employee ids, and the task's correlation id. RefreshObj, NoRecordsText and
 * HasTaskDetails together tell the view whether to show the form, a loading message or a retry
 * state. FeedbackSubmitted is raised after a successful post.
 */
namespace BrideLor.ViewModels.TasksAndNotifications
{
    using Newtonsoft.Json;
    using BrideLor.Models.TasksAndNotifications;
    using BrideLor.Services;
    using BrideLor.Services.Factory;
    using System;
    using System.Windows.Input;
    using Xamarin.Forms;

    public class FeedbackRequestViewModel : ViewModelBase
    {
        private readonly IActivityIndicator _activityIndicator;

        /// <summary>
        /// Task type string passed to both GetTaskDetails and CompleteTask.
        /// </summary>
        private const string FeedbackText = "Feedback";

        /// <summary>
        /// Also exposed as MaxLength and used by CharacterCount; for example, 250 typed characters
        /// read "250/1000".
        /// </summary>
        private const int maxEditorLength = 1000;

        // Made Placeholder text a private variable so we do not call resource handler on every textchange
        private string _placeholder = string.Empty;

        private RefreshObject _refreshObj;

        private EmployeeTask _selectedTask;

        private FeedbackDetailsModel _taskDetails;

        private bool _hasTaskDetails;

        private string _noRecordsText;

        public FeedbackRequestViewModel(EmployeeTask selectedTask)
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            // _selectedTask and RefreshObj are assigned before the load starts because
            // GetTaskDetailsAsync reads both.
            _selectedTask = selectedTask;
            RefreshObj = new RefreshObject
            {
                ErrorText = ResourceHandler.GetControlValue("TaskRefreshError")
            };

            // We have to spin this up on a different thread in the constructor
            // in order to have the UI properly update with the data
            System.Threading.Tasks.Task.Run(async () => await GetTaskDetailsAsync());

            // The load is not awaited, so this command can run before TaskDetails is set. In that
            // case Response reads as null and the validation alert appears instead of a post.
            PostFeedbackCommand = new Command(async () =>
            {
                if (string.IsNullOrWhiteSpace(TaskDetails?.Response))
                {
                    var messageTitle = ResourceHandler.GetPropertyValue("Error");
                    // The message inserts the subject's first name, which is null if details have
                    // not loaded yet.
                    var messageBody = string.Format(ResourceHandler.GetPropertyValue("ProvideFeedback"), TaskDetails?.SubjectFirstName);
                    var messageButton = ResourceHandler.GetPropertyValue("AlertOk");

                    AlertsHelper.DisplayAlert(messageTitle, messageBody, messageButton);
                }
                else
                {
                    await PostFeedback();
                }
            });
        }

        /// <summary>
        /// Raised with EventArgs.Empty, and only after a post returns status 200.
        /// </summary>
        public EventHandler FeedbackSubmitted { get; set; }

        public RefreshObject RefreshObj
        {
            get => _refreshObj;

            private set
            {
                _refreshObj = value;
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

        public FeedbackDetailsModel TaskDetails
        {
            get => _taskDetails;
            set
            {
                _taskDetails = value;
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

        public string NoRecordsText
        {
            get => _noRecordsText;

            private set
            {
                _noRecordsText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The TaskDetails setter does not notify this property; EditorTextChangedCommand does.
        /// With no details it shows "0/1000", and a Response of "Thanks" shows "6/1000".
        /// </summary>
        public string CharacterCount => TaskDetails == null
            ? $"{0}/{maxEditorLength}"
            : $"{TaskDetails.Response?.Length ?? 0}/{maxEditorLength}";

        public int MaxLength => maxEditorLength;

        public string Placeholder
        {
            get => _placeholder;
            set
            {
                _placeholder = value;
                OnPropertyChanged();
            }
        }

        public async System.Threading.Tasks.Task GetTaskDetailsAsync()
        {
            try
            {
                // This method starts on a pool thread via Task.Run, so showing the indicator is
                // marshalled to the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.ShowActivityIndicator();
                });

                // Sets the loading state before the call: the loading message is visible, retry is
                // off and the form is hidden.
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTask");
                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = true;
                HasTaskDetails = false;

                // Make the call
                ActiveClient activeClient = Util.Instance.SelectedClient;
                var response = await ServiceFactory.CreateTasksAndNotificationsService().GetTaskDetails(activeClient.CompanyId, activeClient.ClientId, activeClient.EmployeeUid.Value, SelectedTask.CorrelationId, FeedbackText);
                // Only exactly 200 counts as success; any other status code, such as 204, takes
                // the error branch.
                if ((int)response.StatusCode == 200)
                {
                    // .Result blocks until the body has been read. Only FeedbackDetails is taken
                    // from the response; a null data object throws, and the general catch handles
                    // it.
                    var data = JsonConvert.DeserializeObject<TaskDetailsModel>(response.Content.ReadAsStringAsync().Result);
                    TaskDetails = data.FeedbackDetails;
                    HasTaskDetails = true;
                    RefreshObj.IsNoRecordsTextVisible = false;
                    // The placeholder is built once here from the subject's first name, so text
                    // changes do not need a resource lookup.
                    Placeholder = $"{ResourceHandler.GetControlValue("FeedbackFor")} {TaskDetails?.SubjectFirstName} ({ResourceHandler.GetControlValue("Required")})";
                }
                else
                {
                    // On failure the no-records text is hidden and DataRefresh is set to true,
                    // which puts the screen into the retry state.
                    HasTaskDetails = false;
                    NoRecordsText = ResourceHandler.GetPropertyValue("TaskRefreshError");
                    RefreshObj.IsNoRecordsTextVisible = false;
                    RefreshObj.DataRefresh = true;
                    Logger.TrackEvent("Tasks: Error getting feedback task details.");
                }
            }
            catch (AppNetworkError ee)
            {
                // Network failures also show the connection alert and then end in the same retry
                // state as the other errors.
                Logger.ReportException(ee);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                Logger.TrackEvent("Tasks: Network error getting feedback task details.");
                HasTaskDetails = false;
                RefreshObj.IsNoRecordsTextVisible = false;
                RefreshObj.DataRefresh = true;
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                Logger.TrackEvent("Tasks: Unknown error getting feedback task details.");
                HasTaskDetails = false;
                RefreshObj.IsNoRecordsTextVisible = false;
                RefreshObj.DataRefresh = true;
            }
            finally
            {
                // Runs whatever the outcome, so the indicator shown at the start is always hidden
                // on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
            }
        }

        /// <summary>
        /// Reads ids and Response from TaskDetails without null checks. The command calls this only
        /// after Response has been checked as non-blank.
        /// </summary>
        public async System.Threading.Tasks.Task PostFeedback()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.ShowActivityIndicator();
                });

                ActiveClient activeClient = Util.Instance.SelectedClient;
                var service = ServiceFactory.CreateTasksAndNotificationsService();

                // The distribution, response and question ids sent back come from the details
                // loaded earlier for this task.
                TaskActionBody postData = new TaskActionBody
                {
                    FeedbackResponse = new RegisterResponderFeedback
                    {
                        TaskId = SelectedTask.Id,
                        FeedbackDistributionId = TaskDetails.FeedbackDistributionUid,
                        FeedbackResponseUid = TaskDetails.FeedbackResponseUid,
                        FeedbackQuestionUid = TaskDetails.FeedbackQuestionUid,
                        Response = TaskDetails.Response
                    }
                };

                var response = await service.CompleteTask(activeClient.CompanyId, activeClient.ClientId, activeClient.EmployeeUid.Value, SelectedTask.CorrelationId, FeedbackText, postData);
                if ((int)response.StatusCode == 200)
                {
                    // Bubble event up to the parent view to navigate back
                    Logger.TrackEvent("Tasks: User submitted feedback");
                    // Only this success path raises FeedbackSubmitted; the indicator is then
                    // hidden by finally.
                    FeedbackSubmitted?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    // Here the indicator is hidden directly on the current thread before the
                    // alert, and hidden again in finally.
                    _activityIndicator?.HideActivityIndicator();
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "lblTaskCompletionError", "AlertOk");
                    Logger.TrackEvent("Tasks: Submitting feedback failed");
                }
            }
            catch (AppNetworkError ee)
            {
                Logger.ReportException(ee);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                Logger.TrackEvent("Tasks: Network error while submitting feedback.");
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                Logger.TrackEvent("Tasks: Unknown error while submitting feedback.");
            }
            finally
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
            }
        }

        /// <summary>
        /// new Uri throws UriFormatException for text that is not an absolute URI, and an empty
        /// EventUrl is skipped.
        /// </summary>
        public ICommand TappedZallariaUrlCommand => new Command(() =>
        {
            if (!string.IsNullOrEmpty(_selectedTask.EventUrl))
            {
                Device.OpenUri(new Uri(_selectedTask.EventUrl));
            }
        });

        /// <summary>
        /// Bound to the editor's text changes, so the counter refreshes as the user types.
        /// </summary>
        public ICommand EditorTextChangedCommand => new Command(() =>
        {
            OnPropertyChanged(nameof(CharacterCount));
        });

        /// <summary>
        /// Assigned once in the constructor.
        /// </summary>
        public ICommand PostFeedbackCommand { get; private set; }
    }
}
