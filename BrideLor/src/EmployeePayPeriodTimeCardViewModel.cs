/*
 * Loads and shows one employee's time card for the current or previous pay period, and lets a
 * manager approve it. The constructor keeps the TimeCardInfo and builds a TimeCardDayInfo from it.
 * LoadTimeCardDetailsForEmployee fetches review details over HTTP and stores the matching period
 * in TimeCardDayInfo.PayPeriodReviewData. It then calls LoadData, which subscribes a nested
 * observer to the time card service. That observer passes each summary to Initialize, which flags
 * exception days and fills the bound properties, or passes a failure to HandleError.
 * PostTimeCardApproval posts the approval and sets refresh flags on the shared Util.Instance
 * object so that other screens reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Windows.Input;
using Newtonsoft.Json;
using Xamarin.Forms;
using System.Threading.Tasks;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.ManageTimeOff;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;

namespace BrideLor
{
    /// <summary>
    /// It implements IObservableDataHandler so that the nested PayPeriodTimeCardLoader can pass it
    /// fetched data through Initialize or a failure through HandleError. Every bound property
    /// raises OnPropertyChanged on each set, even when the new value equals the old one.
    /// </summary>
    public class EmployeePayPeriodTimeCardViewModel : ViewModelBase, IObservableDataHandler<TimeCardPayPeriodHourSummary>
    {
        #region Data Bound Fields

        /// <summary>
        /// This is resolved through DependencyService in the constructor. Every use goes through
        /// ?., so if no indicator is registered, showing and hiding it is skipped.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// The toast is shown after a successful approval, and the call there has no null check.
        /// </summary>
        private readonly IToast _toastInterface;
        /// <summary>
        /// This is read from Util.Instance in the constructor. Initialize compares each entry's
        /// PunchDateTime date with every day of the period, so a day with a missed punch request
        /// counts as critical.
        /// </summary>
        private List<PunchData> _missedPunchRequests;
        private TimeCardInfo _timeCardInfo;
        /// <summary>
        /// It is set once in the constructor, before any member reads _timeCardInfo. It supplies
        /// the employee uid, the names, IsCurrentPayPeriod and the review data used for loading and
        /// approval.
        /// </summary>
        public TimeCardInfo TimeCardInfo
        {
            get { return _timeCardInfo; }
            private set
            {
                _timeCardInfo = value;
                OnPropertyChanged(nameof(TimeCardInfo));
            }
        }

        private TimeCardDayInfo _timeCardDayInfo;
        /// <summary>
        /// It is built from TimeCardInfo. DaySelectionCommand writes its WorkDate,
        /// LoadTimeCardDetailsForEmployee replaces its PayPeriodReviewData, and Initialize updates
        /// the period start and end dates.
        /// </summary>
        public TimeCardDayInfo TimeCardDayInfo
        {
            get { return _timeCardDayInfo; }
            private set
            {
                _timeCardDayInfo = value;
                OnPropertyChanged(nameof(TimeCardDayInfo));
            }
        }

        private bool _hasException;
        public bool HasException
        {
            get { return _hasException; }
            private set
            {
                _hasException = value;
                OnPropertyChanged(nameof(HasException));
            }
        }

        private string _noRecordsText;

        /// <summary>
        /// LoadData sets the loading message here, and Initialize replaces it with the no-records
        /// message when the service returns null.
        /// </summary>
        public string NoRecordsText
        {
            get => _noRecordsText;
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged(nameof(NoRecordsText));
            }
        }

        private RefreshObject _refreshObj;

        /// <summary>
        /// Its flags mark three states. While loading, DataRefresh is false and
        /// IsNoRecordsTextVisible is true. Once loaded, IsNoRecordsTextVisible is false. On error,
        /// IsNoRecordsTextVisible is false and DataRefresh is true. ErrorText is fixed in the
        /// constructor.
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

        private IEnumerable<CurrentTimeCardHoursOneDay> _payPeriodDailyData;
        public IEnumerable<CurrentTimeCardHoursOneDay> PayPeriodDailyData
        {
            get => _payPeriodDailyData;
            set
            {
                _payPeriodDailyData = value;
                OnPropertyChanged(nameof(PayPeriodDailyData));
            }
        }

        private IEnumerable<WorkedHour> _payPeriodEarningCodeData;
        public IEnumerable<WorkedHour> PayPeriodEarningCodeData
        {
            get => _payPeriodEarningCodeData;
            set
            {
                _payPeriodEarningCodeData = value;
                OnPropertyChanged(nameof(PayPeriodEarningCodeData));
            }
        }

        private string _payPeriodDatesText;
        public string PayPeriodDatesText
        {
            get => _payPeriodDatesText;
            set
            {
                _payPeriodDatesText = value;
                OnPropertyChanged(nameof(PayPeriodDatesText));
            }
        }

        private string _thisPeriodEndsInDays;
        public string ThisPeriodEndsInDays
        {
            get => _thisPeriodEndsInDays;
            set
            {
                _thisPeriodEndsInDays = value;
                OnPropertyChanged(nameof(ThisPeriodEndsInDays));
            }
        }

        private string _scheduledHoursText;

        public string ScheduledHoursText
        {
            get => _scheduledHoursText;
            set
            {
                _scheduledHoursText = value;
                OnPropertyChanged(nameof(ScheduledHoursText));
            }
        }
        
        private string _scheduledHoursValue;

        public string ScheduledHoursValue
        {
            get => _scheduledHoursValue;
            set
            {
                _scheduledHoursValue = value;
                OnPropertyChanged(nameof(ScheduledHoursValue));
            }
        }

        private string _workedHoursText;

        public string WorkedHoursText
        {
            get => _workedHoursText;
            set
            {
                _workedHoursText = value;
                OnPropertyChanged(nameof(WorkedHoursText));
            }
        }
        
        private string _workedHoursValue;

        public string WorkedHoursValue
        {
            get => _workedHoursValue;
            set
            {
                _workedHoursValue = value;
                OnPropertyChanged(nameof(WorkedHoursValue));
            }
        }

        private bool _hasPayPeriodData;

        /// <summary>
        /// This is false at construction and after HandleError. Initialize sets it to true as soon
        /// as it runs, even when the summary is null.
        /// </summary>
        public bool HasPayPeriodData
        {
            get => _hasPayPeriodData;
            set
            {
                _hasPayPeriodData = value;
                OnPropertyChanged(nameof(HasPayPeriodData));
            }
        }

        private string _timeCardExceptionMessage;
        public string TimeCardExceptionMessage
        {
            get => _timeCardExceptionMessage;
            set
            {
                _timeCardExceptionMessage = value;
                OnPropertyChanged(nameof(TimeCardExceptionMessage));
            }
        }

        private string _employeeName;
        public string EmployeeName
        {
            get => _employeeName;
            set
            {
                _employeeName = value;
                OnPropertyChanged(nameof(EmployeeName));
            }
        }

        private IEnumerable<TimeOffRequestSummary> _ptoList;
        public IEnumerable<TimeOffRequestSummary> PTOList
        {
            get => _ptoList;
            set
            {
                _ptoList = value;
                OnPropertyChanged(nameof(PTOList));
            }
        }

        private string _pendingPTOMessage;
        public string PendingPTOMessage
        {
            get => _pendingPTOMessage;
            set
            {
                _pendingPTOMessage = value;
                OnPropertyChanged(nameof(PendingPTOMessage));
            }
        }

        /// <summary>
        /// This is true when the review data reports one or more critical exceptions. It is set
        /// both after the details load and again in Initialize.
        /// </summary>
        private bool _isCriticalExceptionMessageVisible;
        public bool IsCriticalExceptionMessageVisible
        {
            get => _isCriticalExceptionMessageVisible;
            set
            {
                _isCriticalExceptionMessageVisible = value;
                OnPropertyChanged(nameof(IsCriticalExceptionMessageVisible));
            }
        }

        /// <summary>
        /// This is true when the review data reports one or more time off requests. It is set in
        /// the same two places as the critical exception flag.
        /// </summary>
        private bool _isPendingPTOMessageVisible;
        public bool IsPendingPTOMessageVisible
        {
            get => _isPendingPTOMessageVisible;
            set
            {
                _isPendingPTOMessageVisible = value;
                OnPropertyChanged(nameof(IsPendingPTOMessageVisible));
            }
        }

        /// <summary>
        /// This comes from the review data on each load. A successful approval forces it to false,
        /// so approval stays disabled until the next load.
        /// </summary>
        private bool _isTimeCardApprovalEnabled;
        public bool IsTimeCardApprovalEnabled
        {
            get => _isTimeCardApprovalEnabled;
            set
            {
                _isTimeCardApprovalEnabled = value;
                OnPropertyChanged(nameof(IsTimeCardApprovalEnabled));
            }
        }

        /// <summary>
        /// This starts as the review data's post-approval response, or an empty object when that is
        /// null. It is reset to empty when the details reload and replaced by the server's response
        /// after an approval.
        /// </summary>
        private TimeCardApprovalResponse _timeCardApprovalPostDetailsData;
        public TimeCardApprovalResponse TimeCardApprovalPostDetailsData
        {
            get => _timeCardApprovalPostDetailsData;
            set
            {
                _timeCardApprovalPostDetailsData = value;
                OnPropertyChanged(nameof(TimeCardApprovalPostDetailsData));
            }
        }

        private string _approvalVerbiage;
        public string ApprovalVerbiage
        {
            get => _approvalVerbiage;
            set
            {
                _approvalVerbiage = value;
                OnPropertyChanged(nameof(ApprovalVerbiage));
            }
        }

        /// <summary>
        /// This is copied from the review data both after the details load and in Initialize.
        /// </summary>
        private List<TimeCardApprovalData> _timeCardApprovalHistory;
        public List<TimeCardApprovalData> TimeCardApprovalHistory
        {
            get => _timeCardApprovalHistory;
            set
            {
                _timeCardApprovalHistory = value;
                OnPropertyChanged(nameof(TimeCardApprovalHistory));
            }
        }

        public ICommand DaySelectionCommand { get; private set; }
        #endregion

        #region Event Handlesrs
        /// <summary>
        /// Handler to fire event when a user selects a date
        /// </summary>
        public EventHandler DaySelected { get; set; }
        #endregion

        #region Events

        /// <summary>
        /// Raised when TimeCard is Approved
        /// </summary>
        public event EventHandler HandlePostTimeCardApproval;
        
        /// <summary>
        /// Raised when TimeOff request item is seleccted to update approval status
        /// </summary>
        public event EventHandler<ManageTimeOffRequest> ShowManageTimeoffRequestDetails;

        #endregion
        #region Commands
        
        
        /// <summary>
        /// This is an expression-bodied property, so each read of it creates a new Command. It
        /// turns the tapped TimeOffRequestSummary into a ManageTimeOffRequest whose EmployeeId is
        /// built from the employee uid and the selected client id, which may be null through ?..
        /// </summary>
        public ICommand ShowPTORequestCommand => new Command<object>((arg) =>
        {
            var item = (TimeOffRequestSummary)arg;
            if (arg == null)
                return;

            var timeOffRequest = new ManageTimeOffRequest()
            {
                TimeOffRequestId = item.TimeOffRequestId,
                StatusCode = item.StatusCode,
                StatusUpdateTime = item.StatusUpdateTime,
                BenefitCode = item.BenefitCode,
                EmployeeId = EmployeeGuidHelper.NewGuid(TimeCardInfo.EmployeeUid, Util.Instance.SelectedClient?.ClientId),
                BenefitId = item.BenefitId,
            };
            // If nothing is subscribed, tapping a request has no effect.
            ShowManageTimeoffRequestDetails?.Invoke(this, timeOffRequest);
        });
        #endregion 
        /// <summary>
        /// The constructor wires the dependencies and the commands but starts no loading. Data
        /// appears only once LoadTimeCardDetailsForEmployee or LoadData is called.
        /// </summary>
        public EmployeePayPeriodTimeCardViewModel(TimeCardInfo timecardInfo)
        {
            _missedPunchRequests = Util.Instance.EmployeeMissedPunchRequests;
             _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _toastInterface= DependencyService.Get<IToast>();
            TimeCardInfo = timecardInfo;
            // The ?? fallback keeps the approval data non-null, so bindings to its members have an
            // object to read before any approval is made.
            TimeCardApprovalPostDetailsData = _timeCardInfo.PayPeriodReviewData.TimeCardPostApprovalResponse ?? new TimeCardApprovalResponse();
            TimeCardDayInfo = new TimeCardDayInfo(_timeCardInfo);
            HasPayPeriodData = false;
            RefreshObj = new RefreshObject()
            {
                ErrorText=ResourceHandler.GetControlValue("lblTimeCardRefreshError")
            };
            // The parameter is cast directly, so the command must receive a
            // CurrentTimeCardHoursOneDay.
            DaySelectionCommand = new Command((param) =>
            {
                var hoursOneDay = (CurrentTimeCardHoursOneDay)param;
                // WorkDate is written before DaySelected is raised, so handlers already see the
                // chosen date.
                TimeCardDayInfo.WorkDate = hoursOneDay.Date;
                DaySelected?.Invoke(this, EventArgs.Empty);
            });
            Util.Instance.GetSelectedEmployee(timecardInfo);
        }

        /// <summary>
        /// The network is checked before anything else, and when it is unreachable only the network
        /// error is shown. The request sends the client, the employee and the period start and end
        /// as en-US date strings. Success needs both a 200 status and a non-blank
        /// DateApprovedString. Every other outcome shows the approval error alert.
        /// </summary>
        public async Task PostTimeCardApproval()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                Device.BeginInvokeOnMainThread(()=>
                {
                   _activityIndicator?.ShowActivityIndicator(); 
                });
                
                Logger.TrackEvent("Pay Period View - Manager Clicked Approve TimeCard");
                try
                {
                    var request = new TimeCardApprovalRequest()
                    {
                        ClientId = Util.Instance.SelectedClient.ClientId,
                        EmployeeUid = _timeCardInfo.EmployeeUid,
                        StartDate = DateTimeHelper.Get_enUS_DateString(_timeCardInfo.PayPeriodReviewData.StartDate),
                        EndDate = DateTimeHelper.Get_enUS_DateString(_timeCardInfo.PayPeriodReviewData.EndDate)
                    };
                    HttpResponseMessage response =
                        await ServiceFactory.CreateManageTimeCardService().PostTimeCardApproval(request);

                    // Only 200 counts as success. Other success codes still fall through to the
                    // error alert.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        TimeCardApprovalPostDetailsData = JsonConvert.DeserializeObject<TimeCardApprovalResponse>(
                            await response.Content.ReadAsStringAsync());
                        // A 200 response whose body lacks an approval date is treated as a failed
                        // approval.
                        if (TimeCardApprovalPostDetailsData != null && !string.IsNullOrWhiteSpace(TimeCardApprovalPostDetailsData.DateApprovedString))
                        {
                            // The event is raised before the flags below change, so handlers run
                            // while IsTimeCardApprovalEnabled is still true.
                            HandlePostTimeCardApproval?.Invoke(this, EventArgs.Empty);
                            TimeCardApprovalPostDetailsData.IsFormattedApprovedStringVisibile = true;
                            // These shared flags make other screens reload the manager time card,
                            // the time card lists and the exception counts.
                            Util.Instance.RefreshManagerTimeCard = true;
                            Util.Instance.UpdateTimeCardsList = true;
                            Util.Instance.UpdateTimeCardExceptionCounts = true;    
                            IsTimeCardApprovalEnabled = false;
                            // The toast message is filled with the trimmed first name, or with an
                            // empty string when the first name is null.
                            _toastInterface.ShowToast(string.Format(ResourceHandler.GetPropertyValue("lblManageTimeCardApprovalSuccess"),_timeCardInfo.FirstName?.Trim() ?? ""), true, true);
                        }
                        else
                            AlertsHelper.DisplayAlertWithDictionaryData("AlertTimeCardApproval", "TimeCardApprovalErrorMessage", "AlertOk");
                    }
                    else
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("AlertTimeCardApproval", "TimeCardApprovalErrorMessage", "AlertOk");
                    }
                }
                catch (AppNetworkError error)
                {
                    Logger.ReportException(error);
                    AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                }
                catch (Exception exc)
                {
                    Logger.ReportException(exc);
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertTimeCardApproval", "TimeCardApprovalErrorMessage", "AlertOk");
                }
                finally
                {
                    // The finally block hides the indicator after success, failure and exceptions
                    // alike.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _activityIndicator?.HideActivityIndicator();
                    });
                }
            }
            else
            {
                BrideLorMainApp.DisplayNetworkError();
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it. All of its exceptions are caught inside:
        /// network errors show the network message, and everything else goes to HandleError.
        /// </summary>
        public async void LoadTimeCardDetailsForEmployee()
        {
            // The approval data is cleared before the request, so data from an earlier load or
            // approval is not shown while the new data arrives.
            TimeCardApprovalPostDetailsData = new TimeCardApprovalResponse();
            try
            {
                var response = await ServiceFactory.CreateManageEmployeesService().RefreshTimeCardApprovalDetailsForEmployee(Util.Instance.SelectedClient.ClientId, _timeCardInfo.EmployeeUid);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var timecardResult = JsonConvert.DeserializeObject<EmployeePayPeriodReviewDetails>(await response.Content.ReadAsStringAsync());
                    // The period is picked by TimeCardDayInfo.IsCurrentPayPeriod, taking the
                    // current period when it is true and the previous one otherwise.
                    TimeCardDayInfo.PayPeriodReviewData = _timeCardDayInfo.IsCurrentPayPeriod ? timecardResult.CurrentPayPeriod : timecardResult.PreviousPayPeriod;
                    IsCriticalExceptionMessageVisible = _timeCardDayInfo.PayPeriodReviewData.NumberOfCriticalExceptions > 0;
                    IsPendingPTOMessageVisible = _timeCardDayInfo.PayPeriodReviewData.NumberOfTimeOffRequests > 0;
                    IsTimeCardApprovalEnabled = _timeCardDayInfo.PayPeriodReviewData.IsTimeCardApprovalEnabled;
                    TimeCardApprovalHistory = _timeCardDayInfo.PayPeriodReviewData.TimeCardApprovalHistory;
                    // LoadData runs only after the review data is replaced, because Initialize
                    // reads the time off list, the verbiage and the history from it.
                    LoadData();
                }
                else
                {
                    // A response other than 200 is passed on as a blank exception so that the view
                    // shows its refresh state.
                    HandleError(new Exception());
                }
            }
            catch (AppNetworkError error)
            {
                Logger.ReportException(error);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError(exc);
            }
        }
        /// <summary>
        /// Loads the Time Card Data
        /// </summary>
        public void LoadData()
        {
            
            // When a refresh was requested, both refresh flags are cleared and the loading
            // placeholder is skipped. Otherwise the loading message is shown and the refresh state
            // is cleared.
            if (Util.Instance.RefreshManageEmployeePayPeriodView)
            {
                Util.Instance.RefreshManageEmployeePayPeriodView = false;
                Util.Instance.RefreshManageEmployeeDailyDetailsView = false;  
            }
            else
            {
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTimeCard");
                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = true;
            }
            // The service is asked for either the "Current" or the "Previous" period.
            var payPeriod = _timeCardInfo.IsCurrentPayPeriod ? "Current" : "Previous";
            try
            {
                // Results arrive through PayPeriodTimeCardLoader. These catch blocks only cover
                // exceptions thrown while the request is created and subscribed. Failures
                // delivered later reach HandleError through OnError.
                ServiceFactory.CreateManageTimeCardService()
                    .GetEmployeeTimeCardForPeriod(Util.Instance.SelectedClient.ClientId, _timeCardInfo.EmployeeUid, payPeriod)
                    .Subscribe(new PayPeriodTimeCardLoader(this));
            }
            catch (AppNetworkError ane)
            {
                Logger.ReportException(ane);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError(exc);
            }
           
        }
        #region Interface IObservableDataHandler Implementation
        /// <summary>
        /// Performs necessary UI operations after time card data returns
        /// </summary>
        /// <param name="data"></param>
        public void Initialize(TimeCardPayPeriodHourSummary data)
        {
           
            // This is set before the null check, so the flag is true even when no data came back.
            HasPayPeriodData = true;
            // Only the indicator and the no-records text are updated on the main thread. The rest
            // of this method runs on the calling thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (data == null)
                {
                    NoRecordsText = ResourceHandler.GetPropertyValue("NoTimeCardRecords");
                    _activityIndicator?.HideActivityIndicator();
                }
                else
                {
                    RefreshObj.IsNoRecordsTextVisible = false;
                    _activityIndicator?.HideActivityIndicator();
                }
            });
            if (data == null)
                return;
            foreach (var day in data.Days)
            {
                // For example, a day with 0 critical exceptions and 2 non-critical ones, and no
                // missed punch on its date, gets HasCriticalException false,
                // HasOnlyNonCriticalException true and HasException true. The same day with a
                // missed punch request on its date becomes critical, and its only-non-critical
                // flag becomes false.
                day.HasCriticalException = day.CriticalExceptions > 0 || _missedPunchRequests.Any(x => day.Date.Equals(x.PunchDateTime.Date));
                if (day.HasCriticalException)
                {
                    day.HasOnlyNonCriticalException = false;
                }
                else
                {
                    day.HasOnlyNonCriticalException = day.CriticalExceptions == 0 && day.NonCriticalExceptions > 0;
                }

                day.HasException = day.HasOnlyNonCriticalException || day.HasCriticalException;
            }


            PTOList = new List<TimeOffRequestSummary>();
            // The time off list comes from the review data that LoadTimeCardDetailsForEmployee
            // stored, not from the summary.
            PTOList = _timeCardDayInfo.PayPeriodReviewData.TimeOffRequestSummaryForEmployee;
            
            PayPeriodDailyData = data.Days;
            PayPeriodEarningCodeData = data.TotalHoursByEarningCode;
            ScheduledHoursText = ResourceHandler.GetPropertyValue("lblTotalScheduledHours");
            ScheduledHoursValue = data.TotalScheduledHoursFormatted;
            WorkedHoursText = ResourceHandler.GetPropertyValue("lblTotalHours");
            WorkedHoursValue = data.TotalWorkedHoursFormatted;
            
            EmployeeName = _timeCardInfo.FirstName + " " + _timeCardInfo.LastName;
            TimeCardExceptionMessage = string.Format(ResourceHandler.GetPropertyValue("TimeCardException"), _timeCardInfo.FirstName);
            // A count of exactly 1 picks the singular text. Any other count, including 0, picks
            // the plural text, which is filled with the trimmed first name and the count. For
            // example, three requests give the plural text with the name and 3.
            PendingPTOMessage = string.Format(PTOList.Count() == 1
                ? ResourceHandler.GetPropertyValue("TimeCardPTOExceptionSingular")
                : ResourceHandler.GetPropertyValue("TimeCardPTOExceptionPlural"), _timeCardInfo.FirstName?.Trim(), PTOList.Count());
            ApprovalVerbiage = _timeCardDayInfo.PayPeriodReviewData?.ApprovalVerbiage;
            // The summary's period boundaries are copied into the review data, overwriting
            // whatever dates it held.
            TimeCardDayInfo.PayPeriodReviewData.StartDate = data.PeriodStartDate;
            TimeCardDayInfo.PayPeriodReviewData.EndDate = data.PeriodEndDate;
            IsCriticalExceptionMessageVisible = _timeCardDayInfo.PayPeriodReviewData.NumberOfCriticalExceptions > 0;
            IsPendingPTOMessageVisible = _timeCardDayInfo.PayPeriodReviewData.NumberOfTimeOffRequests > 0;
            IsTimeCardApprovalEnabled = _timeCardDayInfo.PayPeriodReviewData.IsTimeCardApprovalEnabled;
            TimeCardApprovalHistory = _timeCardDayInfo.PayPeriodReviewData.TimeCardApprovalHistory;

            string thisPeriodEndsIn = string.Empty;
            if (_timeCardInfo.IsCurrentPayPeriod)
            {
                // Both dates are cut to their day, so the time of day does not matter. A period
                // that ends today gives 0 and the "ends today" text, one that ends tomorrow gives
                // 1, and one that ends three days from today gives 3 with the days format. A
                // negative count, or a previous period, leaves the text empty.
                int days = (data.PeriodEndDate.Date - DateTime.Now.Date).Days;
                if (days == 0)
                {
                    thisPeriodEndsIn = string.Format(ResourceHandler.GetPropertyValue("lblEndsToday"));
                }
                else if (days == 1)
                {
                    thisPeriodEndsIn = string.Format(ResourceHandler.GetPropertyValue("lblEndsIn1DayFormat"));
                }
                else if (days > 1)
                {
                    thisPeriodEndsIn = string.Format(ResourceHandler.GetPropertyValue("lblEndsInDaysFormat"), days);
                }
            }

            ThisPeriodEndsInDays = thisPeriodEndsIn;
            
            // Both dates use the pattern "MMM dd, yyyy" in the culture named by
            // BrideLorMainApp.Language, and they are joined by " - ".
            PayPeriodDatesText = string.Format("{0} - {1}",
                data.PeriodStartDate.ToString("MMM dd, yyyy", new System.Globalization.CultureInfo(BrideLorMainApp.Language)),
                data.PeriodEndDate.ToString("MMM dd, yyyy", new System.Globalization.CultureInfo(BrideLorMainApp.Language)));
        }
        /// <summary>
        /// Displays error dialog if something goes wrong
        /// </summary>
        /// <param name="exc"></param>
        public void HandleError(Exception exc)
        {
            // The view switches to its refresh state: pay period data is hidden, the no-records
            // text is hidden and DataRefresh is set. The indicator is hidden on the main thread.
            Device.BeginInvokeOnMainThread(()=>
            {
                _activityIndicator?.HideActivityIndicator();
            });
            HasPayPeriodData = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }
        #endregion

        /// <summary>
        /// Implements IObserver interface to handle changes on a observable object subject. 
        /// </summary>
        private class PayPeriodTimeCardLoader : IObserver<TimeCardPayPeriodHourSummary>
        {
            /// <summary>
            /// This holds the view model that receives the results. OnNext passes every value to
            /// Initialize, so a source that emits several times runs Initialize again for each one.
            /// </summary>
            private readonly IObservableDataHandler<TimeCardPayPeriodHourSummary> _handler;

            public PayPeriodTimeCardLoader(IObservableDataHandler<TimeCardPayPeriodHourSummary> handler)
            {
                _handler = handler;
            }

            public void OnNext(TimeCardPayPeriodHourSummary value)
            {
                _handler.Initialize(value);
            }

            public void OnError(Exception error)
            {
                
                // Errors that the observable delivers after subscribing end up here and put the
                // view into its refresh state.
                _handler.HandleError(error);
            }

            /// <summary>
            /// Nothing needs to happen on completion, because Initialize has already applied each
            /// value as it arrived.
            /// </summary>
            public void OnCompleted()
            {
            }
        }

        
    }
}
