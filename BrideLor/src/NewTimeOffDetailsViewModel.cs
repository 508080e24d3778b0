/*
 * Drives a time-off request details screen: it loads one request for the selected client and
 * employee, fills bound properties with a status date, a request date, per-day hours and scheduled
 * shifts, and lets the user delete a pending request or cancel an approved one. Loading goes
 * through an observable from the time-off service whose subscriber, TimeOffRequestDetailsLoader,
 * passes a result to Initialize and a failure to HandleError. Initialize copies the schedules into
 * _schedules before the day list is built from them. A successful delete or cancel marks the
 * calendar dirty and raises DataUpdated; failures show localized alerts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.Calendar;
using BrideLor.Models.ManageTimeOff;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Models.TimeOff;
using BrideLor.Services;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace BrideLor
{
    public class NewTimeOffDetailsViewModel : ViewModelBase, IObservableDataHandler<TimeOffRequestDetails>
    {
        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// Set once by the constructor; its request id drives loading, deleting and canceling, and
        /// its date string or calendar event drives TORDate.
        /// </summary>
        private readonly NewTimeOffDetailsParams _detailsParams;

        private List<TimeOffRequestDay> _requestDays;
        private RefreshObject _refreshObj;
        private TimeOffRequestDetails _timeOffRequestDetails;
        private bool _hasTimeOffDetailsData;
        private string _statusUpdateDate;
        private string _note;
        private string _torDate;
        /// <summary>
        /// Sent as the cancel comment when Note is empty or whitespace.
        /// </summary>
        private const string DEFAULT_CANCEL_RESPONSE = "This request has been canceled";
        private const string NEWTIMEOFF_DATEFORMAT = "dddd, MMM dd";
        private bool _isDayListDisplayed;
        private ObservableCollection<TimeOffRequestDay> _timeOffDays;
        private bool _hasSchedulePriv;
        /// <summary>
        /// Copied from the loaded details in Initialize and read by GetSchedulesForDay, which
        /// treats null as no schedule on any day.
        /// </summary>
        private List<ScheduleModel> _schedules;
        private double _totalHours;
        private bool _hasScheduleFetchFailed;

        public RefreshObject RefreshObj
        {
            get { return _refreshObj; }
            private set
            {
                _refreshObj = value;
                OnPropertyChanged("RefreshObj");
            }
        }

        public bool HasTimeOffDetailsData
        {
            get { return _hasTimeOffDetailsData; }
            set
            {
                _hasTimeOffDetailsData = value;
                OnPropertyChanged("HasTimeOffDetailsData");
            }
        }

        public TimeOffRequestDetails TimeOffRequestDetails
        {
            get { return _timeOffRequestDetails; }
            set
            {
                _timeOffRequestDetails = value;
                OnPropertyChanged("TimeOffRequestDetails");
            }
        }

        public string StatusUpdateDate
        {
            get { return _statusUpdateDate; }
            set
            {
                _statusUpdateDate = value;
                OnPropertyChanged("StatusUpdateDate");
            }
        }

        public string Note
        {
            get { return _note; }
            set
            {
                _note = value;
                OnPropertyChanged("Note");
            }
        }

        public string TORDate
        {
            get { return _torDate; }
            set
            {
                _torDate = value;
                OnPropertyChanged("TORDate");
            }
        }

        public bool IsDayListDisplayed
        {
            get { return _isDayListDisplayed; }
            set
            {
                _isDayListDisplayed = value;
                OnPropertyChanged("IsDayListDisplayed");
            }
        }

        public ObservableCollection<TimeOffRequestDay> TimeOffDays
        {
            get { return _timeOffDays; }
            set
            {
                _timeOffDays = value;
                OnPropertyChanged("TimeOffDays");
            }
        }

        public bool HasSchedulePriv
        {
            get { return _hasSchedulePriv; }
            set
            {
                _hasSchedulePriv = value;
                OnPropertyChanged("HasSchedulePriv");
            }
        }

        public double TotalHours
        {
            get { return _totalHours; }
            set
            {
                _totalHours = value;
                OnPropertyChanged("TotalHours");
            }
        }

        public bool HasScheduleFetchFailed
        {
            get { return _hasScheduleFetchFailed; }
            set
            {
                _hasScheduleFetchFailed = value;
                OnPropertyChanged("HasScheduleFetchFailed");
            }
        }

        public ICommand UpdateTimeOffRequestCommand { get; private set; }
        /// <summary>
        /// Raised after a successful delete or cancel with the string "PendingTOR" or "ApprovedTOR"
        /// as sender, not this view model, so handlers can tell which action finished.
        /// </summary>
        public EventHandler DataUpdated { get; set; }
        public ICommand RetryCommand { get; private set; }

        public NewTimeOffDetailsViewModel(NewTimeOffDetailsParams detailsParams)
        {
            _detailsParams = detailsParams;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // Computed before SetupVM runs, because LoadTORDetails passes this flag to the service
            // when requesting details.
            HasSchedulePriv = Util.Instance.AccessPermissions.HasPerformSchedule || Util.Instance.AccessPermissions.HasZallariaScheduling;
            HasScheduleFetchFailed = false;
            IsDayListDisplayed = true;
            SetupVM();
        }

        private void SetupVM()
        {
            // Must exist before LoadTORDetails runs, since that method sets its flags at once.
            RefreshObj = new RefreshObject();
            UpdateTimeOffRequestCommand = new Command(() => ProcessUpdateTimeOffRequest());
            // Retry reruns the same load, which resets the refresh flags and subscribes again.
            RetryCommand = new Command(LoadTORDetails);
            LoadTORDetails();
        }

        private void ProcessUpdateTimeOffRequest()
        {
            // Checked first so no confirmation is shown while offline.
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                BrideLorMainApp.DisplayNetworkError();
                return;
            }
            // Needs the details already set by Initialize; any status other than Pending or
            // Approved makes the command do nothing.
            switch (_timeOffRequestDetails.Status)
            {
                case "Pending":
                    AlertsHelper.DisplayQuestionWithDictionaryData("lblDeleteRequest", "lblDeleteConfirmation", "lblDeleteRequest", "lblNevermind", async delete =>
                    {
                        if (!delete) return;
                        await DeletePendingTimeOffRequest();
                    });
                    break;
                case "Approved":
                    AlertsHelper.DisplayQuestionWithDictionaryData("lblCancelRequest", "lblCancelConfirmation", "lblCancelRequest", "lblNevermind", async cancel =>
                    {
                        if (!cancel) return;
                        await CancelApprovedTimeOffRequest();
                    });
                    break;
            }
        }

        /// <summary>
        /// Deletes by client, employee and request id; the confirmation callback awaits it, so the
        /// alert shown follows the server reply.
        /// </summary>
        private async Task DeletePendingTimeOffRequest()
        {
            // The indicator is shown through the main thread, and each outcome below hides it
            // again.
            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator?.ShowActivityIndicator();
            });

            try
            {
                var timeOffService = ServiceFactory.CreateTimeOffService();
                // With a null employee id no request is sent; otherwise the id is cast to long for
                // the service call.
                if (Util.Instance.SelectedClient.EmployeeUid != null)
                {
                    HttpResponseMessage apiResponse = await timeOffService.DeleteTimeOffRequest(
                        Util.Instance.SelectedClient.ClientId,
                        (long)Util.Instance.SelectedClient.EmployeeUid,
                        _detailsParams.TimeOffRequestId);
                    _activityIndicator?.HideActivityIndicator();
                    switch (apiResponse.StatusCode)
                    {
                        // Success marks the calendar for reloading, logs the event and notifies
                        // listeners.
                        case HttpStatusCode.OK:
                            Util.Instance.IsCalendarDirty = true;
                            Logger.TrackEvent("User Removed New TimeOff Request");
                            DataUpdated?.Invoke("PendingTOR", EventArgs.Empty);
                            break;
                        // A NotFound reply gets the duplicate-request alert keys instead of the
                        // generic error.
                        case HttpStatusCode.NotFound:
                            AlertsHelper.DisplayAlertWithDictionaryData("DuplicateRequest", "CancelPTORequestExists", "AlertOk", null);
                            break;
                        default:
                            AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk", null);
                            break;
                    }
                }
            }
            catch (AppNetworkError ex)
            {
                // Network failures get the connection alert; this catch must come before the
                // general one, since C# rejects a catch placed after one for a base type.
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk", null);
            }
        }

        /// <summary>
        /// Unlike deletion, this sends an UpdateTimeOffRequestModel with status Canceled and needs
        /// no employee id.
        /// </summary>
        private async Task CancelApprovedTimeOffRequest()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator?.ShowActivityIndicator();
            });

            try
            {
                // Guid.Parse throws FormatException for an id that is not a GUID, which lands in
                // the general catch and shows the unknown-error alert. A non-blank Note is
                // trimmed, so "  sick  " is sent as "sick".
                var model = new UpdateTimeOffRequestModel()
                {
                    TimeOffRequestId = Guid.Parse(_detailsParams.TimeOffRequestId),
                    Status = "Canceled",
                    Comment = string.IsNullOrWhiteSpace(Note) ? DEFAULT_CANCEL_RESPONSE : Note.Trim()
                };

                var timeOffService = ServiceFactory.CreateTimeOffService();
                HttpResponseMessage response = await timeOffService.CancelApprovedTimeOffRequest(model);
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        Util.Instance.IsCalendarDirty = true;
                        Logger.TrackEvent("User Canceled New TimeOff Request");
                        _activityIndicator?.HideActivityIndicator();
                        DataUpdated?.Invoke("ApprovedTOR", EventArgs.Empty);
                        break;
                    // NotAcceptable gets a cancel-specific alert; every branch hides the indicator
                    // itself.
                    case HttpStatusCode.NotAcceptable:
                        _activityIndicator?.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData("CancelPTOErrorTitle", "CancelPTOErrorMessage", "AlertOk", null);
                        break;
                    default:
                        _activityIndicator?.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk", null);
                        break;
                }
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk", null);
            }
        }

        private void LoadTORDetails()
        {
            // Flags are put in the loading state first; Initialize or HandleError later sets their
            // final values.
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            try
            {
                var service = ServiceFactory.CreateTimeOffService();
                // With a null employee id nothing is subscribed and the flags stay in the loading
                // state. Results arrive through the loader, so these catches only see exceptions
                // thrown while creating the service or subscribing.
                if (Util.Instance.SelectedClient.EmployeeUid != null)
                    service.GetNewTimeOffRequestDetailsObservable(
                            _detailsParams.TimeOffRequestId, Util.Instance.SelectedClient.ClientId,
                            (long)Util.Instance.SelectedClient.EmployeeUid, HasSchedulePriv)
                        .Subscribe(
                            new TimeOffRequestDetailsLoader(this));
            }
            catch (AppNetworkError exc)
            {
                Logger.ReportException(exc);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                HandleError(ex);
            }
        }
        
        /// <summary>
        /// Puts the screen into the retry state: no data, indicator hidden on the main thread,
        /// no-records text hidden and DataRefresh set. Called from the loader's OnError and from
        /// the catches in this class.
        /// </summary>
        public void HandleError(Exception exc)
        {
            HasTimeOffDetailsData = false;
            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator?.HideActivityIndicator();
            });
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }

        public void Initialize(TimeOffRequestDetails data)
        {
            // Everything that touches bound properties runs inside this main-thread callback, and
            // so do the catches, which see what it throws.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Cleared first so the view shows no details until every step below succeeds;
                    // a null result sets IsNoDataFound and leaves it false.
                    HasTimeOffDetailsData = false;
                    if (data == null)
                    {
                        RefreshObj.IsNoDataFound = true;
                        return;
                    }

                    TimeOffRequestDetails = data;
                    // Prefers the timestamp of the first comment whose source is "Reviewer", as a
                    // short date; otherwise the StatusUpdateDate string converted and formatted as
                    // MM/dd/yy in the app language; otherwise the PaycheckNotAvailable resource
                    // text.
                    StatusUpdateDate = _timeOffRequestDetails.Comments != null &&
                                      _timeOffRequestDetails.Comments.Any() &&
                                      _timeOffRequestDetails.Comments.FirstOrDefault(e => e.Source == "Reviewer") != null ?
                                      _timeOffRequestDetails.Comments.FirstOrDefault(e => e.Source == "Reviewer")?.TimeStamp.ToShortDateString() :
                                      (_timeOffRequestDetails.StatusUpdateDate != null
                                          ? Convert.ToDateTime(_timeOffRequestDetails.StatusUpdateDate).ToString("MM/dd/yy", new CultureInfo(BrideLorMainApp.Language))
                                          : ResourceHandler.GetControlValue("PaycheckNotAvailable"));
                    // A date string from the caller wins; otherwise the calendar event is
                    // formatted with the "dddd, MMM dd" pattern, start and end joined by "  -  "
                    // when they differ, or the start alone when they are equal. With neither,
                    // TORDate keeps its earlier value.
                    if (!string.IsNullOrWhiteSpace(_detailsParams.TORDate))
                    {
                        TORDate = _detailsParams.TORDate;
                    }
                    else if (_detailsParams.CalendarEvent != null)
                    {
                        TORDate = _detailsParams.CalendarEvent.StartTime != _detailsParams.CalendarEvent.EndTime ?
                            $"{_detailsParams.CalendarEvent.StartTime.ToString(NEWTIMEOFF_DATEFORMAT, new CultureInfo(BrideLorMainApp.Language))}  -  {_detailsParams.CalendarEvent.EndTime.ToString(NEWTIMEOFF_DATEFORMAT, new CultureInfo(BrideLorMainApp.Language))}" :
                            _detailsParams.CalendarEvent.StartTime.ToString(NEWTIMEOFF_DATEFORMAT, new CultureInfo(BrideLorMainApp.Language));
                    }

                    // Must be set before GetScheduleDetails, because GetSchedulesForDay looks
                    // shifts up in this list.
                    _schedules = TimeOffRequestDetails.Schedules?.ToList();

                    // GetScheduleDetails puts the flags back in the loading state, so the two
                    // assignments after it are what reveal the details; if it throws, the catch
                    // leaves the screen in the no-data state.
                    GetScheduleDetails();
                    RefreshObj.IsNoRecordsTextVisible = false;
                    HasTimeOffDetailsData = true;
                }
                catch (AppNetworkError exc)
                {
                    Logger.ReportException(exc);
                    BrideLorMainApp.DisplayNetworkError();
                }
                catch (Exception ex)
                {
                    Logger.ReportException(ex);
                    HandleError(ex);
                }
            });
        }

        private void GetScheduleDetails()
        {
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            HasTimeOffDetailsData = false;
            // The list is built first and then wrapped in a new ObservableCollection, so the view
            // gets one property change for the whole set.
            _requestDays = BuildRequestDayList();
            TimeOffDays = new ObservableCollection<TimeOffRequestDay>(_requestDays);
        }

        private List<TimeOffRequestDay> BuildRequestDayList()
        {
            // Sums each day's server hours into TotalHours: days of 8 and 4 hours give 12. An
            // empty Days list gives an empty list and 0.
            double totalHours = 0;

            List<TimeOffRequestDay> daysList = new List<TimeOffRequestDay>();
            foreach (TimeOffDay data in TimeOffRequestDetails.Days)
            {
                TimeOffRequestDay timeOffRequestDay = new TimeOffRequestDay();
                timeOffRequestDay.StartTime = data.StartTime;
                timeOffRequestDay.EndTime = data.EndTime;
                timeOffRequestDay.Minutes = 0;
                timeOffRequestDay.IsPartial = data.IsPartial;
                timeOffRequestDay.Date = data.Date;
                // Each day starts with Hours equal to DefaultHours and Minutes at zero.
                timeOffRequestDay.DefaultHours = timeOffRequestDay.Hours = data.Hours;
                timeOffRequestDay.Schedules = new List<TimeOffRequestDay.ScheduleInfo>();
                timeOffRequestDay.Schedules = GetSchedulesForDay(data.Date);
                // True when the schedule lookup for that date returns at least one shift.
                timeOffRequestDay.HasScheduleOnDay = timeOffRequestDay.Schedules.Any();

                totalHours = totalHours + (double)data.Hours;
                daysList.Add(timeOffRequestDay);
            }
            TotalHours = totalHours;

            return daysList;
        }

        private List<TimeOffRequestDay.ScheduleInfo> GetSchedulesForDay(DateTime selectedDate)
        {
            // Compares only the date part of selectedDate and takes the first match; a null
            // _schedules or no match gives an empty list.
            var schedule = _schedules?.FirstOrDefault(x => x.Date == selectedDate.Date);
            if (schedule == null)
            {
                return new List<TimeOffRequestDay.ScheduleInfo>();
            } 

            var scheduledShifts = new List<ShiftDetail>();
            // Null Shifts counts as no shifts, giving an empty result.
            if (schedule.Shifts != null)
            {
                scheduledShifts = new List<ShiftDetail>(schedule.Shifts);
            }

            var scheduleInfoList = new List<TimeOffRequestDay.ScheduleInfo>();
            // A fresh ScheduleInfo is made after each add so every entry is its own object;
            // reusing one would make all entries show the last shift.
            var info = new TimeOffRequestDay.ScheduleInfo();
            foreach (var shift in scheduledShifts)
            {
                // Shift times are strings parsed with DateTime.Parse; a time alone parses onto the
                // current date, so both ends fall on the same day.
                info.StartTime = DateTime.Parse(shift.StartTime);
                info.EndTime = DateTime.Parse(shift.EndTime);

                info.Times = $"{shift.StartTime} – {shift.EndTime}";
                var totalHours = (DateTime.Parse(shift.EndTime) - DateTime.Parse(shift.StartTime)).TotalHours;

                //handle overnight shifts
                if (DateTime.Parse(shift.EndTime) < DateTime.Parse(shift.StartTime))
                {
                    // An end before the start means the shift crosses midnight: "10:00 PM" to
                    // "6:00 AM" gives -16 hours directly, and adding a day to the end gives 8.
                    totalHours = (DateTime.Parse(shift.EndTime).AddDays(1) - DateTime.Parse(shift.StartTime)).TotalHours;
                }

                // Values above 1 use the lblHours text and values of 1 or less use lblHoursLower;
                // the number uses default formatting, so 7.5 hours shows as "7.5" under a
                // period-decimal culture.
                info.Hours = $"{totalHours.ToString()} {(totalHours > 1 ? ResourceHandler.GetPropertyValue("lblHours") : ResourceHandler.GetPropertyValue("lblHoursLower"))}";

                scheduleInfoList.Add(info);
                info = new TimeOffRequestDay.ScheduleInfo();
            }

            return scheduleInfoList;
        }
    }
}
