/*
 * Holds two paged lists, employee tasks and employee notifications, fetched from the service that
 * ServiceFactory creates, and a flag that picks which tab is showing. Each list runs the same
 * loop. Refresh or Reload calls Load, which fetches page 1 for Util.Instance.SelectedClient and
 * hands it to Initialize. When that page is full, Initialize calls Populate…ListItems, which
 * fetches the next page ahead into a buffer, and a later Populate call appends that buffer. The
 * page counters and buffers are shared state and go back to their start values each time
 * Initialize runs.
 */
using System;
using System.Threading.Tasks;
using Refit;
using Xamarin.Forms;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using BrideLor.Interfaces;
using BrideLor.Services;

namespace BrideLor
{
    public class TasksAndNotificationsViewModel : ViewModelBase, IObservableDataHandler<List<EmployeeTask>>, IObservableDataHandler<List<EmployeeNotification>>
    {
        /// <summary>
        /// Bound to SwapTabs, which expects a string naming the tab.
        /// </summary>
        public ICommand SwapTabsCommand { get; set; }

        public string PageName => "Alerts";

        /// <summary>
        /// The default false shows the tasks tab, and SwapTabs sets it true only for
        /// "Notifications".
        /// </summary>
        private bool _isNotificationsShowing;
        private readonly ITasksAndNotificationsService _tasksAndNotificationsApi; 


        #region Task Properties

        /// <summary>
        /// Treats a page with at least this many items as a sign that another page may exist. For
        /// example, a first page of 100 tasks moves the counter to 2 and starts a fetch, while 99
        /// tasks starts none.
        /// </summary>
        public int PageSize = 100;
        /// <summary>
        /// Holds the next page number to fetch. Initialize resets it to 1, a full first page moves
        /// it to 2, and each non-null on-demand fetch adds 1.
        /// </summary>
        private int _tasksPage = 1;
        private bool _isRefreshingTasks;
        /// <summary>
        /// Holds the page fetched ahead by LoadTasksOnDemand that has not yet been appended to
        /// TaskList.
        /// </summary>
        private List<EmployeeTask> _fetchedTaskList = new List<EmployeeTask>();
        private ObservableRangeCollection<EmployeeTask> _taskList;
        private EmployeeTask _selectedTask;
        private bool _hasTasks;
        private string _noTasksText;
        /// <summary>
        /// Carries the error text, the DataRefresh error flag and the no-records text visibility
        /// for the task list view.
        /// </summary>
        private RefreshObject _tasksRefreshObj;

        public ICommand RefreshTasksCommand { get; set;}
        public ICommand ReloadTasksCommand { get; set;}

