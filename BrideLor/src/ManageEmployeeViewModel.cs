/*
 * Holds the state behind a manager's screen for one employee: which tab shows, the employee's
 * picture and name, the manager's rights over that employee, and the arrows that step to the next
 * or previous employee. The constructor records the starting tab and employee and works out the
 * arrows. LoadData asks the server what this manager may do with the employee and then either
 * loads tab content or switches to the error state. Stepping to another employee reruns the same
 * load and recomputes the arrows. Most visibility and tab-width properties read the shared
 * Util.Instance.AccessPermissions instead of storing their own copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using BrideLor.Models;
using BrideLor.Models.ManageTimeOff;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Xamarin.Forms;
using BrideLor.Models.ManagerDashboard;
using BrideLor.ViewModels.ManagerDashboard;

namespace BrideLor
{
    /*
     * Manager - Manage Employee View
     * This View shows a specific Employees Information
     * and allows the Manager to take action for them
     */
    public class ManageEmployeeViewModel : ViewModelBase
    {
        private ManageEmployeeProfileModel _manageEmployeeProfileModel;
        private RefreshObject _refreshObj;
        private bool _isSummaryShowing;
        private bool _isTimeOffShowing;
        private bool _isTimeCardShowing;
        private bool _hasData;
        private EmployeeInfo _employee;
        private string _nameFormatted;
        private string _profilePicture;
        private ManageEmployeeAccess _managerPrivileges;
        /// <summary>
        /// Holds only the cached time-off requests that match the current employee; it is refilled
        /// each time tab content loads.
        /// </summary>
        private List<ManageTimeOffRequest> _employeeRequests;
        private bool _hasTimeOffApprovalsPending;
        /// <summary>
        /// Set once the manager steps to another employee. LoadEmployeeContent then flags the tabs
        /// for refresh and recomputes the arrows.
        /// </summary>
        private bool _isNavigating;
        /// <summary>
        /// Holds the same value as _navigationTab. This copy is the tab reopened by every content
        /// load; _navigationTab chooses the list for the arrows and the source of the profile
        /// picture. Both are readonly, so they keep the constructor's tab.
        /// </summary>
        private readonly string _selectedTab;
        private readonly string _navigationTab;

        /// <summary>
        /// Position of the current employee in whichever shared list SetNavigationArrows searched;
        /// it is -1 when the employee is not in that list.
        /// </summary>
        private int _currentIndex;
        private string _nextEmployeeName;
        private string _prevEmployeeName;
        private EmployeeInfo _nextEmployee;
        private EmployeeInfo _prevEmployee;
        private bool _fromSearch;
        private bool _hasNext;
        private bool _hasPrev;

        /// <summary>
        /// Raised from SwapTabs on the main thread so the view can load the content of the tab that
        /// just became visible.
        /// </summary>
        public EventHandler LoadSummaryView { get; set; }
        public EventHandler LoadTimeCardView { get; set; }
        /// <summary>
        /// The bool argument is always false when SwapTabs raises it.
        /// </summary>
        public EventHandler<bool> LoadTimeOffView { get; set; }

        public string ProfilePicture
        {
            get => _profilePicture;
            set
            {
                _profilePicture = value;
                OnPropertyChanged(nameof(ProfilePicture));
            }
        }

        public bool IsSummaryShowing
        {
            get => _isSummaryShowing;
            set
            {
                _isSummaryShowing = value;
                OnPropertyChanged(nameof(IsSummaryShowing));
            }
        }

        public bool IsTimeOffShowing
        {
            get => _isTimeOffShowing;
            set
            {
                _isTimeOffShowing = value;
                OnPropertyChanged(nameof(IsTimeOffShowing));
            }
        }

        public bool IsTimeCardShowing
        {
            get => _isTimeCardShowing;
            set
            {
                _isTimeCardShowing = value;
                OnPropertyChanged(nameof(IsTimeCardShowing));
            }
        }

        public ManageEmployeeProfileModel ManageEmployeeProfileModel
        {
            get => _manageEmployeeProfileModel;
            set
            {
                _manageEmployeeProfileModel = value;
                OnPropertyChanged(nameof(ManageEmployeeProfileModel));
            }
        }

        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }

        public string NameFormatted
        {
            get => _nameFormatted;
            set
            {
                _nameFormatted = value;
                OnPropertyChanged(nameof(NameFormatted));
            }
        }

        /// <summary>
        /// The setter also refreshes ProfilePicture, so the value that SetProfilePicture reads from
        /// _navigationTab must already be set.
        /// </summary>
        public EmployeeInfo Employee
        {
            get => _employee;
            set
            {
                _employee = value;
                SetProfilePicture();
                OnPropertyChanged(nameof(Employee));
            }
        }

        public bool HasManageEmployee => Util.Instance.AccessPermissions != null && 
                                         (Util.Instance.AccessPermissions.HasManageMyTeam || Util.Instance.AccessPermissions.HasManageEmployees);

        public bool HasManageTimeOff => Util.Instance.AccessPermissions != null &&
                                        Util.Instance.AccessPermissions.HasApproveTimeOff;

        public bool HasManageTimeCard => Util.Instance.AccessPermissions != null &&
                                         Util.Instance.AccessPermissions.HasApproveTimeCard;

        public bool HasResponseData
        {
            get => _hasData;
            set
            {
                _hasData = value;
                OnPropertyChanged(nameof(HasResponseData));
            }
        }

        public bool HasNext
        {
            get => _hasNext;
            set
            {
                _hasNext = value;
                OnPropertyChanged(nameof(HasNext));
            }
        }
        
        public bool HasPrev
        {
            get => _hasPrev;
            set
            {
                _hasPrev = value;
                OnPropertyChanged(nameof(HasPrev));
            }
        }

        public bool HasTimeOffApprovalsPending
        {
            get => _hasTimeOffApprovalsPending;
            set
            {
                _hasTimeOffApprovalsPending = value;
                OnPropertyChanged(nameof(HasTimeOffApprovalsPending));
            }
        }

        public List<ManageTimeOffRequest> EmployeeRequests
        {
            get => _employeeRequests;
            set
            {
                _employeeRequests = value;
                OnPropertyChanged(nameof(EmployeeRequests));
            }
        }

        /// <summary>
        /// Tabs show only when the manager can manage employees or the team and can also approve
        /// time off or time cards.
        /// </summary>
        public bool ShowTabs
        {
            get
            {
                var access = Util.Instance.AccessPermissions;

                if (access == null)
                    return false;

                if (!access.HasManageMyTeam && !access.HasManageEmployees)
                    return false;

                return access.HasApproveTimeOff || access.HasApproveTimeCard;
            }
        }

        /// <summary>
        /// A width of 0 hides the tab's grid column, and the double converts to GridLength
        /// implicitly. Star shares the row with the other visible tabs.
        /// </summary>
        public GridLength SummaryTabWidth
        {
            get
            {
                var access = Util.Instance.AccessPermissions;

                if (access == null)
                    return 0;

                if (!access.HasManageMyTeam && !access.HasManageEmployees)
                    return 0;

                return GridLength.Star;
            }
        }

        public GridLength TimeOffTabWidth
        {
            get
            {
                var access = Util.Instance.AccessPermissions;

                if (access == null)
                    return 0;

                if (!access.HasApproveTimeOff)
                    return 0;

                return GridLength.Star;
            }
        }

        public GridLength TimeCardTabWidth
        {
            get
            {
                var access = Util.Instance.AccessPermissions;

                if (access == null)
                    return 0;

                if (!access.HasApproveTimeCard)
                    return 0;

                return GridLength.Star;
            }
        }

        public ManageEmployeeAccess ManagerPrivileges
        {
            get => _managerPrivileges;
            set
            {
                _managerPrivileges = value;
                OnPropertyChanged(nameof(ManagerPrivileges));
            }
        }

        public Command SwapTabsCommand { get; set; }

        public ICommand RetryCommand { get; set; }

        public ICommand EmployeeToggleCommand { get; set; }

        /// <summary>
        /// Setting the fields before Employee matters: assigning Employee runs SetProfilePicture,
        /// which reads _navigationTab. The arrows are worked out after that because they search for
        /// Employee.EmployeeUid.
        /// </summary>
        public ManageEmployeeViewModel(EmployeeInfo selectedEmployee, string tab, bool fromSearch)
        {
            _fromSearch = fromSearch;
            RefreshObj = new RefreshObject { DataRefresh = false };
            SwapTabsCommand = new Command<string>(SwapTabs);
            RetryCommand = new Command(LoadData);
            EmployeeToggleCommand = new Command(GetEmployee);

            // Store current selected main tab and employee, Initialize as same value
            _selectedTab = _navigationTab = tab;
            Employee = selectedEmployee;

            SetNavigationArrows();
        }

        /// <summary>
        /// Caches the neighbouring employees so that GetEmployee can switch without another lookup.
        /// The index arithmetic works like this: with 3 entries and the current one at index 1,
        /// HasPrev is true (1 &gt; 0) and HasNext is true (3 - 1 = 2 &gt; 1). At index 2, HasNext
        /// is false (3 - 2 = 1).
        /// </summary>
        private void SetNavigationArrows()
        {
            // view was invoked from global search, do not allow toggling
            if (_fromSearch)
            {
                HasPrev = HasNext = false;
                return;
            }

            switch (_navigationTab)
            {
                // Any tab other than TimeCard falls here. The list searched follows the
                // dashboard's current mode: MyTeam or ManageEmployees.
                case "Summary":
                default:
                    var list = Util.Instance.ManagerDashboardCurrentlyViewing == CurrentlyViewing.MyTeam ? Util.Instance.MyTeam : Util.Instance.ManageEmployees;
                    // If the employee is missing, FindIndex returns -1. HasPrev is then false, and
                    // HasNext is true for any non-empty list, so the next entry is list[0].
                    _currentIndex = list.FindIndex(x => x.EmployeeUid == Employee.EmployeeUid);

                    HasPrev = _currentIndex > 0;
                    HasNext = list.Count - _currentIndex > 1;

                    if (HasNext)
                    {
                        var emp = list[_currentIndex + 1];
                        _nextEmployee = new EmployeeInfo(emp.EmployeeUid, emp.Person.FirstName, emp.Person.LastName, emp.ProfilePicture);
                        _nextEmployeeName = emp.NameFormatted;
                    }

                    if (HasPrev)
                    {
                        var emp = list[_currentIndex - 1];
                        _prevEmployee = new EmployeeInfo(emp.EmployeeUid, emp.Person.FirstName, emp.Person.LastName, emp.ProfilePicture);
                        _prevEmployeeName = emp.NameFormatted;
                    }
                    break;

                // Time card entries carry only the uid and names, so the picture is looked up
                // through Util and the display name is built from the trimmed first and last
                // names.
                case "TimeCard":
                    _currentIndex =
                        Util.Instance.EmployeeTimeCardList.FindIndex(x => x.EmployeeUId == Employee.EmployeeUid);

                    HasPrev = _currentIndex > 0;
                    HasNext = Util.Instance.EmployeeTimeCardList.Count - _currentIndex > 1;

                    if (HasNext)
                    {
                        var empTc = Util.Instance.EmployeeTimeCardList[_currentIndex + 1];
                        _nextEmployee = new EmployeeInfo(empTc.EmployeeUId, empTc.FirstName, empTc.LastName,
                            Util.Instance.GetProfilePicture(empTc.EmployeeUId));

                        _nextEmployeeName = $"{empTc.FirstName.Trim()} {empTc.LastName.Trim()}";
                    }

                    if (HasPrev)
                    {
                        var empTc = Util.Instance.EmployeeTimeCardList[_currentIndex - 1];
                        _prevEmployee = new EmployeeInfo(empTc.EmployeeUId, empTc.FirstName, empTc.LastName,
                            Util.Instance.GetProfilePicture(empTc.EmployeeUId));

                        _prevEmployeeName = $"{empTc.FirstName.Trim()} {empTc.LastName.Trim()}";
                    }
                    break;
            }
        }

        /// <summary>
        /// Sends the manager's global rights for this employee and gets back the same shape, with
        /// each flag set for this particular employee. It returns null on any status other than 200
        /// and on any exception, which LoadData treats as failure.
        /// </summary>
        private async Task<ManageEmployeeAccess> GetManagerPrivilegesForEmployee()
        {
            //We use Manager privileges to determine what this manager is authorized to do with someones account
            //Privileges we care about for this Person.
            ManageEmployeeAccess managerPrivileges = new ManageEmployeeAccess
            {
                HasApproveTimeCard = Util.Instance.AccessPermissions.HasApproveTimeCard,
                HasApproveTimeOff = Util.Instance.AccessPermissions.HasApproveTimeOff,
                HasManageMyTeam = Util.Instance.AccessPermissions.HasManageMyTeam,
                HasManageEmployees = Util.Instance.AccessPermissions.HasManageEmployees,
                HasManageImmunization = Util.Instance.AccessPermissions.HasEditEmployeeImmunization
            };

            //We send the list of what Manager Access we are checking for, and get back that same object instance
            //with above attributes as true / false based on what the Manager has the ability to see.
            var manageService = ServiceFactory.CreateManageEmployeesService();
            try
            {
                var response = await manageService.GetManagerAccessForEmployeeAsync(Util.Instance.SelectedClient.ClientId,
                    Employee.EmployeeUid, managerPrivileges);

                if ((int) response.StatusCode == 200)
                {
                    // Blocks on the content read instead of awaiting it.
                    var jsonString = response.Content.ReadAsStringAsync().Result;
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<ManageEmployeeAccess>(jsonString);
                }
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
            }

            return null;
        }

        /// <summary>
        /// Bound to EmployeeToggleCommand, whose parameter must be the string "Next" or "Prev". A
        /// request in a direction without a cached neighbour is ignored.
        /// </summary>
        private void GetEmployee(object obj)
        {
            var direction = (string) obj;

            if (!((direction.Equals("Next") && HasNext) || (direction.Equals("Prev") && HasPrev)))
                return;

            _isNavigating = true;
            NameFormatted = direction.Equals("Next") ? _nextEmployeeName : _prevEmployeeName;
            // Assigning Employee here also refreshes the picture before the data is reloaded for
            // the new employee.
            Employee = direction.Equals("Next") ? _nextEmployee : _prevEmployee;
            LoadData();
        }

        /// <summary>
        /// Runs on the main thread because it changes bound properties and raises view events. Only
        /// a tab name of "Summary", "TimeOff" or "TimeCard" turns on a flag and raises an event;
        /// any other string hides all three.
        /// </summary>
        private void SwapTabs(object obj)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                //set the selected Tab value in ManageEmployeeDashboardView
                var tab = (string) obj;
                IsTimeOffShowing = tab == "TimeOff";
                IsTimeCardShowing = tab == "TimeCard";
                IsSummaryShowing = tab == "Summary";

                if (IsSummaryShowing)
                {
                    LoadSummaryView?.Invoke(this, EventArgs.Empty);
                }

                if (IsTimeCardShowing)
                {
                    LoadTimeCardView?.Invoke(this, EventArgs.Empty);
                }

                if (IsTimeOffShowing)
                {
                    LoadTimeOffView?.Invoke(this, false);
                }
            });
        }

        /// <summary>
        /// Declared async void so it can serve directly as the Retry command. Exceptions are caught
        /// inside, and any failure, including null privileges, ends in HandleError.
        /// </summary>
        public async void LoadData()
        {
            // Clears the retry and empty-text flags before the request, so the previous error
            // state is hidden while loading.
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = false;

            //Get the privileges this Manager has to view this User
            try
            {
                var privileges = await GetManagerPrivilegesForEmployee();
                if (privileges != null)
                {
                    ManagerPrivileges = privileges;
                    LoadEmployeeContent();
                    return;
                }
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
            }

            HandleError();
        }

        /// <summary>
        /// Grabs time off requests for the chosen employee
        /// We do not grab this in ManageEmployee list due to this feature being PTO Approval specific
        /// </summary>
        private void GetEmployeeTimeOffRequests()
        {
            // A null shared cache is treated as having no requests.
            var allRequests = Util.Instance.ManageTimeOffRequests ?? new List<ManageTimeOffRequest>();

            // Requests are keyed by an id built from both the employee uid and the selected
            // client, so the same uid under another client does not match.
            var employeeGuid = EmployeeGuidHelper.NewGuid(
                Employee.EmployeeUid,
                Util.Instance.SelectedClient?.ClientId);

            // Assigns the backing field, so no EmployeeRequests change notification is raised
            // here; HasTimeOffApprovalsPending does raise one.
            _employeeRequests = allRequests
                .Where(e => e.EmployeeId == employeeGuid)
                .ToList();

            // True when at least one of this employee's requests has the status code "Pending".
            HasTimeOffApprovalsPending = _employeeRequests.Any(r => r.StatusCode == "Pending");
        }

        /// <summary>
        /// Filters the time-off requests on the calling thread, then updates bound state on the
        /// main thread.
        /// </summary>
        public void LoadEmployeeContent()
        {
            //Load employee content on tabs
            GetEmployeeTimeOffRequests();
            Device.BeginInvokeOnMainThread(() =>
            {
                HasResponseData = true;
                RefreshObj.IsNoRecordsTextVisible = false;
                RefreshObj.DataRefresh = false;

                // Reopens the tab given to the constructor, even after the manager has stepped to
                // another employee.
                SwapTabs(_selectedTab);
                if (_isNavigating)
                {
                    // These shared flags tell each tab to reload, since its content still belongs
                    // to the previous employee.
                    Util.Instance.RefreshSummaryTab = true;
                    Util.Instance.RefreshManagerTimeCard = true;
                    Util.Instance.RefreshTimeOffTab = true;
                    // Recomputes the arrows around the new employee's position in the list.
                    SetNavigationArrows();
                }
            });
        }

        /// <summary>
        /// Leaves the screen without data and sets DataRefresh so the view can offer a retry
        /// through RetryCommand.
        /// </summary>
        public void HandleError()
        {
            HasResponseData = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// The summary lists hold a preformatted picture on EmployeeInfo, while other tabs look the
        /// picture up in Util by uid.
        /// </summary>
        private void SetProfilePicture()
        {
            switch (_navigationTab)
            {
                case "Summary":
                    ProfilePicture = _employee.ProfilePictureFormatted;
                    break;
                default:
                    ProfilePicture = Util.Instance.GetProfilePicture(_employee.EmployeeUid);
                    break;
            }
        }
    }
}
