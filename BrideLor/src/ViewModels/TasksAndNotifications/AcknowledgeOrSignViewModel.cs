/*
 * Loads the details of one acknowledge-or-sign task from the tasks service and posts the
 * employee's acknowledgement or signature back. The constructor stores the task, starts a
 * background fetch and wires the commands. GetTaskDetailsAsync switches HasTaskDetails and the
 * RefreshObj flags between loading, loaded and retry states, and RetryCommand runs it again.
 * OpenDocumentCommand builds a Document from TaskDetails and raises OpenDocument for the page to
 * act on. AcknowledgeOrSignDocument shows a busy indicator, posts, and raises
 * AcknowledgedOrSignedDocument on success. Both commands read TaskDetails, so they expect the
 * fetch to have finished first.
 */
using BrideLor.Models.TasksAndNotifications;
using BrideLor.Services;
using BrideLor.Services.Factory;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor.ViewModels.TasksAndNotifications
{
    public class AcknowledgeOrSignViewModel : ViewModelBase
    {
        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// Filled by OpenDocumentCommand just before OpenDocument is raised, so the event handler
        /// can read the document to open from here.
        /// </summary>
        public Document _document;
        /// <summary>
        /// Holds the view's refresh flags: DataRefresh set means the retry state is shown, and
        /// IsNoRecordsTextVisible is turned on while loading.
        /// </summary>
        private RefreshObject _refreshObj;
        private bool _hasTaskDetails;
        private EmployeeTask _selectedTask;
        private AcknowledgeOrSignModel _taskDetails;
        private string _signatureText;
        private bool _isChecked;

        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            private set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }
        public bool HasTaskDetails 
        { 
            get => _hasTaskDetails;
            set
            {
                _hasTaskDetails = value;
                OnPropertyChanged(nameof(HasTaskDetails));
            }
        }
        public EmployeeTask SelectedTask
        {
            get => _selectedTask;
            set
            {
                _selectedTask = value;
                OnPropertyChanged(nameof(SelectedTask));
            }
        }
        public AcknowledgeOrSignModel TaskDetails
        {
            get => _taskDetails;
            set
            {
                _taskDetails = value;
                OnPropertyChanged(nameof(TaskDetails));
            }
        }
        public string SignatureText
        {
            get => _signatureText;
            set
            {
                _signatureText = value;
                OnPropertyChanged(nameof(SignatureText));
            }
        }
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// Expression-bodied, so each read of this property creates a new Command instance.
        /// </summary>
        public ICommand OpenDocumentCommand => new Command(() =>
        {
            _document = new Document();
            _document.IsFileStoreDocument = TaskDetails.IsFileStoreDocument;
            // Both branches take the id from TaskDetails.PerformDocumentId. The flag only decides
            // whether it goes into the file-store id or the regular document id.
            if (TaskDetails.IsFileStoreDocument)
            {
                _document.FileStoreDocument.FileStoreDocumentId = TaskDetails.PerformDocumentId.ToString();
            }
            else
            {
                _document.PerformDocumentId = TaskDetails.PerformDocumentId.ToString();
            }
            // The created and updated dates are both set to the task's assignment time.
            _document.DateCreated = SelectedTask.TaskAssignedDateTime;
            _document.DateUpdated = SelectedTask.TaskAssignedDateTime;
            _document.Name = "DocToAcknowledge.pdf";

            OpenDocument?.Invoke(this, EventArgs.Empty);
        });

        public ICommand AcknowledgeOrSignDocumentCommand { get; private set; }
        public ICommand CheckBoxTappedCommand { get; private set; }
        public ICommand RetryCommand { get; private set; }

        public EventHandler OpenDocument { get; set; }
        public EventHandler AcknowledgedOrSignedDocument { get; set; }

        public AcknowledgeOrSignViewModel(EmployeeTask selectedTask)
        {
            _activityIndicator = Xamarin.Forms.DependencyService.Get<IActivityIndicator>();
            RefreshObj = new RefreshObject();
            SelectedTask = selectedTask;
            // Fire-and-forget, so the constructor returns before the details arrive. Bindings pick
            // them up through the property-change notifications.
            GetTask();

            RetryCommand = new Command(() => { GetTask(); });

            CheckBoxTappedCommand = new Command(() =>
            {
                IsChecked = !IsChecked;
            });

            AcknowledgeOrSignDocumentCommand = new Command(async () => await AcknowledgeOrSignDocument());
        }

        /// <summary>
        /// Task.Run is not awaited. Exceptions inside GetTaskDetailsAsync are caught there, so none
        /// escape from here.
        /// </summary>
        private void GetTask()
        {
            Task.Run(async () => await GetTaskDetailsAsync());
        }

        public async Task GetTaskDetailsAsync()
        {
            try
            {
                // Loading state: no details, no retry, and the no-records flag turned on. Success
                // turns that flag off, and HandleError switches to the retry state.
                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = true;
                HasTaskDetails = false;
                var activeClient = Util.Instance.SelectedClient;
                // EmployeeUid.Value throws InvalidOperationException when the uid is null. That
                // lands in the general catch below and ends in the retry state.
                var result = await ServiceFactory.CreateTasksAndNotificationsService().GetTaskDetails(activeClient.CompanyId, activeClient.ClientId, activeClient.EmployeeUid.Value, SelectedTask.Id, SelectedTask.TaskType);
                
                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // Reads the body synchronously through .Result. Only the
                    // AcknowledgeOrSignDetails part of the returned TaskDetailsModel is kept.
                    var taskDetails = JsonConvert.DeserializeObject<TaskDetailsModel>(result.Content.ReadAsStringAsync().Result);
                    TaskDetails = taskDetails.AcknowledgeOrSignDetails;
                    HasTaskDetails = true;
                    RefreshObj.IsNoRecordsTextVisible = false;
                }
                else
                {
                    // Any status other than 200 is treated as a failure, even though no exception
                    // was thrown.
                    HandleError();
                    Logger.TrackEvent("Tasks: Error getting acknowledgement or signing task details.");
                }
            }
            catch (AppNetworkError e)
            {
                HandleError();
                Logger.ReportException(e);
                // Only network errors also show a connection alert. Other failures just switch to
                // the retry state.
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                Logger.TrackEvent("Tasks: Network error getting acknowledgement or signing task details.");
            }
            catch (Exception e)
            {
                HandleError();
                Logger.ReportException(e);
                Logger.TrackEvent("Tasks: Unknown error getting acknowledgement or signing task details.");
            }
        }

        private async Task AcknowledgeOrSignDocument()
        {
            try
            {
                // Indicator calls are marshalled to the main thread. The null-conditional call
                // skips them when no IActivityIndicator is registered.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.ShowActivityIndicator();
                });

                var activeClient = Util.Instance.SelectedClient;

                var service = ServiceFactory.CreateTasksAndNotificationsService();
                // Acknowledge-only tasks send a null signature. Signing tasks send the text
                // currently bound to SignatureText.
                AcknowledgeOrSignActionModel acknowledgeActionModel = new AcknowledgeOrSignActionModel
                {
                    Signature = TaskDetails.AcknowledgeOnly ? null : _signatureText
                };
                // The same service call handles both acknowledging and signing; only the model's
                // Signature differs.
                var result = await service.AcknowledgeDocument(
                    activeClient.CompanyId,
                    activeClient.ClientId,
                    activeClient.EmployeeUid.Value,
                    SelectedTask.Id,
                    SelectedTask.TaskType,
                    acknowledgeActionModel);
                
                // Hidden before the status is checked. When an exception is thrown this line is
                // skipped, so each catch hides the indicator itself.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });

                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    Logger.TrackEvent(TaskDetails.AcknowledgeOnly? "Tasks: User Acknowledged document": "Tasks: User Signed document");
                    // Leaving the page or refreshing after success is left to whoever handles this
                    // event.
                    AcknowledgedOrSignedDocument?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "lblTaskCompletionError", "AlertOk");
                    Logger.TrackEvent(TaskDetails.AcknowledgeOnly ? "Tasks: User Acknowledge document failed" : "Tasks: User Sign document failed");
                }
            }
            catch (AppNetworkError e)
            {
                Logger.ReportException(e);
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                Logger.TrackEvent("Tasks: Network error while Acknowledge/Sign document.");
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                Logger.TrackEvent("Tasks: Unknown error while Acknowledge/Sign document.");
            }
        }

        /// <summary>
        /// Puts the view into the retry state: no details, no no-records text, and DataRefresh set.
        /// </summary>
        private void HandleError()
        {
            HasTaskDetails = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }
    }
}
