/*
 * Drives one employee's time-card review screen for a manager, given a TimeCardInfo that supplies
 * the employee identity and whether the manager may approve time cards. With approval rights, the
 * constructor starts an observable fetch. Its nested loader routes a result to LoadData or a
 * failure to HandleError, and the fetch and both handlers switch RefreshObj between loading,
 * loaded and retry states. Commands toggle six section-collapse flags and hand selected punches,
 * exceptions and time-off summaries to the view through an event and delegate properties.
 * PostTimeCardApproval approves the previous pay period of the loaded details, so a load must have
 * completed first; it then raises HandlePostTimeCardApproval and sets shared refresh flags.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace BrideLor
{
    public class ManageEmployeeTimeCardViewModel : ViewModelBase
    {
	    /// <summary>
	    /// Both services are resolved from Xamarin's DependencyService in the constructor. The
	    /// indicator is shown and hidden around the approval post, and the toast reports its
	    /// success.
	    /// </summary>
	    private readonly IActivityIndicator             _activityIndicator;
	    private readonly IToast                         _toastInterface;

	    /// <summary>
	    /// Shared with the view to reflect the screen's state. Starting a fetch sets DataRefresh
	    /// false and IsNoRecordsTextVisible true, LoadData sets both false, and HandleError sets
	    /// DataRefresh true with the no-records text hidden.
	    /// </summary>
	    private RefreshObject _refreshObj;
        public RefreshObject RefreshObj
        {
            get { return _refreshObj; }
            set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }

        /// <summary>
        /// True only after LoadData has stored fresh details; reset to false when a fetch starts or
        /// fails.
        /// </summary>
        private bool _hasTimeCardData;
        public bool HasTimeCardData
        {
            get => _hasTimeCardData;

            set
            {
                _hasTimeCardData = value;
                OnPropertyChanged(nameof(HasTimeCardData));
            }
        }

        /// <summary>
        /// Copied once from TimeCardInfo in the constructor, which then reads the backing field to
        /// decide between fetching details and showing the no-access text.
        /// </summary>
        private bool _hasApproveTimeCard;
        public bool HasApproveTimeCard
        {
            get => _hasApproveTimeCard;

            set
            {
                _hasApproveTimeCard = value;
                OnPropertyChanged(nameof(HasApproveTimeCard));
            }
        }

        /// <summary>
        /// Empty when the manager may approve; otherwise the formatted no-access message naming the
        /// employee.
        /// </summary>
        private string _noTimeCardAccessText;
        public string NoTimeCardAccessText
        {
            get => _noTimeCardAccessText;
            set
            {
                _noTimeCardAccessText = value;
                OnPropertyChanged(nameof(NoTimeCardAccessText));
            }
        }

        /// <summary>
        /// Set only by LoadData, so it is null until the first successful fetch.
        /// PostTimeCardApproval reads its PreviousPayPeriod dates.
        /// </summary>
        private EmployeePayPeriodReviewDetails _timeCardPayPeriodDetails;

        public EmployeePayPeriodReviewDetails TimeCardPayPeriodDetails
        {
            get => _timeCardPayPeriodDetails;

            set
            {
                _timeCardPayPeriodDetails = value;
                OnPropertyChanged(nameof(TimeCardPayPeriodDetails));
            }
        }

        /// <summary>
        /// Built in LoadData from the previous pay period's time-off request count and the
        /// employee's first name.
        /// </summary>
        private string _ptoErrorCalloutText;

        public string PTOErrorCalloutText
        {
            get { return _ptoErrorCalloutText; }
            set
            {
                _ptoErrorCalloutText = value;
                OnPropertyChanged(nameof(PTOErrorCalloutText));
            }
        }

        /// <summary>
        /// One of six collapse flags, three with a Prev prefix and three without. All start false
        /// and are flipped only by ToggleChevron.
        /// </summary>
        private bool _isPrevMissedPunchRequestListCollapsed;

        public bool IsPrevMissedPunchRequestListCollapsed
        {
            get => _isPrevMissedPunchRequestListCollapsed;

            set
            {
                _isPrevMissedPunchRequestListCollapsed = value;
                OnPropertyChanged(nameof(IsPrevMissedPunchRequestListCollapsed));
            }
        }

        private bool _isPrevCriticalListCollapsed;

        public bool IsPrevCriticalListCollapsed
        {
            get => _isPrevCriticalListCollapsed;

            set
            {
                _isPrevCriticalListCollapsed = value;
                OnPropertyChanged(nameof(IsPrevCriticalListCollapsed));
            }
        }

        private bool _isPrevNonCriticalListCollapsed;

        public bool IsPrevNonCriticalListCollapsed
        {
            get => _isPrevNonCriticalListCollapsed;

            set
            {
                _isPrevNonCriticalListCollapsed = value;
                OnPropertyChanged(nameof(IsPrevNonCriticalListCollapsed));
            }
        }

        private bool _isMissedPunchRequestListCollapsed;

        public bool IsMissedPunchRequestListCollapsed
        {
            get => _isMissedPunchRequestListCollapsed;

            set
            {
                _isMissedPunchRequestListCollapsed = value;
                OnPropertyChanged(nameof(IsMissedPunchRequestListCollapsed));
            }
        }

        private bool _isCriticalListCollapsed;

        public bool IsCriticalListCollapsed
        {
            get => _isCriticalListCollapsed;

            set
            {
                _isCriticalListCollapsed = value;
                OnPropertyChanged(nameof(IsCriticalListCollapsed));
            }
        }

        private bool _isNonCriticalListCollapsed;

        public bool IsNonCriticalListCollapsed
        {
            get => _isNonCriticalListCollapsed;

            set
            {
                _isNonCriticalListCollapsed = value;
                OnPropertyChanged(nameof(IsNonCriticalListCollapsed));
            }
        }

        private string _firstName;
        public string FirstName
        {
            get => _firstName;

            set
            {
                _firstName = value;
                OnPropertyChanged(nameof(FirstName));
            }
        }

        /// <summary>
        /// Raised after a successful approval, before the shared refresh flags are set and the
        /// toast is shown.
        /// </summary>
        public event EventHandler HandlePostTimeCardApproval;

        /// <summary>
        /// These are delegate properties rather than events, so only code in this assembly can
        /// assign them, and each assignment replaces any earlier handler.
        /// </summary>
        public EventHandler<PunchData> ShowMissedPunchRequestPopup { get; internal set; }
        public EventHandler<TimeCardExceptionOccurrence> ShowAcknowledgeExceptionPopup { get; internal set; }
        public event EventHandler<BrideLor.Models.ManageTimeOff.ManageTimeOffRequest> ShowManageTimeoffRequestDetails;

        /// <summary>
        /// Like the other expression-bodied commands here, each read of this property creates a new
        /// Command. The argument names the section: Missed, Critical or NonCritical, or the same
        /// with a Prev prefix. Any other string, or null, matches no case and changes nothing.
        /// </summary>
        public ICommand ToggleChevron => new Command<string>(arg =>
        {
            switch (arg)
            {
                case "Missed":
                    IsMissedPunchRequestListCollapsed = !_isMissedPunchRequestListCollapsed;
                    break;

                case "Critical":
                    IsCriticalListCollapsed = !_isCriticalListCollapsed;
                    break;

                case "NonCritical":
                    IsNonCriticalListCollapsed = !_isNonCriticalListCollapsed;
                    break;

                case "PrevMissed":
                    IsPrevMissedPunchRequestListCollapsed = !_isPrevMissedPunchRequestListCollapsed;
                    break;

                case "PrevCritical":
                    IsPrevCriticalListCollapsed = !_isPrevCriticalListCollapsed;
                    break;

                case "PrevNonCritical":
                    IsPrevNonCriticalListCollapsed = !_isPrevNonCriticalListCollapsed;
                    break;
            }
        });

        /// <summary>
        /// Passes the argument on as PunchData; an argument of any other type reaches the handler
        /// as null.
        /// </summary>
        public ICommand AckApproveCommand => new Command<object>(arg => ShowMissedPunchRequestPopup?.Invoke(this, arg as PunchData));

        public ICommand AcknowledgeExceptionCommand => new Command<object>(arg =>
        {
            // Unlike AckApproveCommand, an argument that is not a TimeCardExceptionOccurrence is
            // dropped here without invoking anything.
            TimeCardExceptionOccurrence exceptionOccurrence = arg as TimeCardExceptionOccurrence;
            if (exceptionOccurrence == null)
            {
                return;
            }

            ShowAcknowledgeExceptionPopup?.Invoke(this, exceptionOccurrence);
        });

        /// <summary>
        /// Supplied to the constructor and never replaced. It provides the employee uid, the names
        /// and the approval right used by loading, approval and the time-off command.
        /// </summary>
        private TimeCardInfo _timeCardInfo;

        public ICommand RetryCommand { get; set; }

        /// <summary>
        /// Maps the tapped TimeOffRequestSummary into a ManageTimeOffRequest for the details
        /// handler. A null argument returns before any field is read; a non-null argument of
        /// another type throws at the cast.
        /// </summary>
        public ICommand ShowPTORequestCommand => new Command<object>(arg =>
        {
	        TimeOffRequestSummary timeOffRequest = (TimeOffRequestSummary)arg;
	        if (arg == null)
	        {
		        return;
	        }

	        // EmployeeId is derived by EmployeeGuidHelper from the employee uid and the selected
	        // client's id, which is passed as null when no client is selected. The other fields
	        // are copied straight across.
	        var timeOffRequestDetails = new Models.ManageTimeOff.ManageTimeOffRequest
	        {
		        TimeOffRequestId = timeOffRequest.TimeOffRequestId,
		        StatusCode = timeOffRequest.StatusCode,
		        StatusUpdateTime = timeOffRequest.StatusUpdateTime,
		        BenefitCode = timeOffRequest.BenefitCode,
		        EmployeeId = EmployeeGuidHelper.NewGuid( _timeCardInfo.EmployeeUid, Util.Instance.SelectedClient?.ClientId ),
		        BenefitId = timeOffRequest.BenefitId,
	        };

			ShowManageTimeoffRequestDetails?.Invoke(this, timeOffRequestDetails);
		});

        private string _missedPunchRequestText;
        public string MissedPunchRequestText
        {
            get => _missedPunchRequestText;
            set
            {
                _missedPunchRequestText = value;
                OnPropertyChanged(nameof(MissedPunchRequestText));
            }
        }

        /// <summary>
        /// Starts as an empty response so bindings have an object before any approval.
        /// PostTimeCardApproval replaces it with the deserialized reply, which can be null.
        /// </summary>
        private TimeCardApprovalResponse _timeCardApprovalPostDetailsData;

        public TimeCardApprovalResponse TimeCardApprovalPostDetailsData
        {
            get
            {
                return _timeCardApprovalPostDetailsData;
            }
            set
            {
                _timeCardApprovalPostDetailsData = value;
                OnPropertyChanged(nameof(TimeCardApprovalPostDetailsData));
            }
        }

        /// <summary>
        /// Taken from the previous pay period in LoadData; null when that period is absent.
        /// </summary>
        String _approvalVerbiage;
        public String ApprovalVerbiage
        {
            get
            {
                return _approvalVerbiage;
            }
            set
            {
                _approvalVerbiage = value;
                OnPropertyChanged(nameof(ApprovalVerbiage));
            }
        }

        #region Constructors

        /// <summary>
        /// timeCardInfo must not be null, since its approval flag and names are read immediately.
        /// </summary>
        public ManageEmployeeTimeCardViewModel(TimeCardInfo timeCardInfo)
        {
	        _activityIndicator              = DependencyService.Get<IActivityIndicator>();
	        _toastInterface                 = DependencyService.Get<IToast>();

			// RefreshObj and _timeCardInfo must be set before LoadTimeCardDetailsForEmployee runs,
			// because that method writes RefreshObj's flags and reads the employee uid.
			// RetryCommand reruns the same method.
			RefreshObj = new RefreshObject();
            RetryCommand = new Command(LoadTimeCardDetailsForEmployee);
            HasTimeCardData = false;
            _timeCardInfo = timeCardInfo;

            HasApproveTimeCard = _timeCardInfo.HasApproveTimeCard;
            MissedPunchRequestText = ResourceHandler.GetControlValue("MissedPunchRequest");
            TimeCardApprovalPostDetailsData = new TimeCardApprovalResponse();
            FirstName = timeCardInfo.FirstName;

            // Only managers with approval rights trigger a fetch. For others the screen keeps its
            // initial state, with HasTimeCardData false.
            if (_hasApproveTimeCard)
            {
                NoTimeCardAccessText = String.Empty;
                LoadTimeCardDetailsForEmployee();
            }
            else
            {
                // Names are trimmed and joined with one space, and a null name becomes an empty
                // string: a first name of " Ann " with a null last name gives "Ann ".
                NoTimeCardAccessText = String.Format(ResourceHandler.GetPropertyValue("NoAccessToEmployeeTimeCard"),
                    $"{timeCardInfo.FirstName?.Trim()} {timeCardInfo.LastName?.Trim()}");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Approves the previous pay period of the loaded details for this employee. Every outcome
        /// inside the try ends with the indicator hidden on the main thread. Without network
        /// reachability, the method only shows the app's network error.
        /// </summary>
        public async Task PostTimeCardApproval()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                Device.BeginInvokeOnMainThread(() => _activityIndicator?.ShowActivityIndicator());
                Logger.TrackEvent("Time Card View - Manager Clicked Approve TimeCard");
                try
                {
                    // Dates come from TimeCardPayPeriodDetails.PreviousPayPeriod, formatted as
                    // en-US strings. If details were never loaded, reading them throws and the
                    // general catch shows the approval error alert.
                    TimeCardApprovalRequest timeCardApprovalRequest = new TimeCardApprovalRequest
                    {
                        ClientId = Util.Instance.SelectedClient.ClientId,
                        EmployeeUid = _timeCardInfo.EmployeeUid,
                        StartDate = DateTimeHelper.Get_enUS_DateString(TimeCardPayPeriodDetails.PreviousPayPeriod.StartDate),
                        EndDate = DateTimeHelper.Get_enUS_DateString(TimeCardPayPeriodDetails.PreviousPayPeriod.EndDate)
                    };

                    var response = await ServiceFactory.CreateManageTimeCardService().PostTimeCardApproval(timeCardApprovalRequest);

                    // Success needs both HTTP 200 and a reply whose DateApprovedString is not
                    // blank. Any other status, a null reply or a blank date all show the same
                    // approval error alert.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        TimeCardApprovalPostDetailsData = JsonConvert.DeserializeObject<TimeCardApprovalResponse>(await response.Content.ReadAsStringAsync());

                        if (TimeCardApprovalPostDetailsData != null && !String.IsNullOrWhiteSpace(TimeCardApprovalPostDetailsData.DateApprovedString))
                        {
                            // The handler runs before IsFormattedApprovedStringVisibile is set and
                            // before the shared Util flags change.
                            HandlePostTimeCardApproval?.Invoke(this, EventArgs.Empty);
                            TimeCardApprovalPostDetailsData.IsFormattedApprovedStringVisibile = true;
                            // Sets shared flags on Util.Instance, named for the time-card list and
                            // the exception counts, for other code to read.
                            Util.Instance.UpdateTimeCardsList = true;
                            Util.Instance.UpdateTimeCardExceptionCounts = true;

                            // The success toast is formatted with the trimmed first name, or an
                            // empty string when the name is null.
                            _toastInterface.ShowToast(string.Format(ResourceHandler.GetPropertyValue("lblManageTimeCardApprovalSuccess"), _timeCardInfo.FirstName?.Trim() ?? ""), true, true);
                        }
                        else
                        {
                            AlertsHelper.DisplayAlertWithDictionaryData("AlertTimeCardApproval", "TimeCardApprovalErrorMessage", "AlertOk");
                        }
                    }
                    else
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("AlertTimeCardApproval", "TimeCardApprovalErrorMessage", "AlertOk");
                    }
                }
                catch (AppNetworkError ane)
                {
                    // Network errors get the connection alert and every other exception gets the
                    // approval error alert, both after being reported to the logger.
                    Logger.ReportException(ane);
                    AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                }
                catch (Exception exc)
                {
                    Logger.ReportException(exc);
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertTimeCardApproval", "TimeCardApprovalErrorMessage", "AlertOk");
                }
                finally { Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator()); }
            }
            else
            {
                BrideLorMainApp.DisplayNetworkError();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resets to the loading state, then subscribes a loader that calls LoadData on a result or
        /// HandleError on a failure. The catches cover only exceptions thrown while starting the
        /// request. A network error also shows the app's network error, other exceptions are only
        /// logged, and in both cases the loading state set above remains.
        /// </summary>
        void LoadTimeCardDetailsForEmployee()
        {
            try
            {
                HasTimeCardData = false;
                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = true;

                // Uses the selected client's id, so a client must be selected when this runs.
                ServiceFactory.CreateManageEmployeesService()
                              .GetTimeCardApprovalDetailsForEmployee(Util.Instance.SelectedClient.ClientId, _timeCardInfo.EmployeeUid)
                              .Subscribe(new ManageEmployeeTimeCardLoader(this));
            }
            catch (AppNetworkError ane)
            {
                Logger.ReportException(ane);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
            }
        }

        /// <summary>
        /// Stores the fetched details and builds the time-off callout and approval text. It
        /// switches to the loaded state last, so HasTimeCardData turns true only once everything
        /// else is set.
        /// </summary>
        private void LoadData(EmployeePayPeriodReviewDetails data)
        {
            TimeCardPayPeriodDetails = data;
            // The singular template is used only when the count is exactly 1, and the plural one
            // otherwise, including 0. For example, 3 requests picks the plural template, filled
            // with the trimmed first name and 3.
            PTOErrorCalloutText = String.Format(
                TimeCardPayPeriodDetails.PreviousPayPeriod.NumberOfTimeOffRequests == 1
                    ? ResourceHandler.GetPropertyValue("TimeCardPTOExceptionSingular")
                    : ResourceHandler.GetPropertyValue("TimeCardPTOExceptionPlural"),
                _timeCardInfo.FirstName?.Trim(),
                TimeCardPayPeriodDetails.PreviousPayPeriod.NumberOfTimeOffRequests);

            ApprovalVerbiage = data.PreviousPayPeriod?.ApprovalVerbiage;

            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            HasTimeCardData = true;
        }

        /// <summary>
        /// Reports the failure and moves to the retry state: HasTimeCardData false, DataRefresh
        /// true and the no-records text hidden.
        /// </summary>
        private void HandleError(Exception exc)
        {
            Logger.ReportException(exc);
            HasTimeCardData = false;
            RefreshObj.DataRefresh = true;
            RefreshObj.IsNoRecordsTextVisible = false;
        }

        #endregion

        /// <summary>
        /// Nested so it can reach the private LoadData and HandleError. It holds the view model it
        /// was created with and ignores completion.
        /// </summary>
        class ManageEmployeeTimeCardLoader : IObserver<EmployeePayPeriodReviewDetails>
        {
            private readonly ManageEmployeeTimeCardViewModel _vm;

            public ManageEmployeeTimeCardLoader(ManageEmployeeTimeCardViewModel vm)
            {
                _vm = vm;
            }

            public void OnNext(EmployeePayPeriodReviewDetails value)
            {
                _vm.LoadData(value);
            }

            public void OnError(Exception error)
            {
                _vm.HandleError(error);
            }

            public void OnCompleted()
            { }
        }
    }
}
