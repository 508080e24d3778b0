/*
 * View model for a missed-punch form. It holds the chosen day, time, note, activity, department
 * and labor codes, and turns them into a Punch on submit. The constructor reads the access
 * permissions. Without detailed-punch access it marks the details as present and loads nothing.
 * With that access it requests labor categories and departments for the selected employee, and the
 * results come back through Initialize. Initialize builds the department list, with a
 * home-department entry at index 0, and adds a "Select" placeholder to each category's codes.
 * SubmitCommand checks the session and the required fields and blocks if a category has no code,
 * then calls PerformPunch, which uses BuildPunch.
 */
using BrideLor.Helpers;

using BrideLor.Interfaces;

using BrideLor.Models;
using BrideLor.Models.Time;
using BrideLor.Services;
using BrideLor.Services.Factory;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
namespace BrideLor.ViewModels.Time
{
	/// <summary>
	/// Implements IObservableDataHandler so that the observer subscribed in LoadData can hand back
	/// loaded data through Initialize and errors through HandleError(Exception).
	/// </summary>
	public class MissedPunchViewModel : PunchViewModelBase, IObservableDataHandler<LaborCategoriesAndDepartments>
	{
		/// <summary>
		/// Activity sent for non-detailed punches, and sent in place of "Transfer" when a transfer
		/// is chosen; Reset also restores the activity to this value.
		/// </summary>
		public const string Work = "Work";
		/// <summary>
		/// Description of the placeholder department inserted at index 0; selecting index 0 makes
		/// BuildPunch send no DepartmentId.
		/// </summary>
		public const string Employee_Home_Department = "(Your Home Dept.)";
        /// <summary>
        /// Set to true every time LaborCategoryDetails is assigned, including null or empty
        /// collections; nothing in this class sets it back to false.
        /// </summary>
        public bool IsLaborCategoryDetailsLoaded
        {
            get;set;
        }
        public bool IsDepartmentsLoaded
        {
            get;set;
        }
        private string _selectedDay;
        private string _selectedTime;
        private Color _selectedDayTextColor;
        private Color _selectedTimeTextColor;
        private AuthorizedAccess _access;
        private string _note = string.Empty;
        private string _selectedActivityType = string.Empty;
        private ObservableCollection<LaborCategoryItemsForEmployee> _laborCategoryDetails;
        private ObservableCollection<DepartmentModel> _departments;
        private int _selectedDepartmentIndex = 0;
        private DepartmentModel _selectedDepartment;
        public string SelectedDay
        {
            get => _selectedDay;
            set
            {
                _selectedDay = value;
                OnPropertyChanged(nameof(SelectedDay));
            }
        }
        public string SelectedTime
        {
            get => _selectedTime;
            set
            {
                _selectedTime = value;
                OnPropertyChanged(nameof(SelectedTime));
            }
        }
        public Color SelectedDayTextColor
        {
            get => _selectedDayTextColor;
            set
            {
                _selectedDayTextColor = value;
                OnPropertyChanged(nameof(SelectedDayTextColor));
            }
        }
        public Color SelectedTimeTextColor
        {
            get => _selectedTimeTextColor;
            set
            {
                _selectedTimeTextColor = value;
                OnPropertyChanged(nameof(SelectedTimeTextColor));
            }
        }
        public string Note
		{
			get => _note;
			set
            {
                _note = value;
                OnPropertyChanged(nameof(Note));
            }
		}
        /// <summary>
        /// Assigning this flags the departments as loaded and raises DepartmentsLoaded after the
        /// property-change notice, so listeners already see the new collection.
        /// </summary>
        public ObservableCollection<DepartmentModel> Departments
        {
            get => _departments;
            set
            {
                _departments = value;
                IsDepartmentsLoaded = true;
                OnPropertyChanged(nameof(Departments));
                DepartmentsLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        public int SelectedDepartmentIndex
        {
            get => _selectedDepartmentIndex;
            set
            {
                _selectedDepartmentIndex = value;
                OnPropertyChanged(nameof(SelectedDepartmentIndex));
            }
        }

        /// <summary>
        /// The setter marks the department with the same Code as selected. It only sets the flag
        /// and does not clear it on the previous selection.
        /// </summary>
        public DepartmentModel SelectedDepartment
        {
            get => _selectedDepartment;
            set
            {
                _selectedDepartment = value;
                if (Departments != null && _selectedDepartment != null)
                {
                    Departments.Where(e => e.Code == _selectedDepartment.Code).FirstOrDefault().IsSelected = true;
                }
                OnPropertyChanged(nameof(SelectedDepartment));
            }
        }
        public ObservableCollection<LaborCategoryItemsForEmployee> LaborCategoryDetails
        {
            get => _laborCategoryDetails;
            set
            {
                _laborCategoryDetails = value;
                IsLaborCategoryDetailsLoaded = true;
                OnPropertyChanged(nameof(LaborCategoryDetails));
                LaborCategoryDetailsLoaded?.Invoke(this, EventArgs.Empty);
            }
        }
        private bool _isDetailedPunch;
        public bool IsDetailedPunch
        {
            get => _isDetailedPunch;
            set
            {
                _isDetailedPunch = value;
                OnPropertyChanged(nameof(IsDetailedPunch));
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
        public string SelectedActivityType
		{
			get => _selectedActivityType;
			set
            {
                _selectedActivityType = value;
               OnPropertyChanged(nameof(SelectedActivityType));
            }
		}

        /// <summary>
        /// Keyed by category and holding the chosen item per category. It stays null when detailed
        /// punches are not allowed, until Reset creates an empty one. InitializeLaborCategories
        /// adds only the categories whose default item was found.
        /// </summary>
        public Dictionary<LaborCategoryItemsForEmployee, CategoryItem> LaborCodeSelections { get; private set; }
        public event EventHandler LaborCategoryDetailsLoaded;
        public event EventHandler DepartmentsLoaded;
        public event EventHandler PunchSubmitted;

        private bool _hasDepartmentsLaborCategoryDetails;

        /// <summary>
        /// False while loading and after errors. True when detailed punches are off, or once
        /// Initialize has processed a non-null result.
        /// </summary>
        public bool HasDepartmentsLaborCategoryDetails
        {
            get => _hasDepartmentsLaborCategoryDetails;
            set
            {
                _hasDepartmentsLaborCategoryDetails = value;
                OnPropertyChanged(nameof(HasDepartmentsLaborCategoryDetails));
            }
        }

        DateTime _selectedDate;


        public ICommand SubmitCommand { get; private set; }
        public ICommand RetryCommand { get; private set; }

        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                _selectedDate = value;
                OnPropertyChanged(nameof(SelectedDate));
            }
        }

        private RefreshObject _refreshObj;

        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            private set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }

        /// <summary>
        /// Culture from the app language, used by BuildPunch to parse SelectedDay and SelectedTime;
        /// the strings must have been produced in this same culture or parsing fails.
        /// </summary>
        private readonly CultureInfo _langCulture;

        public const string Punch_Source = "MissedPunch";

        /// <summary>
        /// SelectedDay is formatted from reportedDate, and SelectedTime starts as the
        /// "lblSelectATime" text, which SubmitCommand treats as "no time chosen".
        /// </summary>
        public MissedPunchViewModel(ITimePunchService punchService, IToast toastInterface,IAlertAdapter alert, DateTime reportedDate)
            : base(punchService, toastInterface, alert)
        {
            SelectedDate = reportedDate;
            RefreshObj = new RefreshObject();
            _langCulture = new CultureInfo(BrideLorMainApp.Language);
            SelectedDay = DateTimeHelper.Get_DateStringInCurrentCulture(SelectedDate);
            SelectedTime = ResourceHandler.GetControlValue("lblSelectATime");
            SelectedDayTextColor = SelectedTimeTextColor = AppConstants.ColorGray2;
            SelectedTimeTextColor = SelectedTimeTextColor = AppConstants.ColorGray5;
            // Runs only with a valid session. Day and note must be non-empty, and the time must be
            // non-empty and not the placeholder text; otherwise a missing-values alert is shown.
            SubmitCommand = new Command(async () =>
            {
                if (!Util.Instance.HasValidSession(false))
                {
                    return;
                }

                if (SelectedDay != string.Empty &&
                    SelectedTime != string.Empty && !SelectedTime.Equals(ResourceHandler.GetControlValue("lblSelectATime")) &&
                    Note != string.Empty)
                {
                    // ShouldSelectLaborCodes shows its own alert, so returning here leaves the
                    // user on the form without a second message.
                    if (_access.HasESSDetailPunch && ShouldSelectLaborCodes())
                    {
                        return;
                    }
                    // PunchSubmitted is raised only when PerformPunch returns a punch; a null
                    // result raises nothing.
                    var punch = await PerformPunch(true);
                    if (punch != null)
                    {
                        PunchSubmitted?.Invoke(this, EventArgs.Empty);
                    }
                }
                else
                {
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgMissedPunchMissingValues", "AlertOk");
                }
            });
            RetryCommand = new Command(LoadData);
            // Permissions are read after the commands are built; the submit lambda reads _access
            // only when it runs. The early return leaves IsDetailedPunch false and
            // LaborCodeSelections null, and no request is made.
            _access = Util.Instance.AccessPermissions;
            if (!_access.HasESSDetailPunch)
            {
                HasDepartmentsLaborCategoryDetails = true;
                return;
            }
            IsDetailedPunch = true;
            LaborCodeSelections = new Dictionary<LaborCategoryItemsForEmployee, CategoryItem>();
            LoadData();
        }
        /// <summary>
        /// Clears the ready flag and shows the no-records text before subscribing. Only exceptions
        /// thrown synchronously by the call are caught here. A network error hides the indicator
        /// and alerts but does not turn on DataRefresh; other errors go through HandleError, which
        /// does.
        /// </summary>
        private void LoadData()
        {

            HasDepartmentsLaborCategoryDetails = false;
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            try
            {
                var punchService = ServiceFactory.CreateTimePunchService();
                // EmployeeUid.Value throws when the employee is missing; the general catch below
                // then routes it to HandleError.
                var employeeUid = Util.Instance.SelectedClient.EmployeeUid.Value;
                punchService.GetLaborCategoriesAndDeptsForEmployee(Util.Instance.SelectedClient.ClientId, employeeUid, true)
                        .Subscribe(new LaborCategoriesDetailsLoader(this));
            }
            catch (AppNetworkError ane)
            {
                Logger.ReportException(ane);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                HandleError();
            }
        }

        /// <summary>
        /// Posted to the main thread because it assigns bound collections. The placeholder is
        /// inserted into the caller's list, and a null list becomes a list holding only the
        /// placeholder. For example, two departments from the server give three entries, with the
        /// placeholder selected at index 0.
        /// </summary>
        private void InitializeDepartments(List<DepartmentModel> data)
        {
            Device.BeginInvokeOnMainThread(() => {
                var dept = new DepartmentModel
                {
                    Uid = 0,
                    Description = Employee_Home_Department
                };
                if (data is null)
                {
                    data = new List<DepartmentModel>();
                }
                data.Insert(0, dept);
                Departments = new ObservableCollection<DepartmentModel>(data);
                SelectedDepartmentIndex = 0;
                // SelectedDepartment is set after the index so its setter finds Departments
                // already assigned and can flag the entry.
                SelectedDepartment = Departments?[SelectedDepartmentIndex];
            });
        }

        /// <summary>
        /// Each category gets a "Select" placeholder item at position 0. A category whose
        /// DefaultLaborCategoryItemId matches an item gets that item selected and recorded in
        /// LaborCodeSelections. Any other category points SelectedCategory at the placeholder and
        /// is not recorded. For example, category A with a matching default and category B without
        /// one leave only A in LaborCodeSelections, so submitting alerts about B.
        /// </summary>
        private void InitializeLaborCategories(List<LaborCategoryItemsForEmployee> data)
        {
            Device.BeginInvokeOnMainThread(() => {
                try
                {
                    if (data != null && data.Count() > 0)
                    {
                        data.ToList().ForEach(e => {
                            var categories = e.CategoryItems;
                            categories.Insert(0, new CategoryItem
                            {
                                LaborCategoryId = e.Category.Id,
                                LaborCategoryItemId = new Guid().ToString(),
                                LaborCode = "Select",
                                LaborCodeName = "Select One",
                                IsSelected = false
                            });
                        });

                        foreach (var item in data)
                        {
                            if (!string.IsNullOrWhiteSpace(item.DefaultLaborCategoryItemId))
                            {
                                var defaultSelection = item.CategoryItems.Where(c => c.LaborCategoryItemId == item.DefaultLaborCategoryItemId).FirstOrDefault();
                                if (defaultSelection != null)
                                {
                                    defaultSelection.IsSelected = true;
                                    // Dictionary.Add throws if this category object is already a
                                    // key; the catch below reports that and clears the details.
                                    LaborCodeSelections.Add(item, defaultSelection);
                                    item.SelectedCategory = defaultSelection;
                                }
                                else
                                {
                                    var selectedCode = item.CategoryItems.Where(c => c.LaborCode == "Select").FirstOrDefault();
                                    item.SelectedCategory = selectedCode;
                                }
                            }
                            else
                            {
                                var selectedCode = item.CategoryItems.Where(c => c.LaborCode == "Select").FirstOrDefault();
                                item.SelectedCategory = selectedCode;
                            }
                        }
                        LaborCategoryDetails = new ObservableCollection<LaborCategoryItemsForEmployee>(data);
                        HasLaborCategoryDetails = true;
                    }
                    else
                    {
                        // An empty or null result still assigns an empty collection, which raises
                        // LaborCategoryDetailsLoaded, but HasLaborCategoryDetails stays false.
                        LaborCategoryDetails = new ObservableCollection<LaborCategoryItemsForEmployee>();
                        HasLaborCategoryDetails = false;
                    }
                }
                catch (Exception e)
                {
                    Logger.ReportException(e);
                    HandleError();
                    LaborCategoryDetails = null;
                    HasLaborCategoryDetails = false;
                }
            });
        }

        /// <summary>
        /// Entry point for loaded data. A null result sets IsNoDataFound and leaves
        /// HasDepartmentsLaborCategoryDetails false. Otherwise the departments are copied into new
        /// DepartmentModel objects, and the departments and categories are set up by two methods
        /// that each post their own main-thread work.
        /// </summary>
        public void Initialize(LaborCategoriesAndDepartments data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {

                _activityIndicator.HideActivityIndicator();
                try
                {
                    if (data == null)
                    {
                        RefreshObj.IsNoDataFound = true;
                        return;
                    }
                    var tempDepts = data.Departments;
                    List<DepartmentModel> departments = tempDepts?.Select(d => new DepartmentModel
                    {
                        Uid = d.Uid,
                        Code = $"{d.Code}",
                        ClientId = d.ClientId,
                        Description = d.Description
                    }).ToList();
                    InitializeDepartments(departments);
                    InitializeLaborCategories(data.LaborCategories);
                    RefreshObj.IsNoRecordsTextVisible = false;
                    HasDepartmentsLaborCategoryDetails = true;
                }

                catch (Exception e)
                {
                    Logger.ReportException(e);
                    HandleError();
                    LaborCategoryDetails = null;
                    HasLaborCategoryDetails = false;
                }
            });
        }

