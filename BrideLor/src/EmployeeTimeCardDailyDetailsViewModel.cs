/*
 * Loads one employee's time card for a single work date and turns it into bindable properties for
 * the daily details page: punches, added hours, schedules, exceptions, missed punch requests,
 * department and labor code groupings, and meal deductions. LoadData is the entry point. It calls
 * GetTimeCardDayDetails on the first load, and after that only when
 * Util.Instance.RefreshManageEmployeeDailyDetailsView is set. A successful response goes through
 * Initialize, and any failure goes to HandleError. The commands only record a selection and raise
 * one of the EventHandler properties for the page to act on. Cached exceptions, missed punch
 * requests and refresh flags are shared with other screens through Util.Instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Services;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace BrideLor
{
	public class EmployeeTimeCardDailyDetailsViewModel : ViewModelBase
	{
		/// <summary>
		/// Comes from DependencyService and may be null, which is why every use goes through the
		/// null-conditional operator.
		/// </summary>
		readonly IActivityIndicator _activityIndicator;
		RefreshObject _refreshObj;
		bool _hasTimeCardDetails;
		string _noRecordsText;
		bool _hasPunch;
		bool _isLocked;
		/// <summary>
		/// Becomes true only at the end of Initialize. It chooses between the first-load and
		/// refresh branches in LoadData, and decides whether GetTimeCardDayDetails merges results
		/// into the shared lists.
		/// </summary>
		bool _viewLoaded;
		/// <summary>
		/// Sum of all punch pair hours, computed by FormatPunches. Initialize reads it later to
		/// build AddedHoursTotal, so FormatPunches has to run before that sum.
		/// </summary>
		decimal _actualHours;
		/// <summary>
		/// Holds only the total of the pair processed last in the FormatPunches loop.
		/// </summary>
		decimal _punchHours;

		/// <summary>
		/// Supplies the employee, the work date and the pay period bounds for the request. Its work
		/// date is also the filter applied to exceptions and missed punch requests.
		/// </summary>
		readonly TimeCardDayInfo _tcdayInfo;
		/// <summary>
		/// After a successful response these two lists are never null, because null lists from the
		/// service are replaced with empty ones.
		/// </summary>
		List<TimeCardExceptionOccurrence> _exceptions;
		List<PunchData> _missedPunchRequests;
		TimeCardExceptionOccurrence _selectedException;
		PunchData _selectedPunchRequest;
		PunchPair _selectedPunch;
		Hour _selectedHours;
       
		string _employeeName;
		bool _hasNoTimeLogged;
		bool _hasNoScheduleData;
		FormattedString _scheduleDataFormatted;
		string _timeCardDate;
		bool _isToday;
		bool _hasNonPunchHours;
		bool _isEarningCodeListCollapsed;
		bool _hasAdditionalPay;
		ObservableCollection<PunchTimes> _displayPunches;
		List<PunchPair> _punchPairs;
		List<Hour> _hours;
		string _dayName;

		string _scheduledHoursFormatted;
		string _actualHoursFormatted;
		string _addedHoursFormatted;
		string _addedHoursTotal;
		IEnumerable<AddedHourDisplay> _addedHours;

		IEnumerable<OtherPay> _otherPay;
		IEnumerable<HourGroup> _deptLaborCodes;

		ObservableCollection<TimeCardExceptionOccurrence> _criticalExceptionList;
		bool _hasCriticalException;

		ObservableCollection<TimeCardExceptionOccurrence> _nonCriticalExceptionList;
		bool _hasNonCriticalException;

		ObservableCollection<PunchData> _missedPunchRequestList;
		bool _hasMissedPunchRequests;

		string _missedPunchRequestsHeading;
		string _criticalExceptionHeading;
		string _nonCriticalExceptionHeading;

		ObservableCollection<Schedule> _schedules;
		List<EarningTotal> _earningCodeTotals;
		bool _hasDepartmentAndEarningCodes;
		bool _hasMealDeductions;
		decimal _mealDeductionHours;

		/// <summary>
		/// Raised by the commands below. Each command stores the matching Selected* value first, so
		/// a handler can read which item was chosen.
		/// </summary>
		public EventHandler ViewMissedPunch { get; set; }
		public EventHandler ViewException { get; set; }
		public EventHandler AddPunchOrHours { get; set; }
		public EventHandler EditPunch { get; set; }
		public EventHandler EditHours { get; set; }

		/// <summary>
		/// The last successfully deserialized day, assigned in Initialize.
		/// </summary>
		public TimeCardDay TimeCardDetailsData { get; set; }

		public bool IsLocked
		{
			get
			{
				return _isLocked;
			}
			set
			{
				_isLocked = value;
				OnPropertyChanged(nameof(IsLocked));
			}
		}

		public bool ViewLoaded
		{
			get
			{
				return _viewLoaded;
			}

			set
			{
				_viewLoaded = value;
				OnPropertyChanged(nameof(ViewLoaded));
			}
		}

		public string PageName
		{
			get
			{
				return "EmployeeTimeCardDailyDetails";
			}
		}

		public TimeCardExceptionOccurrence SelectedException
		{
			get
			{
				return _selectedException;
			}

			set
			{
				_selectedException = value;
				OnPropertyChanged(nameof(SelectedException));
			}
		}

		public PunchData SelectedPunchRequest
		{
			get
			{
				return _selectedPunchRequest;
			}

			set
			{
				_selectedPunchRequest = value;
				OnPropertyChanged(nameof(SelectedPunchRequest));
			}
		}

		public PunchPair SelectedPunch
		{
			get
			{
				return _selectedPunch;
			}
			set
			{
				_selectedPunch = value;
				OnPropertyChanged(nameof(SelectedPunch));
			}
		}

		public Hour SelectedHours
		{
			get
			{
				return _selectedHours;
			}
			set
			{
				_selectedHours = value;
				OnPropertyChanged(nameof(SelectedHours));
			}
		}

		/// <summary>
		/// Initialize and HandleError toggle its DataRefresh and IsNoRecordsTextVisible flags to
		/// move the view between the loading, loaded and error states.
		/// </summary>
		public RefreshObject RefreshObj				
		{
			get
			{
                return _refreshObj;
			}
			private set
			{
				_refreshObj = value;
				OnPropertyChanged(nameof(RefreshObj));
			}
		}

		public bool HasTimeCardDetails
		{
			get
			{
				return _hasTimeCardDetails;
			}
			set
			{
				_hasTimeCardDetails = value;
				OnPropertyChanged(nameof(HasTimeCardDetails));
			}
		}

		public string NoRecordsText
		{
			get { return _noRecordsText; }
			private set
			{
				_noRecordsText = value;
				OnPropertyChanged(nameof(NoRecordsText));
			}
		}

		public bool HasPunch
		{
			get
			{
				return _hasPunch;
			}
			set
			{
				_hasPunch = value;
				OnPropertyChanged(nameof(HasPunch));
			}
		}

		public string EmployeeName
		{
			get
			{
				return _employeeName;
			}
			set
			{
				_employeeName = value;
				OnPropertyChanged(nameof(EmployeeName));
			}
		}

		public bool HasNoTimeLogged
		{
			get
			{
				return _hasNoTimeLogged;
			}
			set
			{
				_hasNoTimeLogged = value;
				OnPropertyChanged(nameof(HasNoTimeLogged));
			}
		}

		public bool HasNoScheduleData
		{
			get
			{
				return _hasNoScheduleData;
			}
			set
			{
				_hasNoScheduleData = value;
				OnPropertyChanged(nameof(HasNoScheduleData));
			}
		}

		public FormattedString ScheduleDataFormatted
		{
			get
			{
				return _scheduleDataFormatted;
			}
			set
			{
				_scheduleDataFormatted = value;
				OnPropertyChanged(nameof(ScheduleDataFormatted));
			}
		}

		public string TimeCardDate
		{
			get
			{
				return _timeCardDate;
			}
			set
			{
				_timeCardDate = value;
				OnPropertyChanged(nameof(TimeCardDate));
			}
		}

		public bool IsToday
		{
			get
			{
				return _isToday;
			}
			set
			{
				_isToday = value;
				OnPropertyChanged(nameof(IsToday));
			}
		}

		public bool HasNonPunchHours
		{
			get
			{
				return _hasNonPunchHours;
			}
			set
			{
				_hasNonPunchHours = value;
				OnPropertyChanged(nameof(HasNonPunchHours));
			}
		}

		public bool IsEarningCodeListCollapsed
		{
			get
			{
				return _isEarningCodeListCollapsed;
			}
			set
			{
				_isEarningCodeListCollapsed = value;
				OnPropertyChanged(nameof(IsEarningCodeListCollapsed));
			}
		}

		public bool HasAdditionalPay
		{
			get
			{
				return _hasAdditionalPay;
			}
			set
			{
				_hasAdditionalPay = value;
				OnPropertyChanged(nameof(HasAdditionalPay));
			}
		}

		public ObservableCollection<PunchTimes> DisplayPunches
		{
			get
			{
				return _displayPunches;
			}
			private set
			{
				_displayPunches = value;
				OnPropertyChanged(nameof(DisplayPunches));
			}
		}

		public List<PunchPair> PunchPairs
		{
			get
			{
				return _punchPairs;
			}
			set
			{
				_punchPairs = value;
				OnPropertyChanged(nameof(PunchPairs));

			}
		}

		public List<Hour> Hours
		{
			get
			{
				return _hours;
			}
			set
			{
				_hours = value;
				OnPropertyChanged(nameof(Hours));

			}
		}

		public string DayName
		{
			get
			{
				return _dayName;
			}
			set
			{
				_dayName = value;
				OnPropertyChanged(nameof(DayName));
			}
		}

		public string ScheduledHoursFormatted
		{
			get
			{
				return _scheduledHoursFormatted;
			}
			set
			{
				_scheduledHoursFormatted = value;
				OnPropertyChanged(nameof(ScheduledHoursFormatted));
			}
		} 

		public string ActualHoursFormatted
		{
			get
			{
				return _actualHoursFormatted;
			}
			set
			{
				_actualHoursFormatted = value;
				OnPropertyChanged(nameof(ActualHoursFormatted));
			}
		}

		public string AddedHoursFormatted
		{
			get
			{
				return _addedHoursFormatted;
			}
			set
			{
				_addedHoursFormatted = value;
				OnPropertyChanged(nameof(AddedHoursFormatted));
			}
		}

		public string AddedHoursTotal
		{
			get
			{
				return _addedHoursTotal;
			}
			set
			{
				_addedHoursTotal = value;
				OnPropertyChanged(nameof(AddedHoursTotal));
			}
		}

		public IEnumerable<AddedHourDisplay> AddedHours
		{
			get
			{
				return _addedHours;
			}
			set
			{
				_addedHours = value;
				OnPropertyChanged(nameof(AddedHours));
			}
		}

		public IEnumerable<OtherPay> OtherPay
		{
			get
			{
				return _otherPay;
			}
			set
			{
				_otherPay = value;
				OnPropertyChanged(nameof(OtherPay));
			}
		}

		public decimal MealDeductionHours
		{
			get
			{
				return _mealDeductionHours;
			}
			set
			{
				_mealDeductionHours = value;
				OnPropertyChanged(nameof(MealDeductionHours));
			}
		}

		public IEnumerable<HourGroup> DeptLaborCodes
		{
			get
			{
				return _deptLaborCodes;
			}
			set
			{
				_deptLaborCodes = value;
				OnPropertyChanged(nameof(DeptLaborCodes));
			}
		}

		public ObservableCollection<TimeCardExceptionOccurrence> CriticalExceptionList
		{
			get
			{
				return _criticalExceptionList;
			}
			set
			{
				_criticalExceptionList = value;
				OnPropertyChanged(nameof(CriticalExceptionList));
			}
		}

		public bool HasCriticalException
		{
			get
			{
				return _hasCriticalException;
			}
			set
			{
				_hasCriticalException = value;
				OnPropertyChanged(nameof(HasCriticalException));
			}
		}

		public ObservableCollection<TimeCardExceptionOccurrence> NonCriticalExceptionList
		{
			get
			{
				return _nonCriticalExceptionList;
			}
			set
			{
				_nonCriticalExceptionList = value;
				OnPropertyChanged(nameof(NonCriticalExceptionList));
			}
		}

		public bool HasNonCriticalException
		{
			get
			{
				return _hasNonCriticalException;
			}
			set
			{
				_hasNonCriticalException = value;
				OnPropertyChanged(nameof(HasNonCriticalException));
			}
		}

		public ObservableCollection<PunchData> MissedPunchRequestList
		{
			get
			{
				return _missedPunchRequestList;
			}
			set
			{
				_missedPunchRequestList = value;
				OnPropertyChanged(nameof(MissedPunchRequestList));
			}
		}

		public bool HasMissedPunchRequests
		{
			get
			{
				return _hasMissedPunchRequests;
			}
			set
			{
				_hasMissedPunchRequests = value;
				OnPropertyChanged(nameof(HasMissedPunchRequests));
			}
		}

		public string MissedPunchRequestHeading
		{
			get
			{
				return _missedPunchRequestsHeading;
			}

			set
			{
				_missedPunchRequestsHeading = value;
				OnPropertyChanged(nameof(MissedPunchRequestHeading));
			}
		}

		public string CriticalExceptionHeading
		{
			get
			{
				return _criticalExceptionHeading;
			}
			set
			{
				_criticalExceptionHeading = value;
				OnPropertyChanged(nameof(CriticalExceptionHeading));
			}
		}

		public string NonCriticalExceptionHeading
		{
			get
			{
				return _nonCriticalExceptionHeading;
			}
			set
			{
				_nonCriticalExceptionHeading = value;
				OnPropertyChanged(nameof(NonCriticalExceptionHeading));
			}
		}

		public ObservableCollection<Schedule> Schedules
		{
			get { return _schedules; }
			set
			{
				_schedules = value;
				OnPropertyChanged(nameof(Schedules));
			}
		}

		public List<EarningTotal> EarningCodeTotals
		{
			get
			{
				return _earningCodeTotals;
			}

			set
			{
				_earningCodeTotals = value;
				OnPropertyChanged(nameof(EarningCodeTotals));
			}
		}

		public bool HasDepartmentAndEarningCodes
		{
			get
			{
				return _hasDepartmentAndEarningCodes;
			}

			set
			{
				_hasDepartmentAndEarningCodes = value;
				OnPropertyChanged(nameof(HasDepartmentAndEarningCodes));
			}
		}

		public bool HasMealDeductions
		{
			get
			{
				return _hasMealDeductions;
			}
			set
			{
				_hasMealDeductions = value;
				OnPropertyChanged(nameof(HasMealDeductions));
			}
		}

		/// <summary>
		/// Each read returns a new Command that flips the collapse flag. LoadData resets the flag
		/// to expanded on a refresh.
		/// </summary>
		public ICommand ToggleChevron
		{
			get
			{
				return new Command(() =>
				{
					IsEarningCodeListCollapsed = !_isEarningCodeListCollapsed;
				});
			}
		}

		public ICommand ViewPunchRequestCommand
		{
			get
			{
				// Assigns the backing field directly, so no PropertyChanged is raised for
				// SelectedPunchRequest before ViewMissedPunch fires.
				return new Command(param =>
				{
					_selectedPunchRequest = (PunchData)param;
					ViewMissedPunch?.Invoke(this, EventArgs.Empty);
                }, param =>
                {
                    // Reads _isLocked each time it is evaluated. When the day is locked, every
                    // command except ToggleChevron reports that it cannot execute.
                    return !_isLocked;
                });
			}
		}

        public ICommand ViewExceptionCommand
        {
            get
            {
				return new Command<object>(param =>
                {
					// A null parameter stores null as the selection and raises nothing.
					_selectedException = (TimeCardExceptionOccurrence)param;

					if (_selectedException == null) return;
					// Exceptions whose lowercased name is "missed punch" go to the add-punch flow
					// instead of the exception viewer.
					if (_selectedException.Exception.ToLower() == "missed punch")
					{
						AddPunchOrHours?.Invoke(this, EventArgs.Empty);
						return;
					}

                    ViewException?.Invoke(this, EventArgs.Empty);
                }, param =>
                {
                    return !_isLocked;
					
                });
            }
        }

        public ICommand AddPunchOrHoursCommand
        {
            get
            {
                return new Command(() =>
                {
                    AddPunchOrHours?.Invoke(this, EventArgs.Empty);
                }, () =>
                {
                    return !_isLocked;
                });
            }
        }

        public ICommand EditInPunchCommand
        {
            get
            {
                return new Command<object>((param) =>
                {
                    PunchTimes punch = (PunchTimes)param;
                    // FormatPunches stored PunchPairId as a string, so the id is converted with
                    // ToString to find the original pair. The two flags tell the editor that only
                    // the in side is being edited.
                    _selectedPunch = PunchPairs?.FirstOrDefault(p => { return p.PunchPairId.ToString() == punch.PunchPairId; });
                    _selectedPunch.InPunchIsEdited = true;
                    _selectedPunch.OutPunchIsEdited = false;
                    EditPunch?.Invoke(this, EventArgs.Empty);
                },
                                   (param) =>
                {
                    return !_isLocked;
                });
            }
        }

        public ICommand EditOutPunchCommand
        {
            get
            {
                return new Command<object>((param) =>
                {
                    PunchTimes punch = (PunchTimes)param;
                    // Same lookup as the in-punch command, but it marks only the out side as
                    // edited.
                    _selectedPunch = PunchPairs?.FirstOrDefault(p => { return p.PunchPairId.ToString() == punch.PunchPairId; });
                    _selectedPunch.InPunchIsEdited = false;
                    _selectedPunch.OutPunchIsEdited = true;
                    EditPunch?.Invoke(this, EventArgs.Empty);
                }, (param) =>
                {
                    return !_isLocked;
                });
            }
        }

        public ICommand EditHoursCommand
        {
            get
            {
                return new Command<object>((param) =>
                {
                    AddedHourDisplay hours = (AddedHourDisplay)param;
                    // String interpolation turns the Hour's id into text so it can be matched
                    // against the display row's HourId.
                    _selectedHours = Hours?.FirstOrDefault(p => $"{p.HourId}" == hours.HourId);
                    EditHours?.Invoke(this, EventArgs.Empty);
                }, (param) =>
                {
                    return !_isLocked;
                });
            }

        }

        /// <summary>
        /// Sets up the name and the refresh object but loads nothing. LoadData has to be called
        /// separately to fetch the day.
        /// </summary>
        public EmployeeTimeCardDailyDetailsViewModel(TimeCardDayInfo timeCardDayInfo)
		{
			_tcdayInfo = timeCardDayInfo;
			EmployeeName = _tcdayInfo.FirstName + " " + _tcdayInfo.LastName;

			_activityIndicator = DependencyService.Get<IActivityIndicator>();
			RefreshObj = new RefreshObject { ErrorText = ResourceHandler.GetControlValue("lblTimeCardDetailsRefreshError") };
		}

        /// <summary>
        /// An AppNetworkError also shows the app-wide network error before HandleError runs. Any
        /// other exception is only logged and then goes to HandleError.
        /// </summary>
        public async Task LoadData()
		{
			try
			{
                // On the first load the view shows the loading text and the refresh state is
                // cleared before the request is made.
                if (!_viewLoaded)
				{
					NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTimeCardDetails");
					RefreshObj.DataRefresh = false;
					RefreshObj.IsNoRecordsTextVisible = true;
                    await GetTimeCardDayDetails();
				}
                else
				{
					// After the first load, a call does nothing unless another screen has set the
					// refresh flag, so the data already shown stays as it is.
					if (Util.Instance.RefreshManageEmployeeDailyDetailsView)
					{
						_activityIndicator?.ShowActivityIndicator();
						IsEarningCodeListCollapsed = false;
                        await GetTimeCardDayDetails();
					}
				}
			}
			catch (AppNetworkError ex)
			{
				Logger.ReportException(ex);
				BrideLorMainApp.DisplayNetworkError();
				HandleError();
			}
			catch(Exception ex)
			{
				Logger.ReportException(ex);
				HandleError();
			}
		}

        async Task GetTimeCardDayDetails()
		{
			IManageTimeCardService service = ServiceFactory.CreateManageTimeCardService();
			int clientId = Util.Instance.SelectedClient.ClientId;
			long employeeId = _tcdayInfo.EmployeeUid;
            HttpResponseMessage response;

            // The work date is sent as "MM-dd-yyyy", and the pay period start and end are passed
            // through unchanged. A non-success status goes to HandleError rather than throwing.
            response = await service.GetTimeCardDay(clientId, employeeId, _tcdayInfo.WorkDate.Date.ToString("MM-dd-yyyy"), _tcdayInfo.PayPeriodReviewData.StartDate, _tcdayInfo.PayPeriodReviewData.EndDate);

			if (response.IsSuccessStatusCode)
			{
				TimeCardDay timeCardDetailsData = JsonConvert.DeserializeObject<TimeCardDay>(await response.Content.ReadAsStringAsync());
				_exceptions = timeCardDetailsData.ExceptionList ?? new List<TimeCardExceptionOccurrence>();
				_missedPunchRequests = timeCardDetailsData.UnprocessedPunchList ?? new List<PunchData>();
				// Copies each request's Note from the cached shared list by PunchId. When no
				// cached entry matches, the Note is set to null.
				if(_missedPunchRequests.Any() && Util.Instance.EmployeeMissedPunchRequests != null)
				{
					foreach (var req in _missedPunchRequests)
					{
						req.Note = Util.Instance.EmployeeMissedPunchRequests.FirstOrDefault(e => e.PunchId == req.PunchId)?.Note;
					}
				}
				// This runs only after Initialize has completed once, that is, on refresh loads.
				if (_viewLoaded)
                    RefreshSharedLists(timeCardDetailsData);
                Initialize(timeCardDetailsData);
			}
			else
				HandleError();
		}

		/// <summary>
		/// The indicator is hidden on the main thread. Setting DataRefresh to true and hiding the
		/// no-records text puts the view into its error and refresh state.
		/// </summary>
		void HandleError()
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				_activityIndicator?.HideActivityIndicator();
			});
			
			HasTimeCardDetails = false;
			RefreshObj.IsNoRecordsTextVisible = false;
			RefreshObj.DataRefresh = true;
		}


        /// <summary>
        /// For the cached exceptions, it removes every entry dated on this work date and adds the
        /// fresh exceptions that are not edited. This replaces the day's slice instead of appending
        /// duplicates. Nothing happens for a cache that is null.
        /// </summary>
        void RefreshSharedLists(TimeCardDay data)
		{
			if(Util.Instance.EmployeeTimeCardExceptions != null)
			{
				var result = Util.Instance.EmployeeTimeCardExceptions;
				result.RemoveAll(r => r.Date.Date.Equals(_tcdayInfo.WorkDate.Date));
				result.AddRange(
					_exceptions.Where(d => !d.IsEdited).ToList());
				Util.Instance.EmployeeTimeCardExceptions = result;
			}
			if(Util.Instance.EmployeeMissedPunchRequests != null)
			{
				// If the response has no unprocessed punches, nothing is removed from the cached
				// requests.
				if (data.UnprocessedPunchList != null && data.UnprocessedPunchList.Any())
				{
					var requestList = Util.Instance.EmployeeMissedPunchRequests;
					var original = requestList.Where(x => _tcdayInfo.WorkDate.Date.Equals(x.PunchDateTime.Date)).ToList();
					// Takes the cached requests for this date that are not in the response,
					// according to Except's equality on PunchData. Only the first of them is
					// removed, matched by PunchId.
					var deletedRequest = original.Except(data.UnprocessedPunchList).FirstOrDefault();
					if (deletedRequest != null)
						requestList.RemoveAll(e => e.PunchId.Equals(deletedRequest.PunchId));
					Util.Instance.EmployeeMissedPunchRequests = requestList;
				}
			}
		}


		void Initialize(TimeCardDay data)
		{
			HasTimeCardDetails = false;

			// Punch permission comes from the shared access permissions, not from the response.
			HasPunch = Util.Instance.AccessPermissions.HasPunchPerform;

			IsLocked = data.IsLocked;

			Device.BeginInvokeOnMainThread(() =>
			{
				if (data == null)
				{
					NoRecordsText = ResourceHandler.GetPropertyValue("NoTimeCardDetailsRecords");
					_activityIndicator?.HideActivityIndicator();

				}
				else
				{
					RefreshObj.IsNoRecordsTextVisible = false;
					_activityIndicator?.HideActivityIndicator();
				}
			});

			// Hands the refresh request on: the daily flag is cleared and the pay period view is
			// told to reload.
			if (Util.Instance.RefreshManageEmployeeDailyDetailsView)
			{
				Util.Instance.RefreshManageEmployeePayPeriodView = true;
				Util.Instance.RefreshManageEmployeeDailyDetailsView = false;
			}

			TimeCardDetailsData = data;

			HasTimeCardDetails = true;

			decimal totalScheduledHours;
			decimal totalNonPunchHours;
			decimal addedHoursTotal;

			TimeCardDate = _tcdayInfo.WorkDate.Date.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language));
			// True only when the work date and the local current date are the same calendar day,
			// that is, when the difference in days is zero.
			IsToday = (_tcdayInfo.WorkDate.Date - DateTime.Now.Date).Days == 0;
			// True only when both the punch pair list and the hour list are null or empty.
			HasNoTimeLogged = ((data.PunchPairList == null || !data.PunchPairList.Any()) &&
							   (data.HourList == null || !data.HourList.Any()));

			PunchPairs = data.PunchPairList;
			Hours = data.HourList;
			// This call also sets _actualHours and ActualHoursFormatted, which the added-hours
			// total below depends on.
			DisplayPunches = FormatPunches(data.PunchPairList ?? new List<PunchPair>());

			FormatExceptions();

			// Keeps only the requests whose punch date is this work date.
			MissedPunchRequestList = new ObservableCollection<PunchData>(
				_missedPunchRequests.Where(x => _tcdayInfo.WorkDate.Date.Equals(x.PunchDateTime.Date)).ToList());

			HasMissedPunchRequests = MissedPunchRequestList.Count > 0;

			if (HasMissedPunchRequests)
			{
				// One request uses the singular resource. For example, three requests give "3 "
				// followed by the plural resource. The heading is uppercased either way.
				MissedPunchRequestHeading = MissedPunchRequestList.Count == 1 ? ResourceHandler.GetPropertyValue("MissedPunchRequest").ToUpperInvariant() : $"{MissedPunchRequestList.Count} {ResourceHandler.GetPropertyValue("MissedPunchRequests")}".ToUpperInvariant();
			}

			HasNoScheduleData = TimeCardDetailsData.ScheduleList == null || !TimeCardDetailsData.ScheduleList.Any();

			totalScheduledHours = 0;
			if (!HasNoScheduleData)
			{
				totalScheduledHours = TimeCardDetailsData.ScheduleList.Sum(s => s.TotalHours);
			}

			// With "#0.00", for example, 7.5 gives "7.50" and 0 gives "0.00".
			ScheduledHoursFormatted = totalScheduledHours.ToString("#0.00");

			Schedules = new ObservableCollection<Schedule>(data.ScheduleList ?? Enumerable.Empty<Schedule>());

			// Uses the day name for the app language, not the device culture.
			DayName = new CultureInfo(BrideLorMainApp.Language)?.DateTimeFormat.GetDayName(_tcdayInfo.WorkDate.Date.DayOfWeek);

			HasNonPunchHours = TimeCardDetailsData.HourList != null && TimeCardDetailsData.HourList.Any();

			HasDepartmentAndEarningCodes = TimeCardDetailsData.HourGroups != null && TimeCardDetailsData.HourGroups.Any();
			HasAdditionalPay = TimeCardDetailsData.OtherPayList != null && TimeCardDetailsData.OtherPayList.Any();

			if (HasNonPunchHours)
			{
				// When the day has no non-punch hours, AddedHours keeps its previous value, and
				// HasNonPunchHours is false.
				BuildAddedHoursList(TimeCardDetailsData.HourList);
			}

			totalNonPunchHours = 0;
			addedHoursTotal = 0;
			if (TimeCardDetailsData.HourList != null && TimeCardDetailsData.HourList.Any())
			{
				totalNonPunchHours = TimeCardDetailsData.HourList.Sum(s => s.Total);
			}

			// Example: punches totalling 6.00 and hour entries totalling 2.50 give
			// AddedHoursFormatted "2.50" and AddedHoursTotal "8.50".
			addedHoursTotal = totalNonPunchHours + _actualHours;

			AddedHoursFormatted = totalNonPunchHours.ToString("#0.00");

			AddedHoursTotal = addedHoursTotal.ToString("#0.00");
			// The non-empty check is needed because FormatDepartmentAndLaborCodes starts from
			// element zero of the sorted list.
			if (TimeCardDetailsData.HourGroups != null && TimeCardDetailsData.HourGroups.Count > 0)
				FormatDepartmentAndLaborCodes();

			OtherPay = TimeCardDetailsData.OtherPayList;

            (HasMealDeductions, MealDeductionHours) = CalculateMealDeductions(data.PunchPairList ?? new List<PunchPair>());

			// Set last, so the next LoadData call takes the refresh path and merges into the
			// shared lists.
			_viewLoaded = true;
		}

        (bool, decimal) CalculateMealDeductions(List<PunchPair> punchPairs)
		{
			// Finds the first Hour, across all punch pairs, that has a deduction policy and parses
			// its DeductionString. Nothing is summed. When there is no such hour or parsing fails,
			// the value stays 0 and the result is (false, 0). A string of "0.50" gives (true,
			// 0.50).
			decimal.TryParse(punchPairs.SelectMany(x => x.Hours.Where(y => y.DeductionPolicyId != null)).FirstOrDefault()?.DeductionString, out var totalDeducations);

			return (totalDeducations > 0, totalDeducations);
        }


		/// <summary>
		/// Builds one display row per Hour. The earning name is trimmed, and labor codes are joined
		/// only when associations exist. HasNoLaborCodes lets the view hide an empty labor code
		/// line.
		/// </summary>
		void BuildAddedHoursList(List<Hour> hours)
		{
			List<AddedHourDisplay> addedHours = new List<AddedHourDisplay>();

			foreach (Hour hour in hours)
			{
                var addedHour = new AddedHourDisplay
                {
                    HourId = hour.HourId,
                    DisplayDepartment = hour.DisplayDepartment,
                    DisplayEarning = hour.DisplayEarning.Trim(),
                    Total = hour.Total,
                    LaborCodes = hour.LaborHourAssociations.Count > 0 ? BuildLaborCodes(hour.LaborHourAssociations) : string.Empty,
                };
				addedHour.HasNoLaborCodes = string.IsNullOrEmpty(addedHour.LaborCodes);
                addedHours.Add(addedHour);
			}

			AddedHours = addedHours;
		}

		/// <summary>
		/// Appends each name followed by ", " and then drops the final two characters. For example,
		/// A and B give "A, B, ", which becomes "A, B". An empty list returns the empty string.
		/// </summary>
		string BuildLaborCodes(List<LaborHourAssociation> laborHourAssociations)
		{
			string LaborCodes = string.Empty;

			foreach (var code in laborHourAssociations)
			{
				LaborCodes = LaborCodes + code.LaborCategoryItemName + ", ";
			}

			if (!string.IsNullOrEmpty(LaborCodes))
			{
				LaborCodes = LaborCodes.Substring(0, LaborCodes.Length - 2);
            }

			return LaborCodes;
		}

        /// <summary>
        /// Produces two outputs. First come the per-earning totals. Then the hour groups are walked
        /// once in order, so that consecutive rows sharing a department become one HourGroup.
        /// Within that group, consecutive rows sharing a labor codes string become one LaborCodes
        /// entry holding their earnings.
        /// </summary>
        void FormatDepartmentAndLaborCodes()
		{
			var earningTotalsToBeArranged = from earning in TimeCardDetailsData.HourGroups.GroupBy(grp => grp.DisplayEarning)
											 select new EarningTotal()
											 {
												 // Each group's Amount values are summed and
												 // formatted with two decimals under the label
												 // "lblTotal" plus the earning name. The list is then
												 // ordered by that label.
												 EarningCode = $"{ResourceHandler.GetPropertyValue("lblTotal")} {earning.Key}",
												 HoursTotalString = string.Format("{0:#0.00}", earning.Sum(x => x.Amount))
											 };

			EarningCodeTotals = earningTotalsToBeArranged.OrderBy(x => x.EarningCode).ToList();


            var hourGroups = new List<HourGroup>();

			// Sorting by DepartmentUid, then LaborCodes, makes equal rows adjacent, which the
			// single pass below relies on. The loop compares departments by DisplayDepartment.
			var hourGroupsToBeArranged = (from h in TimeCardDetailsData.HourGroups
										  orderby h.DepartmentUid, h.LaborCodes
										  select h).ToList();

			// Seeding from the first row makes the first iteration fall into the matching branch.
			string dept = hourGroupsToBeArranged[0].DisplayDepartment;
			string laborCodes = hourGroupsToBeArranged[0].LaborCodes;

			List<LaborCodes> listOfLaborCodes = new List<LaborCodes>();
			List<Earning> listOfEarnings = new List<Earning>();

			HourGroup hourGroup;
			LaborCodes laborCode;

			// Example: (D1, "A", Reg), (D1, "A", OT), (D1, "B", Reg), (D2, "A", Reg) become D1
			// with labor codes A [Reg, OT] and B [Reg], then D2 with A [Reg].
			foreach (var group in hourGroupsToBeArranged)
			{
				if (group.DisplayDepartment == dept && group.LaborCodes == laborCodes)
				{
					var earning = new Earning { EarningCodeName = group.DisplayEarning, AmountFormatted = group.AmountFormatted };
					listOfEarnings.Add(earning);
					continue;
				}

				if (group.DisplayDepartment == dept && group.LaborCodes != laborCodes)
				{
					// Same department but new labor codes: the current labor code block is closed,
					// and a new earnings list is started with this row.
					laborCode = new LaborCodes { LaborCodeNames = laborCodes, Earnings = listOfEarnings };
					listOfLaborCodes.Add(laborCode);

					laborCodes = group.LaborCodes;
					listOfEarnings = new List<Earning>();

					var earning = new Earning { EarningCodeName = group.DisplayEarning, AmountFormatted = group.AmountFormatted };

					listOfEarnings.Add(earning);

					continue;
				}

				if (group.DisplayDepartment != dept)
				{
					// A department change closes both the current labor code block and the
					// department. Both lists are then restarted from this row.
					laborCode = new LaborCodes { LaborCodeNames = laborCodes, Earnings = listOfEarnings };
					listOfLaborCodes.Add(laborCode);

					hourGroup = new HourGroup { DepartmentName = dept, LaborCodes = listOfLaborCodes };
					hourGroups.Add(hourGroup);

					laborCodes = group.LaborCodes;
					dept = group.DisplayDepartment;
					listOfLaborCodes = new List<LaborCodes>();
					listOfEarnings = new List<Earning>();

					var earning = new Earning { EarningCodeName = group.DisplayEarning, AmountFormatted = group.AmountFormatted };

					listOfEarnings.Add(earning);
				}
			}

			// The loop closes a group only when the next one starts, so the last labor code block
			// and department are added here.
			laborCode = new LaborCodes { LaborCodeNames = laborCodes, Earnings = listOfEarnings };
			listOfLaborCodes.Add(laborCode);

			hourGroup = new HourGroup { DepartmentName = dept, LaborCodes = listOfLaborCodes };
			hourGroups.Add(hourGroup);

			DeptLaborCodes = hourGroups;
		}



		void FormatExceptions()
		{
			// Everything is reset first, so exceptions from a previous load disappear when the new
			// response has none.
			CriticalExceptionHeading = string.Empty;
			NonCriticalExceptionHeading = string.Empty;
			CriticalExceptionList = new ObservableCollection<TimeCardExceptionOccurrence>();
			NonCriticalExceptionList = new ObservableCollection<TimeCardExceptionOccurrence>();
			HasCriticalException = false;
			HasNonCriticalException = false;

			if (!_exceptions.Any()) return;

			// Only exceptions that are not edited and fall on this work date are shown. They are
			// split into critical and non-critical lists.
			List<TimeCardExceptionOccurrence> relevantExceptions = _exceptions.Where(x => !x.IsEdited && _tcdayInfo.WorkDate.Date.Equals(x.Date.Date)).ToList();
			CriticalExceptionList = new ObservableCollection<TimeCardExceptionOccurrence>(
				                                      relevantExceptions.Where(x => x.IsCritical).ToList()); 

			HasCriticalException = CriticalExceptionList.Any();

            NonCriticalExceptionList = new ObservableCollection<TimeCardExceptionOccurrence>(
				                                        relevantExceptions.Where(x => !(x.IsCritical)).ToList());

			HasNonCriticalException = NonCriticalExceptionList.Any();

			if (HasCriticalException)
			{
				// One item uses the singular resource. Larger counts are formatted into the
				// uppercased count resource with string.Format, using the count as argument zero.
				CriticalExceptionHeading = CriticalExceptionList.Count == 1 ? 
					                            ResourceHandler.GetPropertyValue("CriticalException").ToUpperInvariant() :
					                            string.Format(ResourceHandler.GetPropertyValue("CriticalExceptionCount").ToUpperInvariant(), CriticalExceptionList.Count);
			}

			if (HasNonCriticalException)
			{
				NonCriticalExceptionHeading = NonCriticalExceptionList.Count == 1 ?
													ResourceHandler.GetPropertyValue("NonCriticalException").ToUpperInvariant() :
											        string.Format(ResourceHandler.GetPropertyValue("NonCriticalExceptionCount").ToUpperInvariant(), NonCriticalExceptionList.Count);
			}
		}


		/// <summary>
		/// Resets _actualHours and then adds up each pair's Hours totals. For example, pairs
		/// totalling 4.00 and 3.25 give 7.25 and "7.25".
		/// </summary>
		ObservableCollection<PunchTimes> FormatPunches(List<PunchPair> punches)
		{
			_actualHours = 0;
			var punchTimesList = new ObservableCollection<PunchTimes>();
			var inRes = ResourceHandler.GetPropertyValue("lblIN");
			var outRes = ResourceHandler.GetPropertyValue("lblOUT");

			foreach (PunchPair punch in punches)
			{
				PunchTimes pt = new PunchTimes
				{
					InText = inRes,
					InTime = punch.DisplayInRoundedPunchDateTime, 
					ValidInPunch = true,
					PunchPairId = $"{punch.PunchPairId}",
                };

				// A pair with no rounded out time shows a blank out side marked as not valid. The
				// in side is always marked valid.
				if (string.IsNullOrWhiteSpace(punch.DisplayOutRoundedPunchDateTime))
				{
					pt.OutText = string.Empty;
					pt.OutTime = string.Empty;
					pt.ValidOutPunch = false;
				}
				else
				{
					pt.OutText = outRes;
					pt.OutTime = punch.DisplayOutRoundedPunchDateTime;
					pt.ValidOutPunch = true;
				}

				// Each pair's Hours collection is dereferenced here, and an empty collection
				// counts as 0.
				_punchHours = (punch.Hours.Count == 0 ? 0 : punch.Hours.Sum(h => h.Total));
				_actualHours += _punchHours;

				punchTimesList.Add(pt);
			}

			// A zero total is written out directly as "0.00".
			ActualHoursFormatted = _actualHours == 0 ? "0.00" : _actualHours.ToString("#0.00");

			return punchTimesList;
		}        
    }
}
