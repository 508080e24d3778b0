/*
 * Drives a page where an employee either adds new time sheet allocations (a department plus
 * optional labor category items) or edits one existing allocation. The constructor fixes the mode
 * and calls LoadData, which on a background task fetches recently used allocations (add mode only)
 * and then fills the department and labor category pickers. User actions arrive through commands.
 * Adding runs ConfirmNewAllocation to collect the picker choices and detect duplicates, then
 * BuildAllocationRequest, then posts the request. Checking a recent item re-posts it, and
 * unchecking an item deletes it. The public timeSheetDailyDetail field is never assigned in this
 * class, so the caller must set it before any request is built. Finishing is signalled through
 * DoneAddingAllocations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using BrideLor.Models;
using BrideLor.Models.Time;
using BrideLor.Services;
using Color = Xamarin.Forms.Color;
using Factory = BrideLor.Services.Factory;

namespace BrideLor.ViewModels.TimeSheet
{
    /// <summary>
    /// Several property setters below run on the background task started by LoadData as well as on
    /// the UI thread, and each raises change notification through OnPropertyChanged from
    /// ViewModelBase.
    /// </summary>
    public class TimeSheetAddAllocationsViewModel : ViewModelBase
    {
        /// <summary>
        /// Recreated from the service factory before each add, edit and recent-add call.
        /// DeleteAllocation does not create one; it reuses whichever instance was created last.
        /// </summary>
        private ITimeSheetService timeSheetPrivateApi;
        private ITimePunchService timePunchApi;
        /// <summary>
        /// Holds the result of the most recent load. ResetPickers reads its LaborCategories to put
        /// every picker back on its "Select" entry.
        /// </summary>
        private LaborCategoriesAndDepartments laborCategoriesAndDepartments;
        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// Allows one edit request at a time. DoneAddingAllocation clears it before calling
        /// EditAllocation, and it is set again on failure or by ReturnToPreviousPage.
        /// </summary>
        private bool _canEditAllocation;
        /// <summary>
        /// Set by ConfirmNewAllocation when the picked department and labor items match a past
        /// allocation from the recent window. It is reset at the start of every check.
        /// </summary>
        private bool _isAllocationRecentlyUsed;
        /// <summary>
        /// Set by ConfirmNewAllocation when the picked combination matches an allocation on the
        /// current sheet or one created in this session.
        /// </summary>
        private bool _isAllocationAlreadyOnTimeSheet;
        /// <summary>
        /// Filled by ConfirmNewAllocation (or by AddRecentlyUsedAllocation) and read by
        /// BuildAllocationRequest. ConfirmNewAllocation therefore has to run before a request is
        /// built from the pickers.
        /// </summary>
        private List<string> jobCategoryItemIds;
        /// <summary>
        /// Pairs of labor category id and item id for the picked items, built by
        /// ConfirmNewAllocation and copied into the request by BuildAllocationRequest.
        /// </summary>
        private List<TimeAllocationLaborCategory> timeAllocationLaborCategory;
        /// <summary>
        /// Supplies the pay period start and end dates for every request and, in edit mode, the
        /// time cards whose hours are tied to the edited allocation.
        /// </summary>
        public TimeSheetDailyDetail timeSheetDailyDetail;
        /// <summary>
        /// Pay period start date passed to the constructor. LoadPreviousAllocations uses it to
        /// anchor the window of recent allocations.
        /// </summary>
        private DateTime _payPeriodStartDate;
        /// <summary>
        /// Raw server response for the recent window. It keeps the department uid and labor item
        /// ids that the display Allocation objects lack, so AddRecentlyUsedAllocation looks the
        /// full detail up here by group id.
        /// </summary>
        private TimeSheetDailyAllocations timeSheetPastAllocations;
        /// <summary>
        /// Allocations already on the time sheet. They are excluded from the recent list and are
        /// the first thing ConfirmNewAllocation compares against.
        /// </summary>
        public TimeSheetDailyAllocations timeSheetCurrentAllocations;
        /// <summary>
        /// Used in edit mode only: the allocation on the current sheet whose group id equals
        /// _selectedGroupId. Its department and labor items preselect the pickers.
        /// </summary>
        private AllocationDetail _selectedAllocation;
        private string _selectedGroupId;
        private double _selectedGroupIdHours;
        /// <summary>
        /// When true, a successful AddAllocation leaves the page instead of resetting the form for
        /// another entry. ReturnToPreviousPage clears it.
        /// </summary>
        private bool _isDoneClicked;
        /// <summary>
        /// Master department list built on each load, with entries formatted as "code -
        /// description". In add mode index 0 holds the "Select One" entry with Uid 0. ResetPickers
        /// rebuilds Departments from this list.
        /// </summary>
        private List<DepartmentModel> deptList;
        /// <summary>
        /// Allocations created through the form in this session. NewAllocations is replaced with a
        /// fresh copy of this list after each change so the bound list refreshes.
        /// </summary>
        private List<Allocation> _newAllocationsHoldingList;
        /// <summary>
        /// Maps a recent allocation's original group id to the group id the server returned when
        /// that allocation was re-added. For example, if recent "A" is re-added and the server
        /// answers "B", the map holds A to B, and unchecking "A" deletes "B" rather than the past
        /// allocation.
        /// </summary>
        private readonly Dictionary<string, string> _recentAddedGroupIds = new Dictionary<string, string>();

        public ICommand AddAllocationCommand { get; private set; }
        public ICommand EditAllocationCommand { get; private set; }
        public ICommand CreateAllocationCommand { get; private set; }
        public ICommand CheckedAllocationCommand { get; private set; }
        public ICommand CancelAddingAllocationCommand { get; private set; }
        public ICommand DoneAddingAllocationCommand { get; private set; }
        /// <summary>
        /// Gate shared by the add command and Done. It is cleared while an add request runs and by
        /// ResetPickers, and AddAllocation and DeleteAllocation set it back to true when they
        /// finish. A second tap during a request is therefore ignored.
        /// </summary>
        public bool CanAddAllocation { get; set; }
        /// <summary>
        /// Raised only by ReturnToPreviousPage, after an edit succeeds or when Done finishes in add
        /// mode.
        /// </summary>
        public EventHandler DoneAddingAllocations { get; set; }

        private RefreshObject _refreshObj;

        /// <summary>
        /// Its DataRefresh and IsNoRecordsTextVisible flags are changed in place by the loaders, so
        /// a change notification for RefreshObj itself is raised only when the whole object is
        /// replaced.
        /// </summary>
        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            private set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }

        private string _noRecordsText;

        public string NoRecordsText
        {
            get => _noRecordsText;
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged(nameof(NoRecordsText));
            }
        }

        private ObservableCollection<Allocation> _recentAllocations;

        public ObservableCollection<Allocation> RecentAllocations
        {
            get => _recentAllocations;
            set
            {
                _recentAllocations = value;
                OnPropertyChanged(nameof(RecentAllocations));
            }
        }

        private ObservableCollection<Allocation> _newAllocations;

        public ObservableCollection<Allocation> NewAllocations
        {
            get => _newAllocations;
            set
            {
                _newAllocations = value;
                OnPropertyChanged(nameof(NewAllocations));
            }
        }

        private ObservableCollection<DepartmentModel> _departments;

        public ObservableCollection<DepartmentModel> Departments
        {
            get => _departments;
            set
            {
                _departments = value;
                OnPropertyChanged(nameof(Departments));
            }
        }

        private ObservableCollection<LaborCategoryItemsForEmployee> _laborCategoryDetails;

        public ObservableCollection<LaborCategoryItemsForEmployee> LaborCategoryDetails
        {
            get => _laborCategoryDetails;
            set
            {
                _laborCategoryDetails = value;
                OnPropertyChanged(nameof(LaborCategoryDetails));
            }
        }

        private int _selectedDepartmentIndex;

        public int SelectedDepartmentIndex
        {
            get => _selectedDepartmentIndex;
            set
            {
                _selectedDepartmentIndex = value;
                OnPropertyChanged(nameof(SelectedDepartmentIndex));
            }
        }

        private DepartmentModel _selectedDepartment;

        public DepartmentModel SelectedDepartment
        {
            get => _selectedDepartment;
            set
            {
                _selectedDepartment = value;
                // Marks the first Departments entry whose Code matches the new selection as
                // selected. It clears no other entry, which is why ResetPickers clears every flag
                // before it assigns a department. In add mode the "Select One" entry matches on an
                // empty Code.
                if (Departments != null && _selectedDepartment != null)
                {
                    Departments.Where(e => e.Code.Equals(_selectedDepartment.Code)).FirstOrDefault().IsSelected = true;
                }
                OnPropertyChanged(nameof(SelectedDepartment));
            }
        }

        private bool _hasLaborCategoryDetails;

        public bool HasLaborCategoryDetails
        {
            get => _hasLaborCategoryDetails;
            set
            {
                _hasLaborCategoryDetails = value;
                OnPropertyChanged(nameof(HasLaborCategoryDetails));
            }
        }

        private bool _isAddingAllocation;

        public bool IsAddingAllocation
        {
            get => _isAddingAllocation;
            set
            {
                _isAddingAllocation = value;
                OnPropertyChanged(nameof(IsAddingAllocation));
            }
        }

        private bool _hasNewAllocations;

        public bool HasNewAllocations
        {
            get => _hasNewAllocations;
            set
            {
                _hasNewAllocations = value;
                OnPropertyChanged(nameof(HasNewAllocations));
            }
        }

        private bool _isAddMode;
        /// <summary>
        /// True when adding new allocations and false when editing the single allocation identified
        /// by the group id given to the constructor.
        /// </summary>
        public bool IsAddMode
        {
            get => _isAddMode;
            set
            {
                _isAddMode = value;
                OnPropertyChanged(nameof(IsAddMode));
            }
        }

        private bool _hasAllocationsData;
        /// <summary>
        /// Becomes true once the load returns any labor categories or any departments, and
        /// HandleError sets it back to false.
        /// </summary>
        public bool HasAllocationsData
        {
            get => _hasAllocationsData;
            set
            {
                _hasAllocationsData = value;
                OnPropertyChanged(nameof(HasAllocationsData));
            }
        }

        private Color _linkColor;
        /// <summary>
        /// Gray while adding is disabled, and reset to gray wherever CanAddAllocation is cleared.
        /// </summary>
        public Color LinkColor
        {
            get => _linkColor;
            set
            {
                _linkColor = value;
                OnPropertyChanged(nameof(LinkColor));
            }
        }

        /// <summary>
        /// isAddAllocation false puts the page in edit mode for selectedGroupId. date is the pay
        /// period start used for the recent window. The activity indicator is shown here and hidden
        /// in the finally blocks of the loaders that LoadData starts.
        /// </summary>
        public TimeSheetAddAllocationsViewModel(bool isAddAllocation, string selectedGroupId, double selectedGroupIdHours, DateTime date, TimeSheetDailyAllocations timeSheetDailyAllocations)
        {
            RefreshObj = new RefreshObject { ErrorText = ResourceHandler.GetControlValue("lblTimeSheetRefreshError") };
            HasAllocationsData = false;
            LinkColor = AppConstants.ColorGray5;
            CanAddAllocation = true;
            if (!isAddAllocation)
            {
                // In edit mode a single edit is allowed until Done starts a request.
                _canEditAllocation = true;
            }
            _payPeriodStartDate = date;
            _selectedGroupId = selectedGroupId;
            _selectedGroupIdHours = selectedGroupIdHours;
            IsAddMode = isAddAllocation;
            timeSheetCurrentAllocations = timeSheetDailyAllocations;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _activityIndicator?.ShowActivityIndicator();

            // The "Select One" department has Uid 0, so this command requires a real department.
            // The gate is cleared before the call, and AddAllocation is async void and returns at
            // its first await, so repeated taps do nothing while the request runs.
            AddAllocationCommand = new Command(() =>
            {
                if (CanAddAllocation && SelectedDepartment.Uid > 0)
                {
                    CanAddAllocation = false;
                    AddAllocation();
                }
            });

            CreateAllocationCommand = new Command(() =>
            {
                // The holding list is created the first time the form opens and kept across
                // later openings.
                _newAllocationsHoldingList = _newAllocationsHoldingList ?? new List<Allocation>();
                // Shows the entry form. In edit mode LoadData has already set this to true.
                IsAddingAllocation = true;
            });

            // The parameter is the tapped Allocation, and its IsChecked is read as it stands when
            // the command runs. An unchecked item is added and a checked one deleted. Unchecked
            // items created in this session (IsNew) are ignored, because they already exist on the
            // server.
            CheckedAllocationCommand = new Command<object>(async (param) =>
            {
                var allocation = (Allocation)param;
                if (!allocation.IsChecked)
                {
                    if (!allocation.IsNew)
                    {
                        // The current sheet is checked again because the recent list was filtered
                        // only once, at load time.
                        var found = timeSheetCurrentAllocations.AllocationDetails.Where(x => x.GroupId == allocation.GroupId).Any();
                        if (found)
                        {
                            AlertsHelper.ShowToast(ResourceHandler.GetPropertyValue("AllocationAlreadyOnTimeSheet"));
                        }
                        else
                        {
                            await AddRecentlyUsedAllocation(allocation);
                        }
                    }
                }
                else
                {
                    await DeleteAllocation(allocation);
                }
            });

            // Done starts an add or an edit depending on the mode; see DoneAddingAllocation.
            DoneAddingAllocationCommand = new Command(DoneAddingAllocation);

            CancelAddingAllocationCommand = new Command(() =>
            {
                // Cancelling only clears the pickers and hides the form. Allocations already
                // posted in this session stay on the server and in NewAllocations.
                ResetPickers();
                IsAddingAllocation = false;
            });

            // Both lists start empty so bindings have collections while the background load is
            // still running.
            RecentAllocations = new ObservableCollection<Allocation>();
            NewAllocations = new ObservableCollection<Allocation>();
            LoadData();
        }

        /// <summary>
        /// Puts the department picker back on index 0 and every labor category back on its "Select"
        /// entry. In add mode index 0 is the "Select One" entry, and in edit mode it is the first
        /// real department. It needs deptList and laborCategoriesAndDepartments from a finished
        /// load.
        /// </summary>
        private void ResetPickers()
        {
            SelectedDepartmentIndex = 0;
            // The new collection holds the same DepartmentModel objects as deptList, so clearing
            // IsSelected below also clears it on the master list.
            Departments = new ObservableCollection<DepartmentModel>(deptList);
            Departments?.ToList().ForEach(e => { e.IsSelected = false; });
            SelectedDepartment = Departments[SelectedDepartmentIndex];
            if (laborCategoriesAndDepartments.LaborCategories.Any())
            {
                foreach (var category in laborCategoriesAndDepartments.LaborCategories)
                {
                    // Each item is cleared and then the "Select" entry inserted by
                    // LoadDepartmentsAndCategories is marked as the choice, so categories loaded
                    // without that entry cannot be reset this way.
                    category.CategoryItems?.ForEach(e => { e.IsSelected = false; });
                    var laborCategoryItem = category.CategoryItems.Where(c => c.LaborCode == "Select").FirstOrDefault();
                    laborCategoryItem.IsSelected = true;
                    category.SelectedCategory = laborCategoryItem;
                }
                // A new collection is assigned so the bound pickers see the reset selections.
                LaborCategoryDetails = new ObservableCollection<LaborCategoryItemsForEmployee>(laborCategoriesAndDepartments.LaborCategories);
            }
            // Adding stays disabled until the user picks again.
            CanAddAllocation = false;
            LinkColor = AppConstants.ColorGray5;
        }

        /// <summary>
        /// Loading text is set on the main thread first. The network calls then run synchronously
        /// through .Result inside Task.Run, so the UI thread is not blocked. Recent allocations
        /// load before the pickers, so timeSheetPastAllocations is in place before any duplicate
        /// check can run.
        /// </summary>
        public void LoadData()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingAllocations");
                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = true;
            });

            Task.Run(() =>
            {
                if (IsAddMode)
                {
                    LoadPreviousAllocations();
                }
                else
                {
                    _selectedAllocation = new AllocationDetail();
                    // Picks the allocation on the current sheet whose group id matches the one
                    // passed in. LoadDepartmentsAndCategories reads its labor items and department
                    // from here.
                    _selectedAllocation = timeSheetCurrentAllocations.AllocationDetails.Where(x => x.GroupId.Equals(_selectedGroupId)).FirstOrDefault();
                }
                // The form opens at once in edit mode. In add mode it stays hidden until
                // CreateAllocationCommand runs.
                IsAddingAllocation = !IsAddMode;
                LoadDepartmentsAndCategories();
            });
        }

        /// <summary>
        /// Blocks on .Result, so it is meant to run off the UI thread as LoadData does. It fills
        /// LaborCategoryDetails, Departments and the selected entries for the current mode.
        /// </summary>
        public void LoadDepartmentsAndCategories()
        {
            try
            {
                timePunchApi = Factory.ServiceFactory.CreateTimePunchService();
                laborCategoriesAndDepartments = timePunchApi.GetLaborCategoriesAndDepartments(Util.Instance.SelectedClient.ClientId, (long)Util.Instance.SelectedClient.EmployeeUid, false).Result; 
                if (laborCategoriesAndDepartments.LaborCategories.Any())
                {
                    HasAllocationsData = true;
                    RefreshObj.IsNoRecordsTextVisible = false;
                    // If any single category has no items, all categories are shown as loaded,
                    // without "Select" entries or preselection, and HasLaborCategoryDetails is
                    // false.
                    if (laborCategoriesAndDepartments.LaborCategories.Where(x => x.CategoryItems.Count == 0).Any())
                    {
                        LaborCategoryDetails = new ObservableCollection<LaborCategoryItemsForEmployee>(laborCategoriesAndDepartments.LaborCategories);
                        HasLaborCategoryDetails = false;
                    }
                    else
                    {
                        laborCategoriesAndDepartments.LaborCategories.ForEach(e =>
                        {
                            // A "Select" entry with an empty-Guid item id is inserted at index 0
                            // of every category. Other methods find it by LaborCode "Select" and
                            // leave it out when collecting the picked items.
                            e.CategoryItems.Insert(0, new CategoryItem
                            {
                                LaborCategoryId = e.Category.Id,
                                LaborCategoryItemId = Guid.Empty.ToString(),
                                LaborCode = "Select",
                                LaborCodeName = "Select One",
                                IsSelected = false
                            });
                        });

                        // && binds tighter than ||, so this reads: add mode, or edit mode where
                        // the allocation has no labor items. In those cases each category
                        // preselects its default item, or falls back to the "Select" entry when no
                        // default matches.
                        if (IsAddMode || !IsAddMode && !_selectedAllocation.TimeAllocationLaborCategory.Any())
                        {
                            foreach (var category in laborCategoriesAndDepartments.LaborCategories)
                            {
                                var laborCategoryItem = category.CategoryItems.Where(c => c.LaborCategoryItemId == category.DefaultLaborCategoryItemId).FirstOrDefault();
                                if (laborCategoryItem != null)
                                {
                                    laborCategoryItem.IsSelected = true;
                                    category.SelectedCategory = laborCategoryItem;
                                }
                                else
                                {
                                    laborCategoryItem = category.CategoryItems.Where(c => c.LaborCode == "Select").FirstOrDefault();
                                    // The fallback sets SelectedCategory but leaves the entry's
                                    // IsSelected false. ConfirmNewAllocation skips "Select"
                                    // entries anyway.
                                    category.SelectedCategory = laborCategoryItem;
                                }
                            }
                        }
                        else
                        {
                            // Edit mode with labor items: each of the allocation's items is
                            // located in its category by category id and item id, and marked both
                            // as SelectedCategory and IsSelected.
                            foreach (var category in _selectedAllocation.TimeAllocationLaborCategory)
                            {
                                var categoryItemsForEmployee = laborCategoriesAndDepartments.LaborCategories.Where(x => x.Category.Id == category.LaborCategoryId).FirstOrDefault();
                                categoryItemsForEmployee.SelectedCategory = categoryItemsForEmployee.CategoryItems.Where(c => c.LaborCategoryItemId == category.LaborCategoryItemId).FirstOrDefault();
                                categoryItemsForEmployee.CategoryItems.Where(c => c.LaborCategoryItemId == category.LaborCategoryItemId).FirstOrDefault().IsSelected = true;
                            }
                        }
                        LaborCategoryDetails = new ObservableCollection<LaborCategoryItemsForEmployee>(laborCategoriesAndDepartments.LaborCategories);
                        HasLaborCategoryDetails = true;
                    }
                }
                else
                {
                    LaborCategoryDetails = new ObservableCollection<LaborCategoryItemsForEmployee>(new List<LaborCategoryItemsForEmployee>());
                    HasLaborCategoryDetails = false;
                }

                if (laborCategoriesAndDepartments.Departments.Any())
                {
                    HasAllocationsData = true;
                    RefreshObj.IsNoRecordsTextVisible = false;
                    deptList = new List<DepartmentModel>();
                    foreach (var department in laborCategoriesAndDepartments.Departments)
                    {
                        // Id is the empty Guid for every department. Description joins code and
                        // name, for example code 12 and "Sales" give "12 - Sales".
                        var dept = new DepartmentModel
                        {
                            ClientId = department.ClientId,
                            Code = department.Code.ToString(),
                            Description = string.Format("{0} - {1}", department.Code.ToString(), department.Description),
                            Id = Guid.Empty.ToString(),
                            IsSelected = false,
                            ParentCode = department.ParentUid.ToString(),
                            Uid = department.Uid
                        };
                        deptList.Add(dept);
                    }
                    if (IsAddMode)
                    {
                        // The Uid 0 placeholder is what the add command and Done test against to
                        // tell "no department chosen" from a real one.
                        DepartmentModel selectOne = new DepartmentModel { Uid = 0, Code = string.Empty, Description = ResourceHandler.GetPropertyValue("lblSelectOne") };
                        deptList.Insert(0, selectOne);
                        SelectedDepartmentIndex = 0;
                    }
                    else
                    {
                        // If the allocation's department is not in the list, FindIndex gives -1,
                        // the indexer below throws, and the general catch reports it through
                        // HandleError.
                        SelectedDepartmentIndex = deptList.FindIndex(x => x.Uid == _selectedAllocation.DepartmentUid);
                    }
                    Departments = new ObservableCollection<DepartmentModel>(deptList);
                    SelectedDepartment = Departments[SelectedDepartmentIndex];
                }
                else
                {
                    // Reached when there are no departments, whatever the labor categories were.
                    NoRecordsText = ResourceHandler.GetPropertyValue("NoDepartmentsOrLaborCategories");
                }
            }
            catch (AppNetworkError appNetworkError)
            {
                Logger.ReportException(appNetworkError);
                // Network failures get the app-wide network message. Any other exception switches
                // the page to its no-data state through HandleError.
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                HandleError(e);
            }
            finally
            {
                // Runs on the background thread, so hiding the indicator is marshalled to the main
                // thread whether loading succeeded or failed.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
            }
        }

        /// <summary>
        /// Without an employee uid it returns before any request, and RecentAllocations stays
        /// empty.
        /// </summary>
        public void LoadPreviousAllocations()
        {
            if (!Util.Instance.SelectedClient.EmployeeUid.HasValue)
            {
                return;
            }

            try
            {
                timeSheetPrivateApi = Factory.ServiceFactory.CreateTimeSheetService();
                // The window runs from 31 days before the pay period start to the day before it,
                // sent as yyyy-MM-dd strings.
                var startPastDate = _payPeriodStartDate.AddDays(-31).Date.ToString("yyyy-MM-dd");
                var endPastDate = _payPeriodStartDate.AddDays(-1).Date.ToString("yyyy-MM-dd");
                timeSheetPastAllocations = timeSheetPrivateApi.GetAllocationsAsync(Util.Instance.SelectedClient.ClientId, (long)Util.Instance.SelectedClient.EmployeeUid, startPastDate, endPastDate).Result;
                if (timeSheetPastAllocations != null)
                {
                    List<Allocation> listAllocations = new List<Allocation>();
                    foreach (var allocationDetail in timeSheetPastAllocations.AllocationDetails)
                    {
                        // Past allocations whose group id is already on the current sheet are left
                        // out of the recent list.
                        if (!timeSheetCurrentAllocations.AllocationDetails.Where(x => x.GroupId == allocationDetail.GroupId).Any())
                        {
                            var allocation = new Allocation();
                            allocation.GroupId = allocationDetail.GroupId;
                            allocation.Department = allocationDetail.DepartmentName;
                            var labCatDesc = string.Empty;
                            if (allocationDetail.TimeAllocationLaborCategory.Any())
                            {
                                foreach (var laborCategoryItem in allocationDetail.TimeAllocationLaborCategory)
                                {
                                    // Each item adds "code - name, ". The trailing comma and space
                                    // (2 characters) are cut below, so items A/Alpha and B/Beta
                                    // give "A - Alpha, B - Beta".
                                    labCatDesc += string.Format("{0} - {1}, ", laborCategoryItem.LaborCode, laborCategoryItem.Name);
                                }
                            }
                            if (!string.IsNullOrEmpty(labCatDesc))
                            {
                                labCatDesc = labCatDesc.Substring(0, labCatDesc.Length - 2);
                            }
                            allocation.Activity = labCatDesc;
                            allocation.IsChecked = false;
                            allocation.IsNew = false;
                            allocation.IsAdded = false;
                            // False when the past allocation has no labor items, which leaves the
                            // Activity text empty.
                            allocation.HasLaborCategoryItems = string.IsNullOrEmpty(labCatDesc) ? false : true;
                            listAllocations.Add(allocation);
                        }
                    }

                    RecentAllocations = new ObservableCollection<Allocation>(listAllocations);
                }
            }
            catch (AppNetworkError appNetworkError)
            {
                Logger.ReportException(appNetworkError);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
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
        /// async void, so callers continue at the first await. ConfirmNewAllocation must run first:
        /// it fills the labor fields that BuildAllocationRequest reads and sets the duplicate flags
        /// checked just below.
        /// </summary>
        private async void AddAllocation()
        {
            ConfirmNewAllocation();

            if (_isAllocationRecentlyUsed || _isAllocationAlreadyOnTimeSheet)
            {
                // ConfirmNewAllocation stops at its first match, so only one flag is set and the
                // toast names that case.
                AlertsHelper.ShowToast(_isAllocationRecentlyUsed ? ResourceHandler.GetPropertyValue("AllocationUsedRecently") : ResourceHandler.GetPropertyValue("AllocationAlreadyOnTimeSheet"));
                // Adding is re-enabled so the user can change the selection and try again.
                CanAddAllocation = true;
                return;
            }

            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.ShowActivityIndicator();
                });
                var timeAllocationDetails = BuildAllocationRequest();
                timeSheetPrivateApi = Factory.ServiceFactory.CreateTimeSheetService();
                var httpResponse = await timeSheetPrivateApi.AddAllocation(timeAllocationDetails);
                // Success is judged only by the response carrying a non-blank group id.
                if (httpResponse != null && !string.IsNullOrWhiteSpace(httpResponse.GroupId))
                {
                    if (_isDoneClicked)
                    {
                        // When Done triggered the add, the page is left without listing the new
                        // allocation.
                        ReturnToPreviousPage();
                    }
                    else
                    {
                        // This must come before ResetPickers, because AddToNewAllocationsList
                        // reads the selected department and labor items that ResetPickers clears.
                        AddToNewAllocationsList(httpResponse.GroupId);
                        ResetPickers();
                        CanAddAllocation = true;
                    }
                }
                else
                {
                    // On every failure path the pickers are reset and adding is re-enabled, so the
                    // form is usable again.
                    AlertsHelper.ShowToast(ResourceHandler.GetPropertyValue("AllocationNotAdded"));
                    ResetPickers();
                    CanAddAllocation = true;
                }
            }
            catch (AppNetworkError appNetworkError)
            {
                Logger.ReportException(appNetworkError);
                BrideLorMainApp.DisplayNetworkError();
                ResetPickers();
                CanAddAllocation = true;
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                ResetPickers();
                CanAddAllocation = true;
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
        /// Builds the display item for a newly created allocation from the current picker
        /// selections. As it goes it clears each picked item's IsSelected and moves every category
        /// back to its "Select" entry. LaborCategoryIds keeps the raw item ids so
        /// ConfirmNewAllocation can compare later picks against this item.
        /// </summary>
        private void AddToNewAllocationsList(string groupId)
        {
            var newAllocation = new Allocation();
            newAllocation.GroupId = groupId;
            newAllocation.Department = SelectedDepartment.Description;
            newAllocation.DepartmentUid = SelectedDepartment.Uid;
            var labCatDesc = string.Empty;
            newAllocation.LaborCategoryIds = new List<string>();
            if (LaborCategoryDetails.Any())
            {
                foreach (var category in LaborCategoryDetails)
                {
                    foreach (var laborCategoryItem in category.CategoryItems)
                    {
                        if (laborCategoryItem.IsSelected && laborCategoryItem.LaborCode != "Select")
                        {
                            // The label uses CategoryName here, where the recent list uses the
                            // item's Name, and the trailing ", " is cut below.
                            labCatDesc += string.Format("{0} - {1}, ", laborCategoryItem.LaborCode, laborCategoryItem.CategoryName);
                            newAllocation.LaborCategoryIds.Add(laborCategoryItem.LaborCategoryItemId);
                            laborCategoryItem.IsSelected = false;
                        }
                    }
                    var laborCodeItem = category.CategoryItems.Where(c => c.LaborCode == "Select").FirstOrDefault();
                    category.SelectedCategory = laborCodeItem;
                }
                if (!string.IsNullOrEmpty(labCatDesc))
                {
                    labCatDesc = labCatDesc.Substring(0, labCatDesc.Length - 2);
                }
            }
            newAllocation.Activity = labCatDesc;
            newAllocation.IsChecked = true;
            // IsNew makes unchecking delete by this item's own group id, and makes an unchecked
            // tap skip re-adding it.
            newAllocation.IsNew = true;
            newAllocation.IsAdded = true;
            newAllocation.HasLaborCategoryItems = string.IsNullOrEmpty(labCatDesc) ? false : true;

            // _newAllocationsHoldingList is created by CreateAllocationCommand, so this relies on
            // the form having been opened through that command.
            _newAllocationsHoldingList.Add(newAllocation);
            SelectedDepartmentIndex = 0;
            SelectedDepartment = Departments[SelectedDepartmentIndex];
            HasNewAllocations = true;
            // After a successful add, adding stays disabled and the link grey until the next
            // selection.
            CanAddAllocation = false;
            LinkColor = AppConstants.ColorGray5;
            NewAllocations = new ObservableCollection<Allocation>(_newAllocationsHoldingList);
        }

        /// <summary>
        /// The request runs in an async lambda queued to the main thread. The outer try only covers
        /// queuing it, so request errors are handled by the inner catches, which also re-enable
        /// editing.
        /// </summary>
        private void EditAllocation()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        _activityIndicator?.ShowActivityIndicator();
                        var timeAllocationDetails = BuildAllocationRequest();
                        timeSheetPrivateApi = Factory.ServiceFactory.CreateTimeSheetService();
                        var httpResponse = await timeSheetPrivateApi.EditAllocation(timeAllocationDetails);
                        if (httpResponse != null && !string.IsNullOrWhiteSpace(httpResponse.GroupId))
                        {
                            // Sets the shared TimeSheetUpdated flag on Util.Instance before
                            // leaving the page.
                            Util.Instance.TimeSheetUpdated = true;
                            ReturnToPreviousPage();
                        }
                        else
                        {
                            // Editing is re-enabled so Done can retry.
                            _canEditAllocation = true;
                            AlertsHelper.ShowToast(ResourceHandler.GetPropertyValue("AllocationNotEdited"));
                        }
                    }
                    catch (AppNetworkError innerNetworkError)
                    {
                        Logger.ReportException(innerNetworkError);
                        BrideLorMainApp.DisplayNetworkError();
                        _canEditAllocation = true;
                    }
                    catch (Exception innerException)
                    {
                        Logger.ReportException(innerException);
                        _canEditAllocation = true;
                    }
                    finally
                    {
                        _activityIndicator?.HideActivityIndicator();
                    }
                });
            }
            catch (AppNetworkError appNetworkError)
            {
                Logger.ReportException(appNetworkError);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
            }
            finally
            {
                Logger.TrackEvent("User Accessed Edit Allocation From Time Sheet");
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
            }
        }

        /// <summary>
        /// Builds the add or edit request from the selected department and the labor fields set by
        /// ConfirmNewAllocation. GroupId starts as the empty Guid. In edit mode the hours on the
        /// time cards tied to _selectedGroupId are collected, and only when every such hour has
        /// source "projecttimesheet" (compared in lower case) does the request carry the real group
        /// id.
        /// </summary>
        private TimeAllocation BuildAllocationRequest()
        {
            TimeAllocation timeAllocationDetails = new TimeAllocation();
            timeAllocationDetails.ClientId = Util.Instance.SelectedClient.ClientId;
            timeAllocationDetails.EmployeeUid = Util.Instance.SelectedClient.EmployeeUid.ToString();
            timeAllocationDetails.GroupId = Guid.Empty.ToString();
            timeAllocationDetails.DepartmentUid = SelectedDepartment.Uid.ToString();
            timeAllocationDetails.JobCategoryItemIds = jobCategoryItemIds;
            timeAllocationDetails.TimeAllocationLaborCategory = timeAllocationLaborCategory;
            timeAllocationDetails.AllocationHours = new List<AllocationHour>();
            var filter = false;
            if (!IsAddMode)
            {
                // Reads timeSheetDailyDetail, which must have been assigned by the caller.
                foreach (var timeCard in timeSheetDailyDetail.TimeCardDays)
                {
                    if (timeCard.HourList.Any())
                    {
                        foreach (var hourObjs in timeCard.HourList)
                        {
                            if (hourObjs.AllocationHourAssociation.AllocationGroupId == _selectedGroupId)
                            {
                                if (hourObjs.AllocationHourAssociation.Source.ToLower().Equals("projecttimesheet"))
                                {
                                    var aHours = new AllocationHour
                                    {
                                        ClientId = timeAllocationDetails.ClientId,
                                        EmployeeUid = timeAllocationDetails.EmployeeUid,
                                        DepartmentUid = timeAllocationDetails.DepartmentUid,
                                        EarningCodeUid = hourObjs.EarningCodeUid,
                                        StartDateTime = hourObjs.StartDateTime.Date.ToString("MM/dd/yyyy"),
                                        DisplayDate = hourObjs.StartDateTime.Date.ToString("MM/dd/yyyy"),
                                        CanBeProcessed = hourObjs.CanBeProcessed,
                                        IsEdited = hourObjs.IsEdited,
                                        DisplayHhMm = hourObjs.DisplayHhMm,
                                        Status = hourObjs.Status,
                                        Total = hourObjs.Total.ToString(),
                                        TotalString = hourObjs.TotalString,
                                        AllocationAssociatedHourIds = new List<string>() { hourObjs.HourId },
                                        HourId = hourObjs.HourId,
                                        EndDateTime = hourObjs.EndDateTime.Date.ToString("MM/dd/yyyy"),
                                        LaborHourAssociations = new List<LaborHourAssociation>()
                                    };

                                    timeAllocationDetails.AllocationHours.Add(aHours);
                                }
                                else
                                {
                                    // Any tied hour from another source sets filter. For example,
                                    // with one "projecttimesheet" hour and one from another
                                    // source, the request holds a single AllocationHour whose
                                    // associated hour ids are cleared, and GroupId stays the empty
                                    // Guid.
                                    filter = true;
                                }
                            }
                        }
                    }
                }
                if (filter)
                {
                    timeAllocationDetails.AllocationHours.ForEach(x => x.AllocationAssociatedHourIds.Clear());
                }
                else
                {
                    timeAllocationDetails.GroupId = _selectedGroupId;
                }
            }
            timeAllocationDetails.PayPeriodTotalHoursString = string.Empty;
            timeAllocationDetails.DepartmentName = string.Empty;
            // Per-hour dates above use MM/dd/yyyy, while the pay period bounds here use
            // yyyy-MM-dd.
            timeAllocationDetails.StartDateTime = timeSheetDailyDetail.PayPeriodStartDate.Date.ToString("yyyy-MM-dd");
            timeAllocationDetails.EndDateTime = timeSheetDailyDetail.PayPeriodEndDate.Date.ToString("yyyy-MM-dd");
            return timeAllocationDetails;
        }

        /// <summary>
        /// Re-creates a past allocation on the current pay period. It copies the department and
        /// labor items from the raw past detail and sends the empty Guid as group id so the server
        /// creates a new one. It also overwrites the shared jobCategoryItemIds field.
        /// </summary>
        private async Task AddRecentlyUsedAllocation(Allocation allocation)
        {
            try
            {
                var recentAllocation = timeSheetPastAllocations.AllocationDetails.Where(a => a.GroupId == allocation.GroupId).First();
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.ShowActivityIndicator();
                });
                var timeAllocation = new TimeAllocation();
                timeAllocation.ClientId = Util.Instance.SelectedClient.ClientId;
                timeAllocation.EmployeeUid = Util.Instance.SelectedClient.EmployeeUid.ToString();
                timeAllocation.GroupId = Guid.Empty.ToString();
                timeAllocation.DepartmentUid = recentAllocation.DepartmentUid.ToString();
                timeAllocation.TimeAllocationLaborCategory = recentAllocation.TimeAllocationLaborCategory;
                jobCategoryItemIds = new List<string>();
                if (timeAllocation.TimeAllocationLaborCategory.Any())
                {
                    foreach (var timeAllocLaborCat in timeAllocation.TimeAllocationLaborCategory)
                    {
                        jobCategoryItemIds.Add(timeAllocLaborCat.LaborCategoryItemId);
                    }
                }
                timeAllocation.JobCategoryItemIds = jobCategoryItemIds;
                timeAllocation.AllocationHours = new List<AllocationHour>();
                timeAllocation.PayPeriodTotalHoursString = string.Empty;
                timeAllocation.DepartmentName = string.Empty;
                timeAllocation.StartDateTime = timeSheetDailyDetail.PayPeriodStartDate.Date.ToString("yyyy-MM-dd");
                timeAllocation.EndDateTime = timeSheetDailyDetail.PayPeriodEndDate.Date.ToString("yyyy-MM-dd");
                timeSheetPrivateApi = Factory.ServiceFactory.CreateTimeSheetService();
                var httpResponse = await timeSheetPrivateApi.AddAllocation(timeAllocation);
                if (httpResponse != null && !string.IsNullOrWhiteSpace(httpResponse.GroupId))
                {
                    // The new group id is recorded against the past one so a later uncheck deletes
                    // the copy just created.
                    _recentAddedGroupIds[allocation.GroupId] = httpResponse.GroupId;
                    var list = RecentAllocations;
                    list.Where(r => r.GroupId == allocation.GroupId).FirstOrDefault().IsAdded = true;
                    list.Where(r => r.GroupId == allocation.GroupId).FirstOrDefault().IsChecked = true;
                    // A new collection over the same items is assigned so the bound list redraws
                    // the changed flags.
                    RecentAllocations = new ObservableCollection<Allocation>(list);
                }
                else
                {
                    AlertsHelper.ShowToast(ResourceHandler.GetPropertyValue("AllocationNotAdded"));
                }
            }
            catch (AppNetworkError appNetworkError)
            {
                Logger.ReportException(appNetworkError);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                // The catch also covers First above, which throws when the group id is not in the
                // past response.
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            finally
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
                Logger.TrackEvent("User Accessed Add Allocation From Time Sheet");
            }
        }

        /// <summary>
        /// Deletes a recent or newly created allocation. A re-added recent item is deleted by the
        /// group id the server returned for it, taken from _recentAddedGroupIds. Any other item is
        /// deleted by its own group id. The pay period bounds come from timeSheetDailyDetail.
        /// </summary>
        private async Task DeleteAllocation(Allocation allocation)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.ShowActivityIndicator();
                });
                var groupIdToDelete = !allocation.IsNew && _recentAddedGroupIds.ContainsKey(allocation.GroupId) ? _recentAddedGroupIds[allocation.GroupId] : allocation.GroupId;
                var httpResponse = await timeSheetPrivateApi.DeleteAllocation(groupIdToDelete, timeSheetDailyDetail.PayPeriodStartDate.Date.ToString("yyyy-MM-dd"), timeSheetDailyDetail.PayPeriodEndDate.Date.ToString("yyyy-MM-dd"));
                // Success needs both HTTP 200 and a body equal to "true". bool.TrueString is
                // "True", lowered here to "true".
                if (httpResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var res = await httpResponse.Content.ReadAsStringAsync();
                    if (res.Equals(bool.TrueString.ToLower()))
                    {
                        if (allocation.IsNew)
                        {
                            RemoveFromNewAllocationsList(allocation);
                        }
                        else
                        {
                            var list = RecentAllocations;
                            // Dropping the mapping and clearing the flags lets the same recent
                            // item be added again later.
                            _recentAddedGroupIds.Remove(allocation.GroupId);
                            list.Where(r => r.GroupId == allocation.GroupId).FirstOrDefault().IsAdded = false;
                            list.Where(r => r.GroupId == allocation.GroupId).FirstOrDefault().IsChecked = false;
                            RecentAllocations = new ObservableCollection<Allocation>(list);
                        }
                        // After a delete, the pickers are reset and adding is re-enabled.
                        ResetPickers();
                        CanAddAllocation = true;
                    }
                    else
                    {
                        AlertsHelper.ShowToast(ResourceHandler.GetPropertyValue("AllocationNotDeleted"));
                    }
                }
                else
                {
                    // A non-200 status shows the generic error alert instead of the not-deleted
                    // toast.
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                }
            }
            catch (AppNetworkError appNetworkError)
            {
                Logger.ReportException(appNetworkError);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            finally
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
                Logger.TrackEvent("User Accessed Delete Allocation From Time Sheet");
            }
        }

        private void RemoveFromNewAllocationsList(Allocation allocation)
        {
            _newAllocationsHoldingList.Remove(allocation);
            NewAllocations = new ObservableCollection<Allocation>(_newAllocationsHoldingList);
            // HasNewAllocations becomes false once the last session item is removed.
            HasNewAllocations = NewAllocations.Any();
        }

        /// <summary>
        /// Add mode: with a real department and adding enabled, it posts the allocation and leaves
        /// on success; with no department chosen and adding enabled, it just leaves; while
        /// CanAddAllocation is false it does nothing. Edit mode: it checks only the current sheet
        /// for duplicates and then starts one edit.
        /// </summary>
        private void DoneAddingAllocation()
        {
            if (IsAddMode)
            {
                if (CanAddAllocation && SelectedDepartment.Uid > 0)
                {
                    _isDoneClicked = true;
                    AddAllocation();
                }
                else
                {
                    if (CanAddAllocation)
                    {
                        ReturnToPreviousPage();
                    }
                }
            }
            else
            {
                if (CanAddAllocation)
                {
                    ConfirmNewAllocation();
                    // Because the allocation being edited is itself on the sheet, saving with its
                    // unchanged department and labor items matches it, and the toast is shown
                    // instead of editing.
                    if (_isAllocationAlreadyOnTimeSheet)
                    {
                        AlertsHelper.ShowToast(ResourceHandler.GetPropertyValue("AllocationAlreadyOnTimeSheet"));
                    }
                    else
                    {
                        if (_canEditAllocation)
                        {
                            _canEditAllocation = false;
                            EditAllocation();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the Done and edit flags so a reused instance starts clean, then raises the event
        /// the host page listens to.
        /// </summary>
        public void ReturnToPreviousPage()
        {
            _isDoneClicked = false;
            _canEditAllocation = true;
            DoneAddingAllocations?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Switches the page to its no-data state: hides the indicator, hides the pickers through
        /// HasAllocationsData, and shows the departments/labor categories message.
        /// </summary>
        public void HandleError(Exception exc)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator?.HideActivityIndicator();
            });
            HasAllocationsData = false;
            NoRecordsText = ResourceHandler.GetPropertyValue("NoDepartmentsOrLaborCategories");
            RefreshObj.IsNoRecordsTextVisible = true;
            RefreshObj.DataRefresh = false;
        }

        /// <summary>
        /// Collects the picked labor items into jobCategoryItemIds and timeAllocationLaborCategory,
        /// and sets at most one duplicate flag. A match means the same department Uid and the same
        /// labor item ids once sorted. For example, department 5 with picks {b, a} sorts to [a, b]
        /// and matches a sheet allocation in department 5 holding [b, a]. The checks run in this
        /// order: current sheet, then recent window (add mode), then this session's additions (add
        /// mode). The first match returns.
        /// </summary>
        private void ConfirmNewAllocation()
        {
            // Both flags and both lists are reset first, so stale results from a previous check
            // never carry over.
            _isAllocationRecentlyUsed = _isAllocationAlreadyOnTimeSheet = false;
            jobCategoryItemIds = new List<string>();
            timeAllocationLaborCategory = new List<TimeAllocationLaborCategory>();
            List<string> newAllocationLaborIds = new List<string>();
            if (LaborCategoryDetails.Any())
            {
                // Collection runs when any category has a selected item. If nothing is marked
                // selected, no category from any picker is collected and the new allocation
                // compares as having no labor items.
                if (LaborCategoryDetails.Any(d => d.CategoryItems.Where(c => c.IsSelected).Any()))
                {
                    foreach (var category in LaborCategoryDetails)
                    {
                        // The "Select" entry is excluded, so a category left on it adds nothing to
                        // the lists.
                        var laborCategoryItem = category.CategoryItems.Where(x => x.IsSelected && x.LaborCode != "Select").FirstOrDefault();
                        if (laborCategoryItem != null)
                        {
                            if (laborCategoryItem.IsSelected)
                            {
                                var tmpTimeAlloc = new TimeAllocationLaborCategory();
                                tmpTimeAlloc.LaborCategoryId = laborCategoryItem.LaborCategoryId;
                                tmpTimeAlloc.LaborCategoryItemId = laborCategoryItem.LaborCategoryItemId;
                                timeAllocationLaborCategory.Add(tmpTimeAlloc);
                                jobCategoryItemIds.Add(laborCategoryItem.LaborCategoryItemId);
                            }
                        }
                    }
                }
                // Ids are sorted so the order in which categories were picked does not affect the
                // comparison.
                newAllocationLaborIds = timeAllocationLaborCategory.OrderBy(x => x.LaborCategoryItemId).Select(x => x.LaborCategoryItemId).ToList();
            }

            //check if allocation is currently on time sheet (chips list item)
            if (timeSheetCurrentAllocations.AllocationDetails.Any())
            {
                foreach (var currentAllocationOnSheet in timeSheetCurrentAllocations.AllocationDetails)
                {
                    // Only allocations in the selected department are compared, so the same labor
                    // items in another department are not a duplicate.
                    if (currentAllocationOnSheet.DepartmentUid.Equals(SelectedDepartment.Uid))
                    {
                        List<string> laborAllocationIds = new List<string>();
                        laborAllocationIds = currentAllocationOnSheet.TimeAllocationLaborCategory.OrderBy(x => x.LaborCategoryItemId).Select(x => x.LaborCategoryItemId).ToList();
                        if (laborAllocationIds.SequenceEqual(newAllocationLaborIds))
                        {
                            if (laborAllocationIds.Count().Equals(newAllocationLaborIds.Count()))
                            {
                                _isAllocationAlreadyOnTimeSheet = true;
                                return;
                            }
                        }
                    }
                }
            }

            //check if recently used allocation is being created (chips list item)
            if (IsAddMode)
            {
                // The recent response may be missing, because edit mode never loads it and the
                // load may have failed, hence the null checks.
                if (timeSheetPastAllocations?.AllocationDetails != null && timeSheetPastAllocations.AllocationDetails.Any())
                {
                    foreach (var recentAllocation in timeSheetPastAllocations.AllocationDetails)
                    {
                        if (recentAllocation.DepartmentUid.Equals(SelectedDepartment.Uid))
                        {
                            List<string> laborRecentPastIds = new List<string>();
                            laborRecentPastIds = recentAllocation.TimeAllocationLaborCategory.OrderBy(x => x.LaborCategoryItemId).Select(x => x.LaborCategoryItemId).ToList();
                            if (laborRecentPastIds.SequenceEqual(newAllocationLaborIds))
                            {
                                if (laborRecentPastIds.Count().Equals(newAllocationLaborIds.Count()))
                                {
                                    _isAllocationRecentlyUsed = true;
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            //check if allocation is currently on time sheet (allocation holding list item)
            if (IsAddMode)
            {
                // Session additions are compared through the raw LaborCategoryIds saved by
                // AddToNewAllocationsList, sorted the same way as the picks.
                if (_newAllocationsHoldingList.Any())
                {
                    foreach (var currentAllocationOnSheet in _newAllocationsHoldingList)
                    {
                        if (currentAllocationOnSheet.DepartmentUid.Equals(SelectedDepartment.Uid))
                        {
                            List<string> laborAllocationIds = new List<string>();
                            laborAllocationIds = currentAllocationOnSheet.LaborCategoryIds.OrderBy(q => q).ToList();
                            if (laborAllocationIds.SequenceEqual(newAllocationLaborIds))
                            {
                                if (laborAllocationIds.Count().Equals(newAllocationLaborIds.Count()))
                                {
                                    _isAllocationAlreadyOnTimeSheet = true;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