        /// <summary>
        /// Interface entry for observer errors; the exception itself is not used beyond routing to
        /// the shared error handling.
        /// </summary>
        public void HandleError(Exception exc)
        {
            HandleError();
        }

        /// <summary>
        /// Throws when there is no employee. The day is parsed with Convert.ToDateTime and the time
        /// with the exact 12-hour pattern "hh:mm tt", both in the app culture. For example, "03:15
        /// PM" gives 15:15, which is added to the parsed day at midnight. The combined value is
        /// then written as an en-US string whatever the app language.
        /// </summary>
        protected override Punch BuildPunch()
        {
            DateTime punchSourceDate;
            long? punchSourceEmployeeuId = Util.Instance.SelectedClient.EmployeeUid;

            if (!punchSourceEmployeeuId.HasValue) throw new Exception("An employee is required.");

            var date = Convert.ToDateTime(_selectedDay, _langCulture);
            var time = DateTime.ParseExact(_selectedTime, "hh:mm tt", _langCulture).TimeOfDay;
            punchSourceDate = date.Add(time);
            if (_access.HasESSDetailPunch)
            {
                var laborAssociations = BuildLaborAssociations();
                var punch = new Punch
                {
                    EmployeeId = Util.Instance.SelectedClient.EmployeeUid.Value,
                    ClientId = Util.Instance.SelectedClient.ClientId,
                    ActualDateTime = Helpers.DateTimeHelper.GetCurrentDateTime(),
                    DateTime = punchSourceDate.ToString(new CultureInfo("en-US")),
                    Note = Note,
                    Source = Punch_Source,
                    Activity = SelectedActivityType == "Transfer" ? Work : SelectedActivityType,
                    Status = "Auto",
                    IsTransfer = SelectedActivityType == "Transfer",
                    DepartmentId = SelectedDepartmentIndex == 0 ? (long?)null : SelectedDepartment.Uid,
                    LaborAssociations = laborAssociations
                };
                return punch;
            }
            else
            {
                var punch = new Punch
                {
                    EmployeeId = Util.Instance.SelectedClient.EmployeeUid.Value,
                    ClientId = Util.Instance.SelectedClient.ClientId,
                    ActualDateTime = Helpers.DateTimeHelper.GetCurrentDateTime(),
                    DateTime = punchSourceDate.ToString(new CultureInfo("en-US")),
                    Note = Note,
                    Source = Punch_Source,
                    Activity = Work,
                    Status = "Auto",
                    IsTransfer = false
                   
                };
                return punch;
            }
        }

