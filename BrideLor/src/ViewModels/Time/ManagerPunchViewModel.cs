/*
 * Backs a manager screen that adds, edits or deletes one punch or one hours entry for an employee.
 * The constructor seeds display state from the passed PunchOrHoursInfo and calls LoadData.
 * LoadData subscribes two nested observer adapters to the time-card and time-punch services. Their
 * callbacks move to the main thread, fill EarningCodes, Departments and LaborCategoryDetails, and
 * preselect entries, recording labor choices in LaborCodeSelections. The submit and delete
 * commands guard on session and tap lock, then check inputs and build a payload from that shared
 * state before calling the service. On success they set Util refresh flags, raise PunchSubmitted
 * and send a MessagingCenter notice.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Models.Time;
using BrideLor.Services;
using BrideLor.Services.Factory;
using Xamarin.Forms;

namespace BrideLor.ViewModels.Time
{
    /// <summary>
    /// Implements the data-handler interface twice so each nested loader can pass its service
    /// result back through Initialize or HandleError. ITapLock supplies AcquireTapLock, which the
    /// submit and delete paths call before doing any work.
    /// </summary>
    public class ManagerPunchViewModel : ViewModelBase, IObservableDataHandler<List<ClientEarningCode>>, IObservableDataHandler<LaborCategoriesAndDepartments>, ITapLock
    {
        #region Instance Variables

        /// <summary>
        /// Each event is raised from the setter of its collection, after the matching Is...Loaded
        /// flag is set and PropertyChanged is sent. A view can therefore react to whichever
        /// collection arrives first, since the two service calls complete in no fixed order.
        /// </summary>
        public event EventHandler LaborCategoryDetailsLoaded;
        public event EventHandler DepartmentsLoaded;
        public event EventHandler EarningCodesLoaded;

        /// <summary>
        /// Raised only after the service reports a success status for an add, edit or delete.
        /// Failures show an alert instead.
        /// </summary>
        public event EventHandler PunchSubmitted;
        /// <summary>
        /// These are assignable handler properties, not events. The lookup commands invoke whatever
        /// single handler the view has stored here, and do nothing if none is set.
        /// </summary>
        public EventHandler DepartmentLookup { get; set; }
        public EventHandler EarningCodeLookup { get; set; }

        /// <summary>
        /// These flags turn true in the collection setters and nothing in this class sets them back
        /// to false. Lets a subscriber that attached late find out that the data has already
        /// arrived.
        /// </summary>
        public bool IsLaborCategoryDetailsLoaded { get; set; }

        public bool IsDepartmentsLoaded { get; set; }

        public bool IsEarningCodesLoaded { get; set; }

        private const int MaxNoteLength = 300;

        /// <summary>
        /// Holds the entry being created or edited. Edit and delete do not build new objects; they
        /// mutate its PunchPair or SelectedHour in place and send that same instance to the
        /// service.
        /// </summary>
        private PunchOrHoursInfo _punchOrHoursInfo;
        /// <summary>
        /// _selectedDay and _selectedTime hold display text, not dates. While nothing is chosen
        /// they hold the localized "lblSelectADay" and "lblSelectATime" placeholders.
        /// GetPunchDateTime parses them with _culture.
        /// </summary>
        private string _selectedDay;
        private string _selectedPunchOption;
        private string _selectedTime;
        private string _hoursEntered;
        private string _note;

        private Color _selectedPunchOptionTextColor;
        private Color _selectedDayTextColor;
        private Color _selectedTimeTextColor;

        private bool _isPunch;
        private bool _isEdit;

        private ObservableCollection<LaborCategoryItemsForEmployee> _laborCategoryDetails;
        private ObservableCollection<DepartmentModel> _departments;
        private ObservableCollection<ClientEarningCode> _earningCodes;

        private int _selectedDepartmentIndex;
        private DepartmentModel _selectedDepartment;
        private int _selectedEarningCodeIndex;
        private ClientEarningCode _selectedEarningCode;

        private bool _isDetailedPunch;
        private bool _hasLaborCategoryDetails;
        private bool _hasDepartmentsLaborCategoryDetails;

        private string _selectedActivityType;

        private readonly IActivityIndicator _activityIndicator;
        private RefreshObject _refreshObj;

        /// <summary>
        /// Culture used for every parse of the day and time strings. It comes from the app language
        /// rather than CultureInfo.CurrentCulture, so both strings must be readable in that
        /// culture.
        /// </summary>
        private readonly CultureInfo _culture = new CultureInfo(BrideLorMainApp.Language);

        #endregion

        #region Properties
        /// <summary>
        /// Computed on every read from IsEdit and IsPunch, and no PropertyChanged is raised for it
        /// by name. A new entry always gets "lblAddPunchHours" whatever the mode; only edits
        /// distinguish punch from hours.
        /// </summary>
        public string PageTitle
        {
            get
            {
                string title = "lblAddPunchHours";
                if (IsEdit)
                {
                    title = IsPunch ? "lblEditPunch" : "lblEditHours";
                }

                return ResourceHandler.GetPropertyValue(title);
            }
        }

        public PunchOrHoursInfo PunchOrHoursInfo
        {
            get => _punchOrHoursInfo;
            set
            {
                _punchOrHoursInfo = value;

                OnPropertyChanged(nameof(PunchOrHoursInfo));
            }
            
        }

        public bool IsPunch
        {
            get => _isPunch;
            set
            {
                _isPunch = value;
                OnPropertyChanged(nameof(IsPunch));
            }
        }

        public bool IsEdit
        {
            get => _isEdit;
            set
            {
                _isEdit = value;
                OnPropertyChanged(nameof(IsEdit));
            }
        }

        public string SelectedPunchOption
        {
            get => _selectedPunchOption;
            set
            {
                _selectedPunchOption = value;
                OnPropertyChanged(nameof(SelectedPunchOption));
            }
        }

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

        public Color SelectedPunchOptionTextColor
        {
            get => _selectedPunchOptionTextColor;
            set
            {
                _selectedPunchOptionTextColor = value;
                OnPropertyChanged(nameof(SelectedPunchOptionTextColor));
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
            get =>
                _note;
            set
            {
                _note = value;
                OnPropertyChanged(nameof(Note));
            }
        }

        public string HoursEntered
        {
            get => _hoursEntered;
            set
            {
                _hoursEntered = value;
                OnPropertyChanged(nameof(HoursEntered));
            }
        }

        /// <summary>
        /// Assigning marks the departments as loaded and raises DepartmentsLoaded even when the
        /// collection is empty.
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

        public ObservableCollection<ClientEarningCode> EarningCodes
        {
            get => _earningCodes;
            set
            {
                _earningCodes = value;
                IsEarningCodesLoaded = true;
                OnPropertyChanged(nameof(EarningCodes));
                EarningCodesLoaded?.Invoke(this, EventArgs.Empty);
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
        /// Besides storing the value, flags the first department in Departments with the same Code
        /// as IsSelected. Previously flagged departments are not cleared here.
        /// </summary>
        public DepartmentModel SelectedDepartment
        {
            get => _selectedDepartment;
            set
            {
                _selectedDepartment = value;

                if (Departments != null && _selectedDepartment != null)
                    Departments.FirstOrDefault(e => e.Code == _selectedDepartment.Code).IsSelected = true;

                OnPropertyChanged(nameof(SelectedDepartment));
            }
        }

        public int SelectedEarningCodeIndex
        {
            get => _selectedEarningCodeIndex;
            set
            {
                _selectedEarningCodeIndex = value;
                OnPropertyChanged(nameof(SelectedEarningCodeIndex));
            }
        }

        /// <summary>
        /// The value must come from EarningCodes: First throws InvalidOperationException when no
        /// item has the same ClientEarningCodeUid. A null value skips the lookup.
        /// </summary>
        public ClientEarningCode SelectedEarningCode
        {
            get => _selectedEarningCode;
            set
            {
                _selectedEarningCode = value;
                if (EarningCodes != null && _selectedEarningCode != null)
                    EarningCodes.First(e => e.ClientEarningCodeUid == _selectedEarningCode.ClientEarningCodeUid).IsSelected = true;

                OnPropertyChanged(nameof(SelectedEarningCode));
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

        /// <summary>
        /// Maps each labor category to its chosen item. SelectLaborCategoryItem fills it with
        /// preselections, ShouldSelectLaborCodes checks it for completeness, and the
        /// Build...Associations methods turn its values into payload entries. Keys are the category
        /// objects that end up in LaborCategoryDetails.
        /// </summary>
        public Dictionary<LaborCategoryItemsForEmployee, CategoryItem> LaborCodeSelections { get; private set; }

        public bool IsDetailedPunch
        {
            get => _isDetailedPunch;
            set
            {
                _isDetailedPunch = value;
                OnPropertyChanged(nameof(IsDetailedPunch));
            }
        }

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
        /// False while loading and after a load error. Set to true only once a labor-category and
        /// department result has been processed without throwing.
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
        #endregion

        #region Commands

        public ICommand SubmitCommand { get; private set; }

        public ICommand DeleteCommand { get; private set; }

        public ICommand SelectActivityCommand { get; private set; }

        /// <summary>
        /// Expression-bodied, so a new Command instance is created on each read of the property.
        /// </summary>
        public ICommand DepartmentLookupCommand =>
        new Command(() => DepartmentLookup?.Invoke(this, EventArgs.Empty));

        public ICommand EarningCodeLookupCommand =>
        new Command(() => EarningCodeLookup?.Invoke(this, EventArgs.Empty));

        /// <summary>
        /// State that AcquireTapLock works on. Submit, SubmitUpdate and Delete return at once when
        /// the lock cannot be taken, which blocks a second tap from sending a duplicate request.
        /// </summary>
        public TapLockVars TapLockVars { get; set; }
        public ICommand RetryCommand { get; private set; }

        #endregion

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
        /// Built from the info object on each read, with one space between the names.
        /// </summary>
        public string EmployeeName => _punchOrHoursInfo.FirstName + " " + _punchOrHoursInfo.LastName;

        #region Constructor

        /// <summary>
        /// The order of steps matters here. Mode flags and defaults are set first, edit values then
        /// override them, and commands and LaborCodeSelections are created before LoadData starts
        /// the service calls whose callbacks depend on them.
        /// </summary>
        public ManagerPunchViewModel(PunchOrHoursInfo punchOrHoursInfo)
        {
            _punchOrHoursInfo = punchOrHoursInfo;
            RefreshObj = new RefreshObject();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            // Assigned to the field directly, so no change notification is raised. The text is
            // formatted by DateTimeHelper but later parsed with _culture, so the two must agree.
            _selectedDay = DateTimeHelper.Get_DateStringInCurrentCulture(_punchOrHoursInfo.WorkDate);

            IsEdit = _punchOrHoursInfo.IsEdit;

            SelectedPunchOption = _punchOrHoursInfo.SelectedOption;
            // Punch mode is found by comparing the option to the localized "lblPunch" text. Any
            // other option is treated as hours.
            IsPunch = _punchOrHoursInfo.SelectedOption == ResourceHandler.GetPropertyValue("lblPunch");

            // Chained assignment gives day and time the same gray. SelectedPunchOptionTextColor is
            // not set here.
            SelectedDayTextColor = SelectedTimeTextColor = AppConstants.ColorGray4;

            // "Work" is the default activity; GetPunchActivity maps this string to the enum.
            SelectedActivityType = "Work";
            // This placeholder text is what Submit and SubmitUpdate compare against to tell that
            // no time has been picked.
            SelectedTime = ResourceHandler.GetControlValue("lblSelectATime");

            if (IsEdit)
            {
                if (IsPunch)
                {
                    // Chooses the format from the current culture: with no PM designator the time
                    // is 24-hour, so 14:05 becomes "14:05". Otherwise it is 12-hour, so 14:05
                    // becomes "2:05 PM".
                    SelectedTime = _punchOrHoursInfo.OriginalDateTime.ToString(
                        string.IsNullOrEmpty(CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator) ? "H:mm" : "h:mm tt");
                    Note = _punchOrHoursInfo.IsInPunch
                        ? _punchOrHoursInfo.PunchPair.InPunchNote
                        : _punchOrHoursInfo.PunchPair.OutPunchNote;

                    // Reads whichever side of the pair is being edited. A missing activity id
                    // falls back to 1, and the cast below turns the id into the PunchActivity
                    // member name so it can be compared as a string later.
                    byte actvityTypeId = _punchOrHoursInfo.IsInPunch
                        ? _punchOrHoursInfo.PunchPair.InPunchActivityTypeId ?? 1
                        : _punchOrHoursInfo.PunchPair.OutPunchActivityTypeId ?? 1;
                    SelectedActivityType = $"{(PunchActivity)actvityTypeId}";
                }
                else
                {
                    // For an hours edit the existing total is shown as text. Submit later parses
                    // HoursEntered back with the invariant culture.
                    HoursEntered = _punchOrHoursInfo.SelectedHour.Total.ToString();
                }
            }

            // Stores the parameter's string form. GetPunchActivity recognizes "Break" and "Meal";
            // any other value counts as Work, and "Transfer" additionally sets the transfer flag
            // when the payload is built.
            SelectActivityCommand = new Command((object param) => { SelectedActivityType = $"{param}"; });

            // One command serves both modes: IsEdit, fixed in the constructor, picks update versus
            // create.
            SubmitCommand = new Command(async () =>
                {
                    if (IsEdit)
                    {
                        await SubmitUpdate();
                    }
                    else
                    {
                        await Submit();
                    }
                });

            DeleteCommand = new Command(async () =>
            {
                await Delete();
            });

            // Reruns both service subscriptions after a load failure has put RefreshObj into its
            // retry state.
            RetryCommand = new Command(LoadData);

            // Created before LoadData so SelectLaborCategoryItem has a dictionary to add to when
            // the labor data callback arrives.
            LaborCodeSelections = new Dictionary<LaborCategoryItemsForEmployee, CategoryItem>();

            LoadData();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts two independent subscriptions and returns without waiting. The results arrive
        /// later through the nested loaders. The catch blocks only see exceptions thrown while the
        /// calls are being set up; failures delivered to the observers go through their OnError
        /// instead.
        /// </summary>
        private void LoadData()
        {
            // Resets the screen to a loading state, so a retry clears any earlier error state
            // first.
            HasDepartmentsLaborCategoryDetails = false;
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;

            try
            {
                ServiceFactory.CreateManageTimeCardService()
                    .GetClientEarningCodes(Util.Instance.SelectedClient.ClientId)
                    .Subscribe(new ClientEarningCodesLoader(this));

                ServiceFactory.CreateTimePunchService()
                    .GetLaborCategoriesAndDeptsForEmployee(Util.Instance.SelectedClient.ClientId,
                    _punchOrHoursInfo.EmployeeUid, false)
                    .Subscribe(new LaborCategoriesDetailsLoader(this));
            }
            catch (AppNetworkError e)
            {
                // A connection failure gets a connection alert, but RefreshObj is not switched
                // into the retry state the way HandleError does for other exceptions.
                Logger.ReportException(e);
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
        /// Creates a new punch or hours entry. The session and tap-lock checks come before the
        /// activity indicator is shown, so an early return leaves no spinner. On success the
        /// indicator is not hidden in this method.
        /// </summary>
        private async Task Submit()
        {
            if (!Util.Instance.HasValidSession(false))
            {
                return;
            }

            if (!this.AcquireTapLock())
            {
                return;
            }

            var manageTimeCardService = ServiceFactory.CreateManageTimeCardService();

            try
            {
                _activityIndicator.ShowActivityIndicator();

                // Punch mode needs a chosen day and time and a complete set of labor codes.
                // ShouldSelectLaborCodes is evaluated last, so its alert appears only when day and
                // time are set. When it returns true, its alert is followed by the missing-values
                // alert in the else branch.
                if (IsPunch)
                {
                    //Mandatory field checks
                    if (SelectedDay != ResourceHandler.GetControlValue("lblSelectADay") &&
                        SelectedTime != ResourceHandler.GetControlValue("lblSelectATime") && !ShouldSelectLaborCodes())
                    {
                        PunchData punchData = BuildPunchPayLoad();

                        var result = await manageTimeCardService.ManagerAddPunch(punchData);
                        if (result.IsSuccessStatusCode)
                        {
                            // The refresh flags are set before PunchSubmitted fires, so any
                            // handler that navigates away already sees them.
                            SetRefreshFlags();
                            PunchSubmitted?.Invoke(this, EventArgs.Empty);
                            MessagingCenter.Send("RefreshDailyDetails", "OnManagerAction", "addPunchSuccess");
                        }
                        else
                        {
                            _activityIndicator.HideActivityIndicator();
                            AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgErrorAddHoursOrPunch",
                                "AlertOk");
                        }
                    }
                    else
                    {
                        _activityIndicator.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgAddPunchMissingValues", "AlertOk");
                    }
                }
                else
                {
                    // Hours mode needs a day, a positive number of hours parsed with the invariant
                    // culture, and at least one earning code. For example "7.5" gives 7.5 and
                    // passes, while "0" fails the check. Text that cannot be parsed throws
                    // FormatException, which the catch below turns into the generic error alert.
                    if (SelectedDay != ResourceHandler.GetControlValue("lblSelectADay") &&
                        !string.IsNullOrEmpty(HoursEntered) &&
                        Convert.ToDecimal(HoursEntered, CultureInfo.InvariantCulture) > 0M && EarningCodes.Any() && !ShouldSelectLaborCodes())
                    {
                        var hourPayLoad = BuildHoursPayLoad();

                        var result = await manageTimeCardService.ManagerAddHours(hourPayLoad);

                        if (result.IsSuccessStatusCode)
                        {
                            SetRefreshFlags();
                            PunchSubmitted?.Invoke(this, EventArgs.Empty);

                            MessagingCenter.Send("RefreshDailyDetails", "OnManagerAction", "addHoursSuccess");
                        }
                        else
                        {
                            _activityIndicator.HideActivityIndicator();
                            AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgErrorAddHoursOrPunch",
                                "AlertOk");
                        }
                    }
                    else
                    {
                        _activityIndicator.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgAddHoursMissingValues", "AlertOk");
                    }
                }
            }
            catch (Exception e)
            {
                _activityIndicator.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgErrorAddHoursOrPunch", "AlertOk");
                Logger.ReportException(e);
            }
        }

        /// <summary>
        /// Builds a new punch from the current selections. "Transfer" sets IsTransfer but still
        /// sends the Work activity id. SelectedDepartment must already be set, because its Uid is
        /// read directly.
        /// </summary>
        private PunchData BuildPunchPayLoad()
        {
            List<LaborAssociation> laborAssociations = BuildLaborAssociations();

            return new PunchData
            {
                PunchDateTime = GetPunchDateTime(),
                IsTransfer = (SelectedActivityType == "Transfer"),
                PunchStatusTypeId = (byte)PunchStatus.New,
                PunchActivityTypeId = (byte)GetPunchActivity(),
                DepartmentUid = SelectedDepartment.Uid,
                EmployeeUid = _punchOrHoursInfo.EmployeeUid,
                ClientId = Util.Instance.SelectedClient.ClientId,
                PunchSourceTypeId = (byte)PunchSource.ManagerTimeCardPage,
                LaborAssociations = laborAssociations
            };
        }

        /// <summary>
        /// Display, start and end all use the same parsed day at midnight; the length of the entry
        /// is carried only by Total. TotalString keeps the text exactly as entered, while Total is
        /// its invariant-culture decimal.
        /// </summary>
        private AddHourPayLoad BuildHoursPayLoad()
        {
            List<LaborHourAssociation> laborHourAssociations = BuildLaborHourAssociations();

            return new AddHourPayLoad
            {
                EarningCodeUid = SelectedEarningCode.ClientEarningCodeUid,
                DepartmentUid = SelectedDepartment.Uid,
                EmployeeUid = _punchOrHoursInfo.EmployeeUid,
                ClientId = Util.Instance.SelectedClient.ClientId,
                DisplayDate = Convert.ToDateTime(_selectedDay, _culture),
                StartDateTime = Convert.ToDateTime(_selectedDay, _culture),
                EndDateTime = Convert.ToDateTime(_selectedDay, _culture),
                CanBeProcessed = true,
                IsEdited = true,
                Total = Convert.ToDecimal(HoursEntered, CultureInfo.InvariantCulture),
                TotalString =HoursEntered,
                LaborHourAssociations = laborHourAssociations
            };
        }

        /// <summary>
        /// Same flow as Submit, but for an existing entry. The day is not checked because it comes
        /// from the entry being edited, and the hours branch does not require EarningCodes to have
        /// items.
        /// </summary>
        private async Task SubmitUpdate()
        {
            if (!Util.Instance.HasValidSession(false))
            {
                return;
            }

            if (!this.AcquireTapLock())
            {
                return;
            }

            var manageTimeCardService = ServiceFactory.CreateManageTimeCardService();

            try
            {
                _activityIndicator.ShowActivityIndicator();

                if (IsPunch)
                {
                    //Mandatory field checks
                    if (SelectedTime != ResourceHandler.GetControlValue("lblSelectATime") && !ShouldSelectLaborCodes())
                    {
                        PunchPair punchPairData = BuildPunchPairPayLoad();

                        var result = await manageTimeCardService.ManagerEditPunch(punchPairData);
                        if (result.IsSuccessStatusCode)
                        {
                            SetRefreshFlags();
                            PunchSubmitted?.Invoke(this, EventArgs.Empty);
                            MessagingCenter.Send("RefreshDailyDetails", "OnManagerAction", "editPunchSuccess");
                        }
                        else
                        {
                            _activityIndicator.HideActivityIndicator();
                            AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgErrorAddHoursOrPunch",
                                "AlertOk");
                        }
                    }
                    else
                    {
                        _activityIndicator.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgAddPunchMissingValues", "AlertOk");
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(HoursEntered) && Convert.ToDecimal(HoursEntered, CultureInfo.InvariantCulture) > 0M && !ShouldSelectLaborCodes())
                    {
                        var hourPayLoad = BuildUpdatedHoursPayLoad();

                        var result = await manageTimeCardService.ManagerEditHours(hourPayLoad);

                        if (result.IsSuccessStatusCode)
                        {
                            SetRefreshFlags();
                            PunchSubmitted?.Invoke(this, EventArgs.Empty);

                            MessagingCenter.Send("RefreshDailyDetails", "OnManagerAction", "editHoursSuccess");
                        }
                        else
                        {
                            _activityIndicator.HideActivityIndicator();
                            AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgErrorAddHoursOrPunch",
                                "AlertOk");
                        }
                    }
                    else
                    {
                        _activityIndicator.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgAddHoursMissingValues", "AlertOk");
                    }
                }
            }
            catch (Exception e)
            {
                _activityIndicator.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgErrorAddHoursOrPunch", "AlertOk");
                Logger.ReportException(e);
            }
        }

        /// <summary>
        /// Edits only the side of the pair that was opened, and sets the other side's status to
        /// default(PunchStatus), the enum's zero value. Both the punch time and the original time
        /// take the newly chosen time. If neither IsInPunch nor IsOutPunch is set, only the labor
        /// associations change.
        /// </summary>
        private PunchPair BuildPunchPairPayLoad()
        {
            _punchOrHoursInfo.PunchPair.LaborPunchAssociation = BuildLaborAssociations();

            if (_punchOrHoursInfo.IsInPunch)
            {
                _punchOrHoursInfo.PunchPair.InStatus = (byte)PunchStatus.Edited;
                _punchOrHoursInfo.PunchPair.OutStatus = (byte)default(PunchStatus);
                _punchOrHoursInfo.PunchPair.InPunchDateTime = GetPunchDateTime();
                _punchOrHoursInfo.PunchPair.InOriginalPunchDateTime = GetPunchDateTime();
                _punchOrHoursInfo.PunchPair.InPunchIsDepartmentTransfer = SelectedActivityType == "Transfer";
                _punchOrHoursInfo.PunchPair.InPunchActivityTypeId = (byte)GetPunchActivity();
                _punchOrHoursInfo.PunchPair.InPunchNote = Note;
                _punchOrHoursInfo.PunchPair.InPunchDepartmentUid = SelectedDepartment.Uid;
                _punchOrHoursInfo.PunchPair.InPunchActivityTypeId = (byte)GetPunchActivity();
            }
            else if (_punchOrHoursInfo.IsOutPunch)
            {
                _punchOrHoursInfo.PunchPair.InStatus = (byte)default(PunchStatus);
                _punchOrHoursInfo.PunchPair.OutStatus = (byte)PunchStatus.Edited;
                _punchOrHoursInfo.PunchPair.OutPunchDateTime = GetPunchDateTime();
                _punchOrHoursInfo.PunchPair.OutOriginalPunchDateTime = GetPunchDateTime();
                _punchOrHoursInfo.PunchPair.OutPunchIsDepartmentTransfer = SelectedActivityType == "Transfer";
                _punchOrHoursInfo.PunchPair.OutPunchActivityTypeId = (byte)GetPunchActivity();
                _punchOrHoursInfo.PunchPair.OutPunchNote = Note;
                _punchOrHoursInfo.PunchPair.OutPunchDepartmentUid = SelectedDepartment.Uid;
                _punchOrHoursInfo.PunchPair.OutPunchActivityTypeId = (byte)GetPunchActivity();
            }

            return _punchOrHoursInfo.PunchPair;
        }

        /// <summary>
        /// Overwrites total, department, earning code and labor associations on the existing hour
        /// object, which is then sent as the edit payload.
        /// </summary>
        private Hour BuildUpdatedHoursPayLoad()
        {
            _punchOrHoursInfo.SelectedHour.LaborHourAssociations = BuildLaborHourAssociations();
            _punchOrHoursInfo.SelectedHour.Total = Convert.ToDecimal(HoursEntered, CultureInfo.InvariantCulture);
            _punchOrHoursInfo.SelectedHour.DepartmentUid = SelectedDepartment.Uid;
            _punchOrHoursInfo.SelectedHour.EarningCodeUid = SelectedEarningCode.ClientEarningCodeUid;

            return _punchOrHoursInfo.SelectedHour;
        }

        /// <summary>
        /// Deletes the entry that was opened. Unlike the submit paths there is no field validation,
        /// because the payload is the stored entry with only its status changed.
        /// </summary>
        private async Task Delete()
        {
            if (!Util.Instance.HasValidSession(false))
            {
                return;
            }

            if (!this.AcquireTapLock())
            {
                return;
            }

            var manageTimeCardService = ServiceFactory.CreateManageTimeCardService();

            try
            {
                _activityIndicator.ShowActivityIndicator();

                if (IsPunch)
                {
                    PunchPair punchPairData = BuildDeletePunchPayLoad();

                    var result = await manageTimeCardService.ManagerDeletePunch(punchPairData);
                    if (result.IsSuccessStatusCode)
                    {
                        SetRefreshFlags();
                        PunchSubmitted?.Invoke(this, EventArgs.Empty);
                        MessagingCenter.Send("RefreshDailyDetails", "OnManagerAction", "deletePunchSuccess");
                    }
                    else
                    {
                        _activityIndicator.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgErrorAddHoursOrPunch", "AlertOk");
                    }
                }
                else
                {
                    var hourPayLoad = BuildDeleteHoursPayLoad();

                    var result = await manageTimeCardService.ManagerDeleteHours(hourPayLoad);

                    if (result.IsSuccessStatusCode)
                    {
                        SetRefreshFlags();
                        PunchSubmitted?.Invoke(this, EventArgs.Empty);

                        MessagingCenter.Send("RefreshDailyDetails", "OnManagerAction", "deleteHoursSuccess");
                    }
                    else
                    {
                        _activityIndicator.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgErrorAddHoursOrPunch", "AlertOk");
                    }
                }
            }
            catch (Exception e)
            {
                _activityIndicator.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgErrorAddHoursOrPunch", "AlertOk");
                Logger.ReportException(e);
            }
        }

        /// <summary>
        /// Marks only the opened side as Deleted and sets the other side's status to the enum's
        /// zero value. Every other field of the pair is left as loaded.
        /// </summary>
        private PunchPair BuildDeletePunchPayLoad()
        {
            if (_punchOrHoursInfo.IsInPunch)
            {
                _punchOrHoursInfo.PunchPair.InStatus = (byte)PunchStatus.Deleted;
                _punchOrHoursInfo.PunchPair.OutStatus = (byte)default(PunchStatus);
            }
            else if (_punchOrHoursInfo.IsOutPunch)
            {
                _punchOrHoursInfo.PunchPair.InStatus = (byte)default(PunchStatus);
                _punchOrHoursInfo.PunchPair.OutStatus = (byte)PunchStatus.Deleted;
            }

            return _punchOrHoursInfo.PunchPair;
        }

        /// <summary>
        /// IsEdited is set together with the Deleted status on the same hour object that came in.
        /// </summary>
        private Hour BuildDeleteHoursPayLoad()
        {
            _punchOrHoursInfo.SelectedHour.IsEdited = true;
            _punchOrHoursInfo.SelectedHour.Status = (byte)PunchStatus.Deleted;

            return _punchOrHoursInfo.SelectedHour;
        }

        /// <summary>
        /// Combines the date part of the day string with the time of day of the time string, both
        /// parsed with _culture. For example, a day parsed to midnight plus a time of "2:30 PM"
        /// gives that day at 14:30. A placeholder string would throw FormatException, which is why
        /// callers check for placeholders first.
        /// </summary>
        private DateTime GetPunchDateTime()
        {
            DateTime selectedDate = Convert.ToDateTime(_selectedDay, _culture).Date;
            TimeSpan selectedTime = Convert.ToDateTime(_selectedTime, _culture).TimeOfDay;

            return selectedDate + selectedTime;
        }

        /// <summary>
        /// Maps the activity string to the enum. "Transfer" and any unknown text become Work; the
        /// transfer itself is signalled by the separate IsTransfer flag.
        /// </summary>
        private PunchActivity GetPunchActivity()
        {
            switch (SelectedActivityType)
            {
                case "Break":
                    return PunchActivity.Break;
                case "Meal":
                    return PunchActivity.Meal;
                case "Work":
                case "Transfer":
                default:
                    return PunchActivity.Work;
            }
        }

        /// <summary>
        /// Returns true, after showing an alert, when a labor category has no chosen item. With no
        /// categories, or with no selections at all, it returns false and lets submission go ahead.
        /// </summary>
        private bool ShouldSelectLaborCodes()
        {
            if (_laborCategoryDetails == null || _laborCategoryDetails.Count == 0
                || LaborCodeSelections == null || LaborCodeSelections.Count == 0)
                return false;

            // Make sure that there is an entry for each labor category.
            foreach (var lbrCategory in _laborCategoryDetails)
            {
                if (!LaborCodeSelections.TryGetValue(lbrCategory, out var selectedCategoryItem)
                    || selectedCategoryItem == null)
                {
                    string title = ResourceHandler.GetPropertyValue("Error");
                    var msg = ResourceHandler.GetPropertyValue("NoLaborCodeForLaborCategory") + " : " +
                              lbrCategory.Category.Name;
                    var cancel = ResourceHandler.GetPropertyValue("AlertOk");
                    AlertsHelper.DisplayAlert(title, msg, cancel);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// One association per dictionary entry, in the dictionary's enumeration order. An empty
        /// result is returned as null instead of an empty list.
        /// </summary>
        private List<LaborAssociation> BuildLaborAssociations()
        {
            List<LaborAssociation> laborAssociations = new List<LaborAssociation>();

            foreach (var selectedLaborCode in LaborCodeSelections)
            {
                var selectedCategoryItem = selectedLaborCode.Value;

                laborAssociations.Add(new LaborAssociation
                {
                    LaborCategoryId = selectedCategoryItem.LaborCategoryId,
                    LaborCategoryItemId = selectedCategoryItem.LaborCategoryItemId
                });
            }

            return laborAssociations.Count == 0 ? null : laborAssociations;
        }

        /// <summary>
        /// Mirrors BuildLaborAssociations for the hours payload type, including returning null when
        /// there are no entries.
        /// </summary>
        private List<LaborHourAssociation> BuildLaborHourAssociations()
        {
            List<LaborHourAssociation> laborHourAssociations = new List<LaborHourAssociation>();

            foreach (var selectedLaborCode in LaborCodeSelections)
            {
                var selectedCategoryItem = selectedLaborCode.Value;

                laborHourAssociations.Add(new LaborHourAssociation
                {
                    LaborCategoryId = selectedCategoryItem.LaborCategoryId,
                    LaborCategoryItemId = selectedCategoryItem.LaborCategoryItemId
                });
            }

            return laborHourAssociations.Count == 0 ? null : laborHourAssociations;
        }

        /// <summary>
        /// Puts the screen into its retry state: DataRefresh is turned on and the no-records text
        /// is hidden. The indicator is hidden through BeginInvokeOnMainThread because this can be
        /// called from a service callback thread.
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
        /// Earning codes matter only for hours, so the alert is shown only when the selected option
        /// is not the localized punch text. Any exception while showing it is logged, and the
        /// indicator is hidden.
        /// </summary>
        private void HandleEarningCodesError()
        {
            try
            {
                if (SelectedPunchOption != ResourceHandler.GetPropertyValue("lblPunch"))
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _activityIndicator?.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData(
                            "AlertTimePunch",
                            "PunchLoadErrorMessage",
                            "AlertOk");
                    });
                }
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                _activityIndicator?.HideActivityIndicator();
            }
        }
        #endregion

        #region IObservableDataHandler<List<ClientEarningCode>> Implementation

        /// <summary>
        /// Runs on the main thread because the setter raises PropertyChanged and
        /// EarningCodesLoaded. A null list becomes empty, so the loaded event still fires and
        /// SelectEarningCode finds nothing to select.
        /// </summary>
        public void Initialize(List<ClientEarningCode> data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                data = data ?? new List<ClientEarningCode>();
                EarningCodes = new ObservableCollection<ClientEarningCode>(data);
                SelectEarningCode();
            });
        }

        #endregion

        #region IObservableDataHandler<LaborCategoriesAndDepartments> Implementation

        /// <summary>
        /// Handles the combined department and labor-category result on the main thread. A null
        /// result only sets IsNoDataFound, so HasDepartmentsLaborCategoryDetails stays false from
        /// LoadData.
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

                    // Departments is assigned only when the result has any, so an empty list
                    // neither sets IsDepartmentsLoaded nor raises DepartmentsLoaded.
                    if (data.Departments.Any())
                    {
                        var departs = (from d in data.Departments
                            select new DepartmentModel
                            {
                                Uid = d.Uid,
                                Code = $"{d.Code}",
                                ClientId = d.ClientId,
                                Description = d.Description
                            }).ToList();

                        Departments = new ObservableCollection<DepartmentModel>(departs);

                        SelectDepartment();
                    }

                    if (data.LaborCategories.Any())
                    {
                        var lbrCategories = data.LaborCategories;

                        // Inserts a placeholder item at index 0 of each category's own list. Its
                        // LaborCode "Select" is what SelectLaborCategoryItem searches for when no
                        // real code can be preselected.
                        lbrCategories.ForEach(e => e.CategoryItems.Insert(0, new CategoryItem
                        {
                            LaborCategoryId = e.Category.Id,
                            LaborCategoryItemId = new Guid().ToString(),
                            LaborCode = "Select",
                            LaborCodeName = "Select One",
                            IsSelected = false
                        })); // Append "Select One ..." at top of the list

                        // Preselection runs before LaborCategoryDetails is assigned, so each
                        // category's SelectedCategory is already set when
                        // LaborCategoryDetailsLoaded fires.
                        SelectLaborCategoryItem(lbrCategories);

                        LaborCategoryDetails =
                            new ObservableCollection<LaborCategoryItemsForEmployee>(lbrCategories);

                        HasLaborCategoryDetails = true;
                    }
                    else
                    {
                        LaborCategoryDetails = new ObservableCollection<LaborCategoryItemsForEmployee>();
                        HasLaborCategoryDetails = false;
                    }

                    RefreshObj.IsNoRecordsTextVisible = false;
                    HasDepartmentsLaborCategoryDetails = true;
                }
                catch (Exception e)
                {
                    // A failure while processing clears the labor data and falls back to the retry
                    // state. Departments may already have been assigned before the exception.
                    Logger.ReportException(e);
                    HandleError();
                    LaborCategoryDetails = null;
                    HasLaborCategoryDetails = false;
                }
            });
        }
        #endregion

        #region IObservableDataHandler implementation

        /// <summary>
        /// The two failures are handled differently. An earning-code failure only alerts (see
        /// HandleEarningCodesError), while a labor or department failure puts the screen into the
        /// retry state through HandleError.
        /// </summary>
        void IObservableDataHandler<List<ClientEarningCode>>.HandleError(Exception exc) =>
            HandleEarningCodesError();

        void IObservableDataHandler<LaborCategoriesAndDepartments>.HandleError(Exception exc) =>
            HandleError();

        #endregion

        #region "Helper methods that passes the data from Obervsable Collections and assign to model propertoes"

        // VM layer handled here, no business logic here. 
        private void SelectDepartment()
        {
            // New entries begin with the employee's base department; edits replace it with the
            // department stored on the opened punch side or hour. The new-entry branch below
            // matches by Code and Description instead, so this value is used only when editing.
            long? deptUid = Util.Instance.SelectedEmployee?.BaseDepartmentUid;

            if (IsEdit)
            {
                //Take the deptUid from when the punch/hour was created.
                if (IsPunch)
                {
                    if (_punchOrHoursInfo.IsInPunch)
                    {
                        deptUid = _punchOrHoursInfo.PunchPair.InPunchDepartmentUid;
                    }
                    else
                    {
                        deptUid = _punchOrHoursInfo.PunchPair.OutPunchDepartmentUid;
                    }
                }
                else
                {
                    deptUid = _punchOrHoursInfo.SelectedHour.DepartmentUid;
                }
            }

            if (Departments != null && Departments.Any())
            {
                if (IsEdit)
                {
                    SelectedDepartment = Departments.FirstOrDefault(d => d.Uid == deptUid);
                }
                else
                {
                    SelectedDepartment = Departments.FirstOrDefault(d => d.Code == Util.Instance.SelectedEmployee?.DepartmentCode && 
                                                                     d.Description == Util.Instance.SelectedEmployee?.DepartmentDescription);
                }

                // If no department matched, the first department is used; otherwise the index is
                // kept in step with the selection.
                if (SelectedDepartment == null)
                {
                    SelectedDepartmentIndex = 0;
                    SelectedDepartment = Departments[SelectedDepartmentIndex];
                }
                else
                {
                    SelectedDepartmentIndex = Departments.IndexOf(SelectedDepartment);
                }
            }
        }

        /// <summary>
        /// Tries three choices in order: the earning code stored on the hour being edited, then the
        /// first code whose PayCategory is "R", then the first code in the list. For a punch
        /// SelectedHour may be null, so the first lookup searches for a null uid.
        /// </summary>
        private void SelectEarningCode()
        {
            string earningCodeUid = _punchOrHoursInfo.SelectedHour?.EarningCodeUid;

            if (EarningCodes != null && EarningCodes.Any())
            {
                SelectedEarningCode = EarningCodes.FirstOrDefault(c => c.ClientEarningCodeUid == earningCodeUid);
                SelectedEarningCode = SelectedEarningCode ?? EarningCodes.FirstOrDefault(c => c.PayCategory == "R");

                if (SelectedEarningCode == null)
                {
                    SelectedEarningCodeIndex = 0;
                    SelectedEarningCode = EarningCodes[SelectedEarningCodeIndex];
                }
                else
                {
                    SelectedEarningCodeIndex = EarningCodes.IndexOf(SelectedEarningCode);
                }
            }
        }

        /// <summary>
        /// When editing, existing associations come from the punch pair or the hour; a new entry
        /// starts with none, so each category falls back to its DefaultLaborCategoryItemId. A
        /// matching item is marked selected, recorded in LaborCodeSelections and shown. Otherwise
        /// the placeholder is shown and no entry is added, so ShouldSelectLaborCodes will flag that
        /// category when other entries exist.
        /// </summary>
        private void SelectLaborCategoryItem(List<LaborCategoryItemsForEmployee> lbrCategories)
        {
            List<LaborAssociation> laborAssociations = new List<LaborAssociation>();

            if (IsEdit)
            {
                if (IsPunch)
                {
                    laborAssociations = _punchOrHoursInfo.PunchPair.LaborPunchAssociation;
                }
                else
                {
                    laborAssociations = _punchOrHoursInfo.SelectedHour.LaborHourAssociations.Select(l => new LaborAssociation
                    { LaborCategoryId = l.LaborCategoryId, LaborCategoryItemId = l.LaborCategoryItemId }).ToList();
                }
            }

            foreach (var item in lbrCategories)
            {
                var association = laborAssociations.FirstOrDefault(l => l.LaborCategoryId == item.Category.Id);

                //Get the labor code Id we got in the response if the association is not null, if not, take the default labor cagetory id.
                string laborCodeItemId = association == null ? item.DefaultLaborCategoryItemId : association.LaborCategoryItemId;

                if (!string.IsNullOrEmpty(laborCodeItemId))
                {
                    var laborCode = item.CategoryItems.FirstOrDefault(c => c.LaborCategoryItemId == laborCodeItemId);

                    if (laborCode != null)
                    {
                        laborCode.IsSelected = true;
                        LaborCodeSelections.Add(item, laborCode);
                        item.SelectedCategory = laborCode;
                    }
                    else
                    {
                        var defaultLaborCode = item.CategoryItems.FirstOrDefault(c => c.LaborCode == "Select");
                        item.SelectedCategory = defaultLaborCode;
                    }
                }
                else
                {
                    var defaultLaborCode = item.CategoryItems.FirstOrDefault(c => c.LaborCode == "Select");
                    item.SelectedCategory = defaultLaborCode;
                }
            }
        }

        /// <summary>
        /// Raised flags tell the time-card screens in Util to reload after a successful change.
        /// This class sets them but never reads or clears them.
        /// </summary>
        private void SetRefreshFlags()
        {
            Util.Instance.RefreshManagerTimeCard = true;
            Util.Instance.RefreshManageEmployeeDailyDetailsView = true;
            Util.Instance.UpdateTimeCardExceptionCounts = true;
            Util.Instance.UpdateTimeCardsList = true;
        }

        /// <summary>
        /// Adapts the service observable to the handler interface. OnError first initializes with
        /// null, which becomes an empty list, so EarningCodesLoaded still fires before the error is
        /// handled.
        /// </summary>
        private class ClientEarningCodesLoader : IObserver<List<ClientEarningCode>>
        {
            private readonly IObservableDataHandler<List<ClientEarningCode>> _handler;

            public ClientEarningCodesLoader(IObservableDataHandler<List<ClientEarningCode>> handler)
            {
                _handler = handler;
            }

            public void OnNext(List<ClientEarningCode> value)
            {
                _handler.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _handler.Initialize(null);
                _handler.HandleError(error);
            }

            public void OnCompleted()
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Unlike the earning-code loader, OnError only calls HandleError. Departments and labor
        /// categories are therefore not assigned on failure, and their loaded events are not
        /// raised.
        /// </summary>
        private class LaborCategoriesDetailsLoader : IObserver<LaborCategoriesAndDepartments>
        {
            private readonly IObservableDataHandler<LaborCategoriesAndDepartments> _handler;

            public LaborCategoriesDetailsLoader(IObservableDataHandler<LaborCategoriesAndDepartments> handler)
            {
                _handler = handler;
            }

            public void OnNext(LaborCategoriesAndDepartments value)
            {
                _handler.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _handler.HandleError(error);
            }

            public void OnCompleted()
            {
                // Do nothing
            }
        }
        #endregion
    }
}