        public ObservableRangeCollection<EmployeeTask> TaskList
        {
            get => _taskList;
            set
            {
                _taskList = value;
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

        public bool HasTasks
        {
            get => _hasTasks;
            set
            {
                _hasTasks = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The private setter keeps this flag under RefreshTasksData's control. It is true only
        /// while that method awaits LoadTasks.
        /// </summary>
        public bool IsRefreshingTasks
        {
            get => _isRefreshingTasks;
            private set
            {
                _isRefreshingTasks = value;
                OnPropertyChanged();
            }
        }

        public RefreshObject TasksRefreshObj
        {
            get => _tasksRefreshObj;
            set
            {
                _tasksRefreshObj = value;
                OnPropertyChanged();
            }
        }

        public string NoTasksText
        {
            get => _noTasksText;
            set
            {
                _noTasksText = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Notifications Properties


        private int _notificationsPage = 1;
        private bool _isRefreshingNotifications;
        private List<EmployeeNotification> _fetchedNotificationList = new List<EmployeeNotification>();
        private ObservableRangeCollection<EmployeeNotification> _notificationList;
        private EmployeeNotification _selectedNotification;
        private bool _hasNotifications;
        private string _noNotificationsText;
        private RefreshObject _notificationsRefreshObj;

        public ICommand RefreshNotificationsCommand { get; set;}
        public ICommand ReloadNotificationsCommand { get; set;}

        public ObservableRangeCollection<EmployeeNotification> NotificationList
        {
            get => _notificationList;
            set
            {
                _notificationList = value;
                OnPropertyChanged();
            }
        }

        public EmployeeNotification SelectedNotification
        {
            get => _selectedNotification;
            set
            {
                _selectedNotification = value;
                OnPropertyChanged();
            }
        }

        public bool IsNotificationsShowing
        {
            get { return _isNotificationsShowing; }
            set
            {
                _isNotificationsShowing = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// The getter ignores _hasNotifications and reports true only when the list is non-null and
        /// non-empty. Setting this property therefore only raises a change notification.
        /// </summary>
        public bool HasNotifications
        {
            get => _notificationList?.Count > 0;
            set
            {
                _hasNotifications = value;
                OnPropertyChanged();
            }
        }

        public bool IsRefreshingNotifications
        {
            get => _isRefreshingNotifications;
            private set
            {
                _isRefreshingNotifications = value;
                OnPropertyChanged();
            }
        }

        public RefreshObject NotificationsRefreshObj
        {
            get => _notificationsRefreshObj;
            set
            {
                _notificationsRefreshObj = value;
                OnPropertyChanged();
            }
        }

        public string NoNotificationsText
        {
            get => _noNotificationsText;
            set
            {
                _noNotificationsText = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// Each RefreshObj must be assigned before its Initialize call, because Initialize and the
        /// HandleXError methods write to it. A null list passed in shows the error state at once
        /// instead of loading.
        /// </summary>
        public TasksAndNotificationsViewModel(List<EmployeeTask> employeeTasks, List<EmployeeNotification> employeeNotifications)
        {
            _tasksAndNotificationsApi = ServiceFactory.CreateTasksAndNotificationsService();

            #region Task Properties

            HasTasks = false;
            TasksRefreshObj = new RefreshObject();
            TasksRefreshObj.ErrorText = ResourceHandler.GetControlValue("lblTasksRefreshError");
            TasksRefreshObj.DataRefresh = false;
            NoTasksText = ResourceHandler.GetPropertyValue("LoadingTasks");
            TasksRefreshObj.IsNoRecordsTextVisible = true;

            // The returned Task is dropped, so the refresh runs unawaited. Exceptions from the
            // fetch are caught inside LoadTasks.
            RefreshTasksCommand = new Command(() =>
            {
                RefreshTasksData();
            });

            ReloadTasksCommand = new Command(() =>
            {
                ReloadTasksData();
            });
            Initialize(employeeTasks);
            #endregion

            #region Notification Properties

            // Because the getter is computed from the list, this only raises a change
            // notification.
            HasNotifications = false;
            NotificationsRefreshObj = new RefreshObject();
            NotificationsRefreshObj.ErrorText = ResourceHandler.GetControlValue("lblNotificationsRefreshError");
            NotificationsRefreshObj.DataRefresh = false;
            NoNotificationsText = ResourceHandler.GetPropertyValue("LoadingNotifications");
            NotificationsRefreshObj.IsNoRecordsTextVisible = true;

            RefreshNotificationsCommand = new Command(() =>
            {
                RefreshNotificationsData();
            });

            ReloadNotificationsCommand = new Command(() =>
            {
                ReloadNotificationsData();
            });
            Initialize(employeeNotifications);
            #endregion

            SwapTabsCommand = new Command<string>(SwapTabs);

            // The string "TaskDetailActions" is passed as the subscriber object. Any Send with a
            // string sender and the "RefreshTasks" message reloads the tasks through the spinner
            // path.
            MessagingCenter.Subscribe<string>("TaskDetailActions", "RefreshTasks", sender =>
            {
                RefreshTasksData();
            });


        }

        /// <summary>
        /// The cast throws for a non-string parameter. Any value other than "Notifications", null
        /// included, shows the tasks tab.
        /// </summary>
        private void SwapTabs(object obj)
        {
            var tabToSwitch = (string)obj;

            IsNotificationsShowing = tabToSwitch == "Notifications" ? true : false;            
        }

        #endregion

        #region Tasks Methods
        /// <summary>
        /// LoadTasks catches every exception, so the spinner flag is always cleared after the
        /// await.
        /// </summary>
        public async Task RefreshTasksData()
        {
            IsRefreshingTasks = true;

            await LoadTasks();

            IsRefreshingTasks = false;
        }

        /// <summary>
        /// Puts the view back into its loading state first: the error flag goes off and
        /// "LoadingTasks" text shows. Then it fetches as a refresh does, without the spinner.
        /// </summary>
        public async Task ReloadTasksData()
        {
            TasksRefreshObj.DataRefresh = false;
            NoTasksText = ResourceHandler.GetPropertyValue("LoadingTasks");
            TasksRefreshObj.IsNoRecordsTextVisible = true;
            await LoadTasks();
        }

        /// <summary>
        /// Always fetches page 1 and passes the result to Initialize, which resets paging. A
        /// missing SelectedClient or a null EmployeeUid throws inside the try and is only logged.
        /// On any failure, HasTasks stays false and TaskList keeps its earlier contents. Only a
        /// network error shows an alert.
        /// </summary>
        public async Task LoadTasks()
        {
            HasTasks = false;
            try
            {
                var activeClient = Util.Instance.SelectedClient;
                var list = await _tasksAndNotificationsApi.GetEmployeeTasksAsync(activeClient.ClientId, activeClient.EmployeeUid.Value, 1);
                Initialize(list);
            }
            catch (AppNetworkError) // device isn't connected to network
            {
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (ApiException ex) //ApiException is thrown when response is not success (status code isn't [200..299])
            {
                Logger.ReportException(ex);
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }

        /// <summary>
        /// The exception is not used, and Initialize passes null. This hides the no-records text
        /// and raises DataRefresh so the view shows its error state.
        /// </summary>
        public void HandleTasksError(Exception exc)
        {
            HasTasks = false;
            TasksRefreshObj.IsNoRecordsTextVisible = false;
            TasksRefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// The list is replaced with a new collection rather than changed in place, so bindings get
        /// a fresh object. An empty list shows the "NoTasks" text. The footer message is sent for
        /// every non-null list, including an empty one.
        /// </summary>
        public void Initialize(List<EmployeeTask> employeeTasks)
        {
            if (employeeTasks == null)
            {
                HandleTasksError(null);
                return;
            }

            _tasksPage = 1;
            // Drops any page fetched ahead for the earlier list, so it cannot be appended to the
            // new one.
            _fetchedTaskList = new List<EmployeeTask>();
            // The pending count starts as the first page's size, and PopulateTasksListItems raises
            // it as pages are appended.
            Util.Instance.PendingTasksCount = employeeTasks.Count;
            TaskList = new ObservableRangeCollection<EmployeeTask>(employeeTasks);
            if (employeeTasks.Count > 0)
            {
                TasksRefreshObj.IsNoRecordsTextVisible = false;
                if (employeeTasks.Count >= PageSize)
                {
                    _tasksPage++;
                    PopulateTasksListItems();
                }
            }
            else
            {
                NoTasksText = ResourceHandler.GetPropertyValue("NoTasks");
            }

            MessagingCenter.Send<string>("Footer", "UpdateTasksCounts");
        }

        /// <summary>
        /// The work is posted to the main thread because it changes the bound TaskList. When called
        /// from Initialize, the buffer has just been emptied, so nothing is appended and only page
        /// 2 is fetched. A later call appends that page and fetches page 3.
        /// </summary>
        public void PopulateTasksListItems()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (_tasksPage > 1)
                {
                    TaskList.AddRange(_fetchedTaskList);
                    Util.Instance.PendingTasksCount = TaskList.Count();
                }

                await LoadTasksOnDemand();
            });
        }

        /// <summary>
        /// When offline, the list is cleared, the page counter goes back to 1 and the no-connection
        /// error state shows. Otherwise it fetches page _tasksPage. A null result leaves both the
        /// counter and the buffer unchanged. For example, after a full first page the counter is 2,
        /// so page 2 is fetched, the counter becomes 3 and the buffer holds page 2.
        /// </summary>
        public async Task LoadTasksOnDemand()
        {
            try
            {
                if (!BrideLorMainApp.IsNetworkReachable)
                {
                    HasTasks = false;
                    TasksRefreshObj.IsNoRecordsTextVisible = false;
                    TasksRefreshObj.DataRefresh = true;
                    TasksRefreshObj.ErrorText = ResourceHandler.GetPropertyValue("NoConnectionMessage");
                    TaskList.Clear();
                    _tasksPage = 1;
                    return;
                }

                var activeClient = Util.Instance.SelectedClient;
                var taskList = await _tasksAndNotificationsApi.GetEmployeeTasksAsync(activeClient.ClientId, activeClient.EmployeeUid.Value, _tasksPage);
                if (taskList == null)
                {
                    return;
                }

                _tasksPage++;
                _fetchedTaskList?.Clear();
                _fetchedTaskList = taskList;
            }
            catch (AppNetworkError ane)
            {
                Logger.ReportException(ane);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                HandleTasksError(ex);
            }
        }

        #endregion

        #region Notifications Methods
        /// <summary>
        /// Mirrors RefreshTasksData. LoadNotifications catches every exception, so the flag is
        /// always cleared.
        /// </summary>
        public async Task RefreshNotificationsData()
        {
            IsRefreshingNotifications = true;

            await LoadNotifications();

            IsRefreshingNotifications = false;
        }

        public async Task ReloadNotificationsData()
        {
            NotificationsRefreshObj.DataRefresh = false;
            NoNotificationsText = ResourceHandler.GetPropertyValue("LoadingNotifications");
            NotificationsRefreshObj.IsNoRecordsTextVisible = true;
            await LoadNotifications();
        }

        /// <summary>
        /// Always fetches page 1. Unlike the task path, a successful load neither updates a pending
        /// count nor sends a footer message.
        /// </summary>
        public async Task LoadNotifications()
        {
            HasNotifications = false;
            try
            {
                var activeClient = Util.Instance.SelectedClient;
                var list = await _tasksAndNotificationsApi.GetEmployeeNotificationsAsync(activeClient.ClientId, activeClient.EmployeeUid.Value, 1);
                Initialize(list);
            }
            catch (AppNetworkError) // device isn't connected to network
            {
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (ApiException ex) //ApiException is thrown when response is not success (status code isn't [200..299])
            {
                Logger.ReportException(ex);
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }

        /// <summary>
        /// The exception is not used. This switches the notification view to its error state, the
        /// same way HandleTasksError does for tasks.
        /// </summary>
        public void HandleNotificationsError(Exception exc)
        {
            HasNotifications = false;
            NotificationsRefreshObj.IsNoRecordsTextVisible = false;
            NotificationsRefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// Mirrors the task Initialize: it resets paging, replaces the bound collection and starts
        /// a fetch ahead when the first page reaches PageSize. It sets no count and sends no
        /// message.
        /// </summary>
        public void Initialize(List<EmployeeNotification> employeeNotifications)
        {
            if (employeeNotifications == null)
            {
                HandleNotificationsError(null);
                return;
            }

            _notificationsPage = 1;
            _fetchedNotificationList = new List<EmployeeNotification>();

            NotificationList = new ObservableRangeCollection<EmployeeNotification>(employeeNotifications);
            if (employeeNotifications.Count > 0)
            {
                NotificationsRefreshObj.IsNoRecordsTextVisible = false;
                if (employeeNotifications.Count >= PageSize)
                {
                    _notificationsPage++;
                    PopulateNotificationsListItems();
                }
            }
            else
            {
                NoNotificationsText = ResourceHandler.GetPropertyValue("NoNotifications");
            }

        }

        /// <summary>
        /// Runs on the main thread because it changes the bound NotificationList. The first call
        /// after Initialize appends the empty buffer and fetches page 2.
        /// </summary>
        public void PopulateNotificationsListItems()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (_notificationsPage > 1)
                {
                    NotificationList.AddRange(_fetchedNotificationList);
                }

                await LoadNotificationsOnDemand();
            });
        }

        /// <summary>
        /// Has the same offline, null-result and counter rules as LoadTasksOnDemand. The buffer is
        /// cleared without a null check because every value assigned to it is non-null.
        /// </summary>
        public async Task LoadNotificationsOnDemand()
        {
            try
            {
                if (!BrideLorMainApp.IsNetworkReachable)
                {
                    HasNotifications = false;
                    NotificationsRefreshObj.IsNoRecordsTextVisible = false;
                    NotificationsRefreshObj.DataRefresh = true;
                    NotificationsRefreshObj.ErrorText = ResourceHandler.GetPropertyValue("NoConnectionMessage");
                    NotificationList.Clear();
                    _notificationsPage = 1;
                    return;
                }

                var activeClient = Util.Instance.SelectedClient;
                var notificationList = await _tasksAndNotificationsApi.GetEmployeeNotificationsAsync(activeClient.ClientId, activeClient.EmployeeUid.Value, _notificationsPage);
                if (notificationList == null)
                {
                    return;
                }

                _notificationsPage++;
                _fetchedNotificationList.Clear();
                _fetchedNotificationList = notificationList;
            }
            catch (AppNetworkError ane)
            {
                Logger.ReportException(ane);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                HandleNotificationsError(ex);
            }
        }

        #endregion

        /// <summary>
        /// Takes no action with the exception. The error states for the lists are set by
        /// HandleTasksError and HandleNotificationsError.
        /// </summary>
        public void HandleError(Exception exc)
        {
        }
    }
}