        /// <summary>
        /// Returns true (after alerting) when any loaded category has no entry in
        /// LaborCodeSelections. It returns false when there are no categories or when the
        /// selections dictionary is null or empty, so a form with no recorded codes at all is not
        /// blocked.
        /// </summary>
        private bool ShouldSelectLaborCodes()
        {
            if (_laborCategoryDetails == null || _laborCategoryDetails.Count == 0
                || LaborCodeSelections == null || LaborCodeSelections.Count == 0)
            {
                return false;
            }

            foreach (var lc in _laborCategoryDetails)
            {
                // The lookup uses the category object as the key; the bool result is not used,
                // only whether a selection came back.
                var lcItem = LaborCodeSelections.TryGetValue(lc, out CategoryItem selection);
                if (selection == null)
                {
                    var title = ResourceHandler.GetPropertyValue("Error");
                    var message = ResourceHandler.GetPropertyValue("NoLaborCodeForLaborCategory") + ": " + lc.Category.Name;
                    AlertsHelper.DisplayAlert(title, message, ResourceHandler.GetPropertyValue("AlertOk"));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds one association per recorded selection with both ids as strings. It returns null
        /// rather than an empty array when nothing is recorded.
        /// </summary>
        private LaborAssociation[] BuildLaborAssociations()
        {
            var associations = new List<LaborAssociation>();
            foreach (var kvp in LaborCodeSelections)
            {
                var categoryItem = kvp.Value;
                associations.Add(new LaborAssociation
                {
                    LaborCategoryId = categoryItem.LaborCategoryId.ToString(),
                    LaborCategoryItemId = categoryItem.LaborCategoryItemId.ToString(),
                });
            }
            if (associations.Count == 0) return null;
            return associations.ToArray();
        }

        /// <summary>
        /// Sets the flags that switch the view to its retry state. The indicator is hidden on the
        /// main thread, while the flags are set on the calling thread.
        /// </summary>
        private void HandleError()
        {

            HasDepartmentsLaborCategoryDetails = false;
            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator?.HideActivityIndicator();
            });
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }
        /// <summary>
        /// Restores activity, department index, note text and an empty selection map.
        /// SelectedDepartment, the categories' SelectedCategory and SelectedDay/SelectedTime are
        /// left as they were.
        /// </summary>
        public void Reset()
        {
            SelectedActivityType = Work;
            SelectedDepartmentIndex = 0;
            Note = ResourceHandler.GetControlValue("lblMissedPunchNotePlaceholder");
            LaborCodeSelections = new Dictionary<LaborCategoryItemsForEmployee, CategoryItem>();
        }
    }
}
