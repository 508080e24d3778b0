/*
 * Drives the screen for creating, editing or deleting a time-off request, either under the
 * selected client's own employee id (the TimeOff feature) or for the employee in
 * TimeOffParams.EmployeeInfo. The constructor decides between a new request and an existing one. A
 * new request's day list is built from the chosen date range and any known shifts. An existing
 * request's details arrive later through Initialize and RequestLoaded, and BuildDayDisplay is
 * public so the list can be rebuilt. The working list _requestDays and the bound TimeOffDays
 * collection hold the same day objects, and the hours handlers keep TotalHours and NewBalance in
 * step with them. Submit, update and delete send the days to the time-off service and report the
 * outcome through ActionCompleted or an alert.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.TimeOff;
using BrideLor.Services.Factory;
using Xamarin.Forms;
using BrideLor.Models.Calendar;

namespace BrideLor.ViewModels.NewTimeOff
{
    /// <summary>
    /// An instance passes itself to TimeOffRequestDetailsLoader and EmployeeTimeOffBalancesLoader
    /// when subscribing, so the results of those loads reach it through its public members rather
    /// than through return values.
    /// </summary>
    public class NewRequestTimeOffViewModel : ViewModelBase, IObservableDataHandler<TimeOffRequestDetails>
    {
        private readonly IActivityIndicator _activityIndicator;
        private readonly IToast _toastInterface;
        /// <summary>
        /// Working list of days that submit and update send. BuildDayDisplay rebuilds it,
        /// HandleDayDeletion trims it and an hours blur refreshes it from TimeOffDays. It holds the
        /// same day objects as TimeOffDays, so an edit made through either is seen by both.
        /// </summary>
        private List<TimeOffRequestDay> _requestDays;
        private string _timeOffRequestId;
        /// <summary>
        /// Sent with submit and update. Initialize fills it from the loaded details; for a new
        /// request it has to be set from outside this class.
        /// </summary>
        public string BenefitId;
        public ICommand CancelCommand { get; private set; }
        public ICommand SubmitCommand { get; private set; }
        public ICommand ToggleDaysCommand { get; private set; }        
        public ICommand HoursUnfocusedCommand { get; private set; }
        public ICommand DeleteDayCommand { get; private set; }
        public ICommand RetryCommand { get; private set; }
        /// <summary>
        /// Set to the date of the one remaining day just before SingleDayRemaining is raised.
        /// </summary>
        public DateTime RequestedDate;
        /// <summary>
        /// The constructor sets IsExistingRequest when a request id was given. This class only
        /// reads IsExistingRequestLoaded, in BuildDayDisplay, to choose between the server's day
        /// list and a list rebuilt from the date range.
        /// </summary>
        public bool IsExistingRequest, IsExistingRequestLoaded;
        public EventHandler CancelClicked { get; set; }
        /// <summary>
        /// Raised with a string sender of "Add", "Update" or "Delete" instead of this view model,
        /// so handlers tell the finished action apart by the sender.
        /// </summary>
        public EventHandler ActionCompleted { get; set; }
        public EventHandler SingleDayRemaining { get; set; }
        public EventHandler RequestLoaded { get; set; }
        public EventHandler TimeOffTypeChanged { get; set; }
        public EventHandler AccrualsLoaded { get; set; }
        /// <summary>
        /// Date of the last day removed by HandleDayDeletion, kept only while one day remains.
        /// While it is set, BuildRequestDayList leaves that date out and BuildDayDisplay skips the
        /// rebuild from the date range.
        /// </summary>
        public DateTime? DeletedDate;
        public TimeOffRequestDetails RequestDetails { get; set; }
        /// <summary>
        /// Loading and retry state for the request-details load.
        /// </summary>
        private RefreshObject _refreshObj;
        private NewRequestTimeOffParams _timeOffParams;
        /// <summary>
        /// Written only by LoadTimeOffBalances, and only for a non-empty result.
        /// </summary>
        private TimeOffAccrualModel _timeOffAccrualsData;
        /// <summary>
        /// Shift events used to attach schedules to days. It is seeded from
        /// Util.Instance.MySchedule and replaced by GetScheduleDetails.
        /// </summary>
        private List<UserCalendarEventModel> _schedules;
        private bool _isScheduleFetchFailed;
        /// <summary>
        /// Loading and retry state for the accruals and schedule loads; it is created only for new
        /// requests outside the TimeOff feature.
        /// </summary>
        private RefreshObject _newTORRefreshObj;
        /// <summary>
        /// Set true while hours are being edited and for existing requests; HoursUnfocusedCommand
        /// clears it one second after it handles a blur.
        /// </summary>
        public bool BypassTimePickerRefresh;
        private bool _isFromDateSelected;
        private bool _isToDateSelected;
        /// <summary>
        /// AvailableBalance is the first balance entry's available amount, and NewBalance is that
        /// amount minus the requested hours.
        /// </summary>
        private double _availableBalance, _newBalance;
        /// <summary>
        /// Inclusive date range that the default day list spans. Set these before FromDate or
        /// IsToDateSelected, because those setters read them to build the display text.
        /// </summary>
        public DateTime FromDateValue, ToDateValue;
        private string _timeOffType, _fromDate, _fromDayText, _toDate, _toDayText;
        private bool _isMultiDay, _isDayListDisplayed, _isDeleteAllowed, _isFromDateFocused, _isNewRequest;
        private double _totalHours;
        private string _comment;
        private ObservableCollection<TimeOffRequestDay> _timeOffDays;
        private bool _hasTimeOffDetailsData, _isSubmitButtonEnabled;
        private List<TimeOffComment> _comments;
        private bool _hasSchedulePriv;
        private bool _isScheduleClashing;

        public RefreshObject RefreshObj
        {
            get { return _refreshObj; }
            set
            {
                _refreshObj = value;
                OnPropertyChanged("RefreshObj");
            }
        }

        public RefreshObject NewTORRefreshObj
        {
            get { return _newTORRefreshObj; }
            set
            {
                _newTORRefreshObj = value;
                OnPropertyChanged("NewTORRefreshObj");
            }
        }

        public bool IsFromDateSelected
        {
            get => _isFromDateSelected;
            set
            {
                _isFromDateSelected = value;
                OnPropertyChanged("IsFromDateSelected");
            }
        }

        /// <summary>
        /// Setting true formats ToDateValue into a weekday name and a short date and marks the
        /// range as multi-day, so ToDateValue must already hold the end date. Setting false shows
        /// the localized single-day text and clears the weekday name. The display fields change
        /// before the flag itself is stored.
        /// </summary>
        public bool IsToDateSelected
        {
            get => _isToDateSelected;
            set
            {
                if(value)
                {
                    ToDayText = ToDateValue.ToString("dddd", new CultureInfo(BrideLorMainApp.Language));
                    IsMultiDay = true;
                    ToDate = ToDateValue.ToString("MMM dd", new CultureInfo(BrideLorMainApp.Language));
                }
                else
                {
                    ToDayText = string.Empty;
                    ToDate = ResourceHandler.GetPropertyValue("OneDayOnly");
                    IsMultiDay = false;
                }
                _isToDateSelected = value;
                OnPropertyChanged("IsToDateSelected");
            }
        }

        public double AvailableBalance
        {
            get => _availableBalance;
            set
            {
                _availableBalance = value;
                OnPropertyChanged("AvailableBalance");
            }
        }

        public double NewBalance
        {
            get => _newBalance;
            set
            {
                _newBalance = value;
                OnPropertyChanged("NewBalance");
            }
        }

        public string TimeOffType
        {
            get => _timeOffType;
            set
            {
                _timeOffType = value;
                OnPropertyChanged("TimeOffType");
            }
        }

        /// <summary>
        /// The weekday text is recomputed from FromDateValue, not from the string passed in, so
        /// FromDateValue must be updated first. Today's date shows the localized today label
        /// instead of a weekday name.
        /// </summary>
        public string FromDate 
        {
            get => _fromDate;
            set 
            { 
                _fromDate = value;
                FromDayText = FromDateValue.Date == DateTime.Now.Date ? ResourceHandler.GetPropertyValue("lblToday").Trim() : FromDateValue.ToString("dddd", new CultureInfo(BrideLorMainApp.Language));
                OnPropertyChanged("FromDate");
            }
        }

        public string FromDayText
        {
            get => _fromDayText;
            set
            {
                _fromDayText = value;
                OnPropertyChanged("FromDayText");
            }
        }
        
        public string ToDate 
        {
            get => _toDate;
            set 
            { 
                _toDate = value;
                OnPropertyChanged("ToDate");
            }
        }

        public string ToDayText
        {
            get => _toDayText;
            set
            {
                _toDayText = value;
                OnPropertyChanged("ToDayText");
            }
        }

        public bool IsMultiDay
        {
            get => _isMultiDay;
            set
            {
                _isMultiDay = value;
                OnPropertyChanged("IsMultiDay");
            }
        }

        /// <summary>
        /// Bound copy of _requestDays. Replacing the whole collection, as BuildDayDisplay and
        /// HandleDayDeletion do, raises the change notification, because later changes to the
        /// membership of _requestDays are not reflected in an existing collection.
        /// </summary>
        public ObservableCollection<TimeOffRequestDay> TimeOffDays
        {
            get => _timeOffDays;
            set
            {
                _timeOffDays = value;
                OnPropertyChanged("TimeOffDays");
            }
        }

        public bool IsDayListDisplayed
        {
            get => _isDayListDisplayed;
            set
            {
                _isDayListDisplayed = value;
                OnPropertyChanged("IsDayListDisplayed");
            }
        }

        /// <summary>
        /// Sum of the requested day hours. The list builders and the hours handlers set it, and it
        /// is adjusted by a difference when a day switches back to full.
        /// </summary>
        public double TotalHours
        {
            get => _totalHours;
            set
            {
                _totalHours = value;
                OnPropertyChanged("TotalHours");
            }
        }

        public bool IsDeleteAllowed
        {
            get => _isDeleteAllowed;
            set
            {
                _isDeleteAllowed = value;
                OnPropertyChanged("IsDeleteAllowed");
            }
        }

        public bool IsFromDateFocused
        {
            get => _isFromDateFocused;
            set
            {
                _isFromDateFocused = value;
                OnPropertyChanged("IsFromDateFocused");
            }
        }
        
        public string Comment
        {
            get => _comment;
            set
            {
                _comment = value;
                OnPropertyChanged("Comment");
            }
        }
        
        public bool IsNewRequest
        {
            get => _isNewRequest;
            set
            {
                _isNewRequest = value;
                OnPropertyChanged("IsNewRequest");
            }
        }

        public bool HasTimeOffDetailsData
        {
            get => _hasTimeOffDetailsData;
            set
            {
                _hasTimeOffDetailsData = value;
                OnPropertyChanged("HasTimeOffDetailsData");
            }
        }

        public bool IsSubmitButtonEnabled
        {
            get => _isSubmitButtonEnabled;
            set
            {
                _isSubmitButtonEnabled = value;
                OnPropertyChanged("IsSubmitButtonEnabled");
            }
        }

        public List<TimeOffComment> Comments
        {
            get => _comments;
            set
            {
                _comments = value;
                OnPropertyChanged("Comments");
            }
        }
        
        public NewRequestTimeOffParams TimeOffParams
        {
            get => _timeOffParams;
            set
            {
                _timeOffParams = value;
                OnPropertyChanged("TimeOffParams");
            }
        }

        public TimeOffAccrualModel TimeOffAccrualsData
        {
            get => _timeOffAccrualsData;
            set
            {
                _timeOffAccrualsData = value;
                OnPropertyChanged("TimeOffAccrualsData");
            }
        }

        public bool HasSchedulePriv
        {
            get => _hasSchedulePriv;
            set
            {
                _hasSchedulePriv = value;
                OnPropertyChanged("HasSchedulePriv");
            }
        }
        
        public bool IsScheduleFetchFailed
        {
            get => _isScheduleFetchFailed;
            set
            {
                _isScheduleFetchFailed = value;
                OnPropertyChanged("IsScheduleFetchFailed");
            }
        }

        public bool IsScheduleClashing
        {
            get => _isScheduleClashing;
            set
            {
                _isScheduleClashing = value;
                OnPropertyChanged("IsScheduleClashing");
            }
        }

        /// <summary>
        /// A new Command is created on every read of this property. The handler runs on the main
        /// thread and always raises TimeOffTypeChanged, but it first restores the day to full only
        /// when IsPartial has a value and that value is false.
        /// </summary>
        public ICommand TimeOffTypeChangedCommand
        {
            get
            {
                return new Command<TimeOffRequestDay>(arg =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (arg.IsPartial.HasValue)
                        {
                            if(!arg.IsPartial.Value)
                            {
                                arg.StartTimeSpan = arg.DefaultStartTimeSpan;
                                arg.EndTimeSpan = arg.DefaultEndTimeSpan;
                                // Switching back to full is applied as a difference. With Hours 4
                                // and DefaultHours 8, TotalHours rises by 4 and NewBalance falls
                                // by 4, and then Hours is reset to 8.
                                TotalHours -= (double)(arg.Hours - arg.DefaultHours);
                                NewBalance += (double)(arg.Hours - arg.DefaultHours);
                                arg.Hours = arg.DefaultHours;
                                
                                var tempTimeOff = arg;
                                var invalidIndex = 0;
                                // Only this day is validated, so the submit button reflects this
                                // day alone even if other days are invalid.
                                if (!tempTimeOff.ValidateHours())
                                    invalidIndex++;
                                IsSubmitButtonEnabled = invalidIndex == 0;
                                var isSelectedStartTime = DateTimeHelper.GetTimeSpan(tempTimeOff.StartTime, true);
                                var isSelectedEndTime = DateTimeHelper.GetTimeSpan(tempTimeOff.EndTime, false);
                                // The Where condition does not depend on the schedule item. In the
                                // ManageTimeOff feature every shift of the day is marked impacted,
                                // matching a full day off; in other features none is changed.
                                foreach (var scheduleItem in tempTimeOff.Schedules.Where(sched => _timeOffParams.Feature == AppConstants.AppFeature.ManageTimeOff))
                                    scheduleItem.IsImpactedByTimeOff = true;

                                // Recomputes IsScheduleClashing across all days now that this
                                // day's shifts are marked.
                                CheckForConflictsAcrossRequest();
                            }
                        }
                        TimeOffTypeChanged?.Invoke(this, EventArgs.Empty);
                    });
                });
            }
        }

        public NewRequestTimeOffViewModel(NewRequestTimeOffParams timeOffParams)
        {
            _toastInterface = Xamarin.Forms.DependencyService.Get<IToast>();
            _activityIndicator = Xamarin.Forms.DependencyService.Get<IActivityIndicator>();
            RefreshObj = new RefreshObject();
            TimeOffParams = timeOffParams;
            // A request id in TimeOffParams means an existing request. TimeOffParams is assigned
            // first because this line and the rest of the constructor read the _timeOffParams
            // field it sets.
            IsNewRequest = _timeOffParams.TimeOffRequestId == null;
            _schedules = new List<UserCalendarEventModel>();
            // Shifts are read only when the user has either scheduling permission. Only entries of
            // type "Shift" are kept, the same type that TransformScheduleToCalendarSchedule
            // produces.
            HasSchedulePriv = Util.Instance.AccessPermissions.HasPerformSchedule || Util.Instance.AccessPermissions.HasZallariaScheduling;
            IsScheduleFetchFailed = Util.Instance.IsScheduleFetchFailed;

            if (HasSchedulePriv && Util.Instance.MySchedule != null)
            {
                _schedules = Util.Instance.MySchedule.Where(x => x.EventType == "Shift").ToList();  
            }

            _timeOffRequestId = _timeOffParams.TimeOffRequestId;

            if (IsNewRequest)
            {
                HasTimeOffDetailsData = true;
                IsFromDateSelected = true;
                // Both dates start at now. FromDateValue is set before FromDate because the
                // FromDate setter derives the weekday text from it.
                ToDateValue = FromDateValue = DateTime.Now;
                FromDate = DateTime.Now.ToString("MMM dd", new CultureInfo(BrideLorMainApp.Language));
                ToDate = ResourceHandler.GetPropertyValue("OneDayOnly");

                if(_timeOffParams.Feature == AppConstants.AppFeature.TimeOff)
                {
                    // The TimeOff feature uses the global accruals in Util.Instance directly and
                    // only their first balance entry. The new balance subtracts the hours of the
                    // single default day, since the range covers one day at this point.
                    BuildDayDisplay();
                    if (Util.Instance.TimeOffAccruals.Balances == null || Util.Instance.TimeOffAccruals.Balances.Length == 0)
                    {
                        AvailableBalance = 0;
                        NewBalance = 0;
                    }
                    else
                    {
                        AvailableBalance = (double)Util.Instance.TimeOffAccruals.Balances[0].AvailableBalance;
                        NewBalance = (double)(Util.Instance.TimeOffAccruals.Balances[0].AvailableBalance - TimeOffDays[0].Hours);
                    }
                }
                else
                {
                    // NewTORRefreshObj must exist before GetAccrualDetails, which writes to it at
                    // once. The balances themselves arrive asynchronously.
                    NewTORRefreshObj = new RefreshObject();
                    GetAccrualDetails();

                    // The day list depends on the fetched shifts, so it is built on the main
                    // thread only after GetScheduleDetails completes.
                    if (HasSchedulePriv)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await GetScheduleDetails();
                            BuildDayDisplay();
                            SetEmployeeBalances();
                        });
                    }
                    else
                    {
                        // Without scheduling permission, _schedules is still the empty list from
                        // above, so days get no shifts. SetEmployeeBalances uses whatever accruals
                        // have arrived and falls back to zero when none have.
                        BuildDayDisplay();
                        SetEmployeeBalances();
                    }
                }
                
                // A new request starts with submit enabled; later edits re-validate the days and
                // may disable it.
                IsSubmitButtonEnabled = true;
            }
            else
            {
                // Details of an existing request load asynchronously, so no day list is built
                // here.
                IsExistingRequest = true;
                BypassTimePickerRefresh = true;
                LoadRequestDetails(_timeOffParams.TimeOffRequestId);
            }
            
            IsDayListDisplayed = true;            

            // For a new request, cancel only raises CancelClicked. For an existing request the
            // same command deletes it on the server.
            CancelCommand = new Command(() =>
           {
               if (IsNewRequest) 
                   CancelClicked?.Invoke(this, EventArgs.Empty);
               else DeleteRequest();
           });

            ToggleDaysCommand = new Command(() => IsDayListDisplayed = !IsDayListDisplayed);

            // The one-second wait keeps BypassTimePickerRefresh true for a short time after the
            // blur is handled before clearing it.
            HoursUnfocusedCommand = new Command<DateTime>(async (timeOffDate) =>
            {
                HandleHoursUnfocused(timeOffDate);
                await Task.Delay(1000);
                BypassTimePickerRefresh = false;
            });
            
            DeleteDayCommand = new Command<DateTime>(HandleDayDeletion);
            SubmitCommand = new Command(() =>
            {
                if (IsNewRequest) SubmitRequest();
                else UpdateRequest();
            });

            // Retry repeats the load this feature depends on: request details for TimeOff, accrual
            // balances otherwise.
            if (_timeOffParams.Feature == AppConstants.AppFeature.TimeOff)
                RetryCommand = new Command(() => LoadRequestDetails(_timeOffParams.TimeOffRequestId));
            else RetryCommand = new Command(() => GetAccrualDetails());
        }

        /// <summary>
        /// Uses the first accrual balance and the hours of the first day only, not TotalHours.
        /// Missing accruals leave both balances at zero. So does any exception, such as an empty
        /// TimeOffDays being indexed.
        /// </summary>
        private void SetEmployeeBalances()
        {
            try
            {
                if (TimeOffAccrualsData == null || TimeOffAccrualsData.Balances == null || TimeOffAccrualsData.Balances.Length == 0)
                {
                    AvailableBalance = 0;
                    NewBalance = 0;
                }
                else if (TimeOffAccrualsData.Balances[0] != null && TimeOffDays[0] != null)
                {
                    AvailableBalance = (double)TimeOffAccrualsData.Balances[0].AvailableBalance;
                    NewBalance = (double)(TimeOffAccrualsData.Balances[0].AvailableBalance - TimeOffDays[0] .Hours);
                }
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                AvailableBalance = 0;
                NewBalance = 0;
            }
        }

        /// <summary>
        /// Puts the balances area into its loading state, then subscribes
        /// EmployeeTimeOffBalancesLoader to the balances observable for the employee in
        /// TimeOffParams. The catch blocks see only exceptions thrown while creating the service or
        /// subscribing, not later load failures.
        /// </summary>
        private void GetAccrualDetails()
        {
            NewTORRefreshObj.DataRefresh = false;
            NewTORRefreshObj.IsNoRecordsTextVisible = true;
            HasTimeOffDetailsData = false;

            try
            {
                ServiceFactory.CreateTimeOffService()
                    .GetTimeOffAccrualBalancesObservable(Util.Instance.SelectedClient.ClientId,
                        _timeOffParams.EmployeeInfo.EmployeeUid, 6)
                    .Subscribe(new EmployeeTimeOffBalancesLoader(this));
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                HandleError(ex);
            }
        }

        /// <summary>
        /// Replaces _schedules with the employee's shifts from the calendar service. The list is
        /// cleared only after the call returns, so a failed call keeps the earlier contents. If a
        /// conversion fails partway, the shifts added so far stay. Either failure sets
        /// IsScheduleFetchFailed, which makes BuildDayDisplay show a toast.
        /// </summary>
        private async Task GetScheduleDetails()
        {
            NewTORRefreshObj.DataRefresh = false;
            NewTORRefreshObj.IsNoRecordsTextVisible = true;
            HasTimeOffDetailsData = false;

            try
            {
                List<ScheduleModel> result = await ServiceFactory.CreateCalendarService()
                .GetWorkScheduleObservable(Util.Instance.SelectedClient.ClientId, _timeOffParams.EmployeeInfo.EmployeeUid);
                IsScheduleFetchFailed = false;
                _schedules.Clear();

                if(result.Any())
                {
                    result.ForEach(e => _schedules.AddRange(TransformScheduleToCalendarSchedule(e)));
                }
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                IsScheduleFetchFailed = true;
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                IsScheduleFetchFailed = true;               
            }         
        }

        /// <summary>
        /// Produces one "Shift" event per shift of the day. The nullable Date is cast directly, and
        /// shift times go through DateTime.Parse with the current culture. A missing date or an
        /// unreadable time therefore throws, which GetScheduleDetails treats as a failed fetch.
        /// </summary>
        private List<UserCalendarEventModel> TransformScheduleToCalendarSchedule(ScheduleModel scheduleModel)
        {
                return scheduleModel.Shifts.Select(shift => new UserCalendarEventModel()
                {
                    EventType = "Shift",
                    CalendarDate = (DateTime)scheduleModel.Date,
                    StartTime = DateTime.Parse(shift.StartTime),
                    EndTime = DateTime.Parse(shift.EndTime),
                    TotalWorkHours = shift.TotalWorkHoursConverted,
                    EventDescription = shift.Label
                }).ToList();
        }

        /// <summary>
        /// Applies a balances result on the main thread. Null or empty balances show the no-data
        /// state and leave TimeOffAccrualsData and HasTimeOffDetailsData unchanged. Only a
        /// non-empty result is stored and announced through AccrualsLoaded.
        /// </summary>
        public void LoadTimeOffBalances(TimeOffAccrualModel accruals)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    NewTORRefreshObj.IsNoRecordsTextVisible = false;

                    if (accruals == null || accruals.Balances == null)
                    {
                        NewTORRefreshObj.IsNoRecordsTextVisible = true;
                        NewTORRefreshObj.IsNoDataFound = true;
                        return;
                    }
                    if (!accruals.Balances.Any())
                    {
                        NewTORRefreshObj.IsNoRecordsTextVisible = true;
                        NewTORRefreshObj.IsNoDataFound = true;
                        return;
                    }

                    TimeOffAccrualsData = accruals;
                    HasTimeOffDetailsData = true;
                    AccrualsLoaded?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception exc)
                {
                    HandleError(exc);
                }
            });
        }

        /// <summary>
        /// Because this is async void, failures must be handled inside it; the try covers
        /// everything after the empty-list check. The finally block hides the activity indicator
        /// and logs the tracking event, even after an error.
        /// </summary>
        private async void SubmitRequest()
        {
            if (!_requestDays.Any()) return;
            
            try
            {
                _activityIndicator?.ShowActivityIndicator();

                // For every day of Time Off being requested, take global IsPartial & Start & End Times and store it to each day of the Time Off request.
                foreach (var day in TimeOffDays)
                {
                    // Days are matched by calendar date, not by reference. A day in TimeOffDays
                    // with no match in _requestDays is ignored.
                    var repeatedDate = _requestDays.Where(x => x.Date.Date == day.Date.Date).FirstOrDefault();                    
                    var isDayPartial = day.IsPartial.GetValueOrDefault();
                    if (repeatedDate != null)
                    {
                        repeatedDate.IsPartial = isDayPartial;
                        if (isDayPartial)
                        {
                            // Partial times become absolute DateTimes on that day. An end span
                            // earlier than the start rolls to the next day, so 22:00 to 06:00 ends
                            // at 06:00 on the following date.
                            var selectedDate = new DateTime(day.Date.Year, day.Date.Month, day.Date.Day, 0, 0, 0);
                            repeatedDate.StartTime = selectedDate.Add(day.StartTimeSpan);
                            if(day.EndTimeSpan < day.StartTimeSpan)
                                repeatedDate.EndTime = repeatedDate.StartTime.Value.Date.AddDays(1).Add(day.EndTimeSpan);
                            else repeatedDate.EndTime = repeatedDate.StartTime.Value.Date.Add(day.EndTimeSpan);
                        }
                        else
                        {
                            // Full days are sent with no start or end time.
                            repeatedDate.StartTime = null;
                            repeatedDate.EndTime = null;
                        }
                    }
                }

                // TimeOffType is sent as the benefit code. The employee is the selected client's
                // own employee id in the TimeOff feature and the employee from TimeOffParams
                // otherwise.
                var requestData = new NewTimeOffRequest
                {
                    BenefitCode = TimeOffType,
                    BenefitId = BenefitId,
                    ClientId = Util.Instance.SelectedClient.ClientId,
                    Comment = Comment,
                    EmployeeId = (_timeOffParams.Feature == AppConstants.AppFeature.TimeOff) ? Util.Instance.SelectedClient.EmployeeUid.Value : _timeOffParams.EmployeeInfo.EmployeeUid,
                    Days = _requestDays
                };
                
                var serviceResponse = await ServiceFactory.CreateTimeOffService()
                .PostNewTimeOffRequest(Util.Instance.AccessPermissions.HasViewEmployeeNewAccruals, requestData);
                
                if (serviceResponse.StatusCode == HttpStatusCode.OK)
                {
                    // ManagerRecordedAbsence is set on success in every feature, and the sender
                    // "Add" tells ActionCompleted handlers which action finished.
                    Util.Instance.ManagerRecordedAbsence = true;
                    ActionCompleted?.Invoke("Add", EventArgs.Empty);
                }
                else
                    HandleError(serviceResponse.StatusCode, await serviceResponse.Content.ReadAsStringAsync());
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            finally
            {
                _activityIndicator?.HideActivityIndicator();
                Logger.TrackEvent(_timeOffParams.Feature == AppConstants.AppFeature.TimeOff ? "User Requested New TimeOff" : "Manager Recorded Absence");
            }
        }

        /// <summary>
        /// Follows the same flow as SubmitRequest with three differences. Partial times are both
        /// placed on the day's own date, with no next-day rollover. The employee is always the
        /// selected client's own id. The request id and status loaded in Initialize are sent back.
        /// A request id that is not a valid Guid throws inside the try and shows the generic error.
        /// </summary>
        private async void UpdateRequest()
        {
            if (!_requestDays.Any()) return;

            try
            {
                _activityIndicator?.ShowActivityIndicator();

                // For every day of Time Off being requested, take global IsPartial & Start & End Times and store it to each day of the Time Off request.
                foreach (var day in TimeOffDays)
                {
                    var repeatedDate = _requestDays.Where(x => x.Date.Date == day.Date.Date).FirstOrDefault();
                    var isDayPartial = day.IsPartial.GetValueOrDefault();
                    if (repeatedDate != null)
                    {
                        repeatedDate.IsPartial = isDayPartial;
                        if (isDayPartial)
                        {
                            repeatedDate.StartTime = day.Date.Add(day.StartTimeSpan);
                            repeatedDate.EndTime = day.Date.Add(day.EndTimeSpan);
                        }
                        else
                        {
                            repeatedDate.StartTime = null;
                            repeatedDate.EndTime = null;
                        }
                    }
                }

                var requestData = new UpdatedTimeOffRequest
                {
                    BenefitCode = TimeOffType,
                    BenefitId = BenefitId,
                    ClientId = Util.Instance.SelectedClient.ClientId,
                    Comment = Comment,
                    EmployeeId = Util.Instance.SelectedClient.EmployeeUid.Value,
                    Days = _requestDays,
                    TimeOffRequestId = new Guid(_timeOffRequestId),
                    Status = RequestDetails.Status
                };
                
                var serviceResponse = await ServiceFactory.CreateTimeOffService()
                    .UpdateNewTimeOffRequest(Util.Instance.AccessPermissions.HasViewEmployeeNewAccruals, requestData);

                if (serviceResponse.StatusCode == HttpStatusCode.OK)
                    ActionCompleted?.Invoke("Update", EventArgs.Empty);
                else
                    HandleError(serviceResponse.StatusCode, await serviceResponse.Content.ReadAsStringAsync());
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            finally
            {
                _activityIndicator?.HideActivityIndicator();
                Logger.TrackEvent("User Updated New TimeOff Request");
            }
        }

        /// <summary>
        /// Deletes the request by id for the selected client's own employee and reports "Delete"
        /// through ActionCompleted on success. Any other status shows an alert.
        /// </summary>
        private async void DeleteRequest()
        {
            try
            {
                _activityIndicator?.ShowActivityIndicator();
                var serviceResponse = await ServiceFactory.CreateTimeOffService()
                .DeleteTimeOffRequest(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value, _timeOffRequestId);
                
                if (serviceResponse.StatusCode == HttpStatusCode.OK)
                    ActionCompleted?.Invoke("Delete", EventArgs.Empty);
                else
                    HandleError(serviceResponse.StatusCode, await serviceResponse.Content.ReadAsStringAsync());
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            finally
            {
                _activityIndicator?.HideActivityIndicator();
                Logger.TrackEvent("User Removed New TimeOff Request");
            }
        }

        /// <summary>
        /// A 500 response gets the generic localized message. Any other non-OK status shows the
        /// response body text as it is.
        /// </summary>
        private void HandleError(HttpStatusCode statusCode, string errorMessage)
        {
            if (statusCode == HttpStatusCode.InternalServerError)
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            else AlertsHelper.DisplayAlert(ResourceHandler.GetControlValue("Error"), errorMessage, ResourceHandler.GetControlValue("AlertOk"));
        }

        /// <summary>
        /// Re-reads the typed hours of every day, not only the one that lost focus, then rebuilds
        /// the submit state, the total and the balance. _requestDays is replaced by a list over the
        /// same day objects, so later submits send these values.
        /// </summary>
        private void HandleHoursUnfocused(DateTime selectedDate)
        {
            BypassTimePickerRefresh = true;
            _requestDays = TimeOffDays.ToList();
            var invalidIndex = 0;
            foreach(var day in _requestDays)
            {
                // An empty, "0" or unreadable entry falls back to the day's default hours and is
                // rewritten in two-decimal form. For example, 7.5 is shown as "7.50".
                if (day.HoursFormatted.Value.Equals(string.Empty) || day.HoursFormatted.Value.Equals("0") || !Decimal.TryParse(day.HoursFormatted.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out var parsedHours))
                {
                    day.Hours = day.DefaultHours;
                    day.HoursFormatted.Value = day.Hours.ToString("#0.00");
                }
                else
                    day.Hours = parsedHours;
                
                if (!day.ValidateHours())
                    invalidIndex++;
            }
            // One invalid day is enough to disable submit.
            IsSubmitButtonEnabled = invalidIndex == 0;
            TotalHours = (double)TimeOffDays.Sum(x => x.Hours);
            // Recomputed from AvailableBalance: 40 available with days of 8 and 4.5 hours gives
            // TotalHours 12.5 and NewBalance 27.5.
            NewBalance = AvailableBalance - TotalHours;
        }

        /// <summary>
        /// Removes every day with the given date and recomputes the totals. For example, three
        /// 8-hour days with 40 available leave two days after one deletion: delete is still
        /// allowed, TotalHours is 16, NewBalance is 24 and DeletedDate is cleared again. When one
        /// day remains, DeletedDate stays set, RequestedDate takes that day's date and
        /// SingleDayRemaining is raised.
        /// </summary>
        private void HandleDayDeletion(DateTime selectedDate)
        {
            _requestDays = _requestDays.Where(t => t.Date.Date != selectedDate.Date).ToList();
            IsDeleteAllowed = _requestDays.Count > 1;
            // Holds the first invalid day, not a count; submit is enabled only when there is none.
            var inValidCount = _requestDays?.Where(e => !e.ValidateHours())?.FirstOrDefault();
            IsSubmitButtonEnabled = inValidCount == null;
            DeletedDate = selectedDate;
            TimeOffDays = new ObservableCollection<TimeOffRequestDay>(_requestDays);
            TotalHours = (double)TimeOffDays.Sum(x => x.Hours);
            NewBalance = AvailableBalance - TotalHours;

            if (!IsDeleteAllowed)
            {
                RequestedDate = _requestDays[0].Date;
                SingleDayRemaining?.Invoke(this, EventArgs.Empty);
            }
            else DeletedDate = default(DateTime?);
        }

        public void BuildDayDisplay()
        {
            // Chooses the source of _requestDays, then republishes it through TimeOffDays. Delete
            // is first allowed when the range spans more than one date, then denied again if fewer
            // than two days result.
            IsDeleteAllowed = FromDateValue.Date != ToDateValue.Date;
            // Reset before building, because GetSchedulesForDay only ever sets IsScheduleClashing
            // to true.
            IsScheduleClashing = false;

            if (IsNewRequest)
            {
                _requestDays = BuildDefaultDayList();
            }

            if (IsExistingRequest)
            {
                // For an existing request the checks run in order, and a later one overrides an
                // earlier one. Before loading, the server's days are used. After loading with no
                // pending deletion, the list is rebuilt from the date range. After loading with a
                // single-date range, only the server day on FromDateValue is kept, with TotalHours
                // taken from it, or a default list is built if the server has no day on that date.
                if (!IsExistingRequestLoaded) _requestDays = BuildRequestDayList();
                if (IsExistingRequestLoaded && !DeletedDate.HasValue) _requestDays = BuildDefaultDayList();
                if (IsExistingRequestLoaded && !IsDeleteAllowed)
                {
                    _requestDays = BuildRequestDayList().Where(t => t.Date.Date == FromDateValue.Date).ToList();
                    if (_requestDays.Count > 0)
                        TotalHours = (double)_requestDays[0].Hours;
                    else _requestDays = BuildDefaultDayList();
                }
            }

            TimeOffDays = new ObservableCollection<TimeOffRequestDay>(_requestDays);
            if (_requestDays.Count < 2) IsDeleteAllowed = false;

            // A toast warns that shifts could not be loaded; IsCurrentViewModal is true only
            // around the ShowToast call.
            if(IsScheduleFetchFailed)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Util.Instance.IsCurrentViewModal = true;
                    _toastInterface.ShowToast(ResourceHandler.GetControlValue("ScheduleLoadingError"), false);
                    Util.Instance.IsCurrentViewModal = false;
                });
            }
        }

        /// <summary>
        /// Creates one full day for each date from FromDateValue through ToDateValue inclusive,
        /// comparing dates only, and sets TotalHours to their sum. When no end date is selected,
        /// ToDateValue is overwritten with FromDateValue, giving exactly one day. The list is empty
        /// only if a selected ToDateValue falls before FromDateValue.
        /// </summary>
        private List<TimeOffRequestDay> BuildDefaultDayList()
        {
            double requestHours = 0;
            var defaultRequestDays = new List<TimeOffRequestDay>();
            var timeOffDate = FromDateValue;
            if(!IsToDateSelected) ToDateValue = FromDateValue;
            while (timeOffDate.Date <= ToDateValue.Date)
            {
                var timeOffDay = new TimeOffRequestDay();                
                timeOffDay.Date = timeOffDate;
                timeOffDay.StartTime = null;
                timeOffDay.EndTime = null;
                timeOffDay.IsPartial = false;
                timeOffDay.Minutes = 0;
                timeOffDay.Schedules = new List<TimeOffRequestDay.ScheduleInfo>();
                // Times are null and IsPartial is false, so in the ManageTimeOff feature every
                // shift on this date counts as impacted.
                timeOffDay.Schedules = GetSchedulesForDay(timeOffDay.Date, timeOffDay.StartTime, timeOffDay.EndTime, timeOffDay.IsPartial.Value);
                
                if (timeOffDay.Schedules.Any())
                {
                    // A scheduled day takes its default times from the first shift and its hours
                    // from the sum of all shifts' work hours; shifts of 4 and 3.5 hours give 7.5.
                    timeOffDay.DefaultStartTimeSpan = timeOffDay.StartTimeSpan = DateTimeHelper.GetTimeSpan(timeOffDay.Schedules[0].StartTime, true);
                    timeOffDay.DefaultEndTimeSpan = timeOffDay.EndTimeSpan = DateTimeHelper.GetTimeSpan(timeOffDay.Schedules[0].EndTime, false);
                    timeOffDay.Schedules.ForEach(e => { timeOffDay.TotalWorkHours += e.TotalWorkHours; });
                    timeOffDay.DefaultHours = timeOffDay.Hours = timeOffDay.TotalWorkHours;
                    timeOffDay.HasScheduleOnDay = true;
                }
                else
                {
                    // Without shifts, the times come from DateTimeHelper's defaults for a null
                    // time, and the hours are the whole-hour part of the span, so 8 hours 30
                    // minutes would give 8.
                    timeOffDay.DefaultStartTimeSpan = timeOffDay.StartTimeSpan = DateTimeHelper.GetTimeSpan(null, true);
                    timeOffDay.DefaultEndTimeSpan = timeOffDay.EndTimeSpan = DateTimeHelper.GetTimeSpan(null, false);
                    timeOffDay.DefaultHours = timeOffDay.Hours = (timeOffDay.Date.Date.Add(timeOffDay.EndTimeSpan) - timeOffDay.Date.Date.Add(timeOffDay.StartTimeSpan)).Hours;
                    timeOffDay.HasScheduleOnDay = false;
                }
                requestHours += (double)timeOffDay.Hours;
                defaultRequestDays.Add(timeOffDay);
                timeOffDate = timeOffDate.AddDays(1);
            }

            TotalHours = requestHours;
            return defaultRequestDays;
        }

        /// <summary>
        /// Sets IsScheduleClashing to whether any day has at least one impacted shift, stopping at
        /// the first such day. In the TimeOff feature it returns without touching the flag.
        /// </summary>
        public void CheckForConflictsAcrossRequest()
        {
            if (_timeOffParams.Feature == AppConstants.AppFeature.TimeOff)
                return;
            var isDayImpacted = 0;
            foreach (var item in TimeOffDays)
            {
                if(item.Schedules.Any())
                {
                    if (item.Schedules.FindAll(x => x.IsImpactedByTimeOff).Count > 0)
                    {
                        isDayImpacted++;
                        break;
                    }
                }
            }
            IsScheduleClashing = isDayImpacted > 0;
        }

        /// <summary>
        /// Copies the loaded request's days into new day objects, keeping the server's hours and
        /// times, and sets TotalHours to their sum. DefaultHours, used when a day switches back to
        /// full, is the sum of that date's shift hours, or 8 when the date has no shift. The day
        /// matching DeletedDate, if set, is left out of both the list and the total.
        /// </summary>
        private List<TimeOffRequestDay> BuildRequestDayList()
        {
            double requestHours = 0;
            var tempRequestDays = new List<TimeOffRequestDay>();
            foreach (var timeOffDateDetail in RequestDetails.Days)
            {
                var tempTimeOffDay = new TimeOffRequestDay();
                tempTimeOffDay.StartTime = timeOffDateDetail.StartTime;
                tempTimeOffDay.EndTime = timeOffDateDetail.EndTime;
                tempTimeOffDay.Minutes = 0;
                tempTimeOffDay.IsPartial = timeOffDateDetail.IsPartial;
                tempTimeOffDay.Date = timeOffDateDetail.Date;
                tempTimeOffDay.Hours = timeOffDateDetail.Hours;
                tempTimeOffDay.Schedules = new List<TimeOffRequestDay.ScheduleInfo>();
                tempTimeOffDay.DefaultStartTimeSpan = tempTimeOffDay.StartTimeSpan = DateTimeHelper.GetTimeSpan(tempTimeOffDay.StartTime, true);
                tempTimeOffDay.DefaultEndTimeSpan = tempTimeOffDay.EndTimeSpan = DateTimeHelper.GetTimeSpan(tempTimeOffDay.EndTime, false);
                // IsPartial.Value throws if the server day has no IsPartial value.
                tempTimeOffDay.Schedules = GetSchedulesForDay(timeOffDateDetail.Date, tempTimeOffDay.StartTime, tempTimeOffDay.EndTime, tempTimeOffDay.IsPartial.Value);
                
                if (tempTimeOffDay.Schedules.Any())
                {
                    tempTimeOffDay.HasScheduleOnDay = true;
                    tempTimeOffDay.Schedules.ForEach(e => { tempTimeOffDay.TotalWorkHours += e.TotalWorkHours; });
                    tempTimeOffDay.DefaultHours = tempTimeOffDay.TotalWorkHours;
                }
                else
                {
                    tempTimeOffDay.HasScheduleOnDay = false;
                    tempTimeOffDay.DefaultHours = 8.00m;
                }

                if (DeletedDate.HasValue)
                {
                    if (timeOffDateDetail.Date != DeletedDate.GetValueOrDefault().Date)
                    {
                        requestHours += (double)timeOffDateDetail.Hours;
                        tempRequestDays.Add(tempTimeOffDay);
                    }
                }
                else
                {
                    requestHours += (double)timeOffDateDetail.Hours;
                    tempRequestDays.Add(tempTimeOffDay);
                }
            }
            TotalHours = requestHours;
            return tempRequestDays;
        }

        /// <summary>
        /// Turns the cached shifts whose CalendarDate equals the date's midnight into ScheduleInfo
        /// entries. In the ManageTimeOff feature a shift is impacted unless the request is partial
        /// and its times do not overlap. Time off from 08:00 to 12:00 against a 13:00 to 17:00
        /// shift gives 12:00 &lt;= 13:00, so the shift is not impacted, while 08:00 to 14:00
        /// overlaps it. In other features the flag stays as a new ScheduleInfo has it.
        /// </summary>
        private List<TimeOffRequestDay.ScheduleInfo> GetSchedulesForDay(DateTime selectedDate, DateTime? startTime, DateTime? endTime, bool isPartial)
        {
            var dayList = _schedules?.Where(x => x.CalendarDate == selectedDate.Date);
            if (dayList == null || !dayList.Any())
            {
                return new List<TimeOffRequestDay.ScheduleInfo>();
            }
            var schedulesForDate = new List<TimeOffRequestDay.ScheduleInfo>();
            var newScheduleInfo = new TimeOffRequestDay.ScheduleInfo();
            var isSelectedStartTime = DateTimeHelper.GetTimeSpan(startTime, true);
            var isSelectedEndTime = DateTimeHelper.GetTimeSpan(endTime, false);

            foreach (var schedule in dayList)
            {
                if (_timeOffParams.Feature == AppConstants.AppFeature.ManageTimeOff)
                {
                    newScheduleInfo.IsImpactedByTimeOff = true;
                    if (isPartial)
                    {
                        var isShiftStart = DateTimeHelper.GetTimeSpan(new DateTime?(schedule.StartTime), true);
                        var isShiftEnd = DateTimeHelper.GetTimeSpan(new DateTime?(schedule.EndTime), false);

                        if (isSelectedEndTime <= isShiftStart || isSelectedStartTime >= isShiftEnd)
                        {
                            newScheduleInfo.IsImpactedByTimeOff = false;
                        }
                    }    
                }
                // Any impacted shift sets IsScheduleClashing; this method never clears it.
                if (newScheduleInfo.IsImpactedByTimeOff) IsScheduleClashing = true;
                newScheduleInfo.StartTime = schedule.StartTime;
                newScheduleInfo.EndTime = schedule.EndTime;
                newScheduleInfo.TotalWorkHours = schedule.TotalWorkHours;
                newScheduleInfo.Times = schedule.EventData;
                // The label is the total followed by lblHours above 1 and lblHoursLower at 1 or
                // below, so a 1-hour shift uses lblHoursLower.
                newScheduleInfo.Hours =string.Format("{0} {1}",newScheduleInfo.TotalWorkHours.ToString(), newScheduleInfo.TotalWorkHours > 1 ? ResourceHandler.GetPropertyValue("lblHours") : ResourceHandler.GetPropertyValue("lblHoursLower"));
                schedulesForDate.Add(newScheduleInfo);
                // A fresh object for the next shift, so entries already added are not overwritten.
                newScheduleInfo = new TimeOffRequestDay.ScheduleInfo();
            }
            return schedulesForDate;
        }

        /// <summary>
        /// Shows the loading state, then subscribes TimeOffRequestDetailsLoader for the selected
        /// client's own employee. The last argument passes whether the user has either scheduling
        /// permission.
        /// </summary>
        public void LoadRequestDetails(string timeOffRequestId)
        {
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            HasTimeOffDetailsData = false;

            try
            {
                var boolean = Util.Instance.AccessPermissions.HasPerformSchedule || Util.Instance.AccessPermissions.HasZallariaScheduling;
                ServiceFactory.CreateTimeOffService()
                    .GetNewTimeOffRequestDetailsObservable(timeOffRequestId,Util.Instance.SelectedClient.ClientId,Util.Instance.SelectedClient.EmployeeUid.Value, boolean)
                    .Subscribe(new TimeOffRequestDetailsLoader(this));
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                HandleError(ex);
            }
        }
        
        /// <summary>
        /// Null data shows the no-data state and leaves RequestDetails unchanged. Otherwise it
        /// stores the details, copies the benefit code and id, and shows the text of the last
        /// comment, or an empty string when there are none. It then raises RequestLoaded; no day
        /// list is built here.
        /// </summary>
        public void Initialize(TimeOffRequestDetails data)
        {
            if (data == null)
            {
                RefreshObj.IsNoDataFound = true;
                return;
            }

            RefreshObj.IsNoRecordsTextVisible = false;
            RequestDetails = data;
            TimeOffType = RequestDetails.BenefitCode;
            BenefitId = RequestDetails.BenefitId;
            Comment = RequestDetails.Comments.Any() ? RequestDetails.Comments[RequestDetails.Comments.Length - 1].Comment : string.Empty;
            HasTimeOffDetailsData = true;
            RequestLoaded?.Invoke(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// Switches the details area to its retry state: details hidden, the no-records text off
        /// and DataRefresh on.
        /// </summary>
        public void HandleError(Exception exc)
        {
            HasTimeOffDetailsData = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// Applies the same retry state to the balances area through NewTORRefreshObj.
        /// </summary>
        public void HandleTimeOffBalancesError(Exception ex)
        {
            HasTimeOffDetailsData = false;
            NewTORRefreshObj.IsNoRecordsTextVisible = false;
            NewTORRefreshObj.DataRefresh = true;
        }
    }
}
