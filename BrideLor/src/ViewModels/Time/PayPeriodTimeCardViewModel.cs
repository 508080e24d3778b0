/*
 * Backs a pay-period time card screen. LoadData subscribes to two service streams, one for the
 * approval summary and one for the current or previous period's hour summary. Nested observer
 * classes route each result into the matching Initialize overload, or send hour-summary failures
 * to HandleError. Initialize turns the hour summary into bindable texts and stores it in
 * PayPeriodData, which PostTimeCardApproval later reads to build the approval request, so approval
 * must not run before an hour summary has loaded. CurrentPayPeriod must be set before LoadData
 * because it picks the requested period and whether days-left text is built.
 */
using FormsToolkit;
using Humanizer;
using Newtonsoft.Json;
using BrideLor.Helpers;
using BrideLor.Services.Factory;
using BrideLor.ViewModels.Time;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Globalization;
using BrideLor.Interfaces;

namespace BrideLor.ViewModels.Time
{
    public class PayPeriodTimeCardViewModel : ViewModelBase, IObservableDataHandler<TimeCardPayPeriodHourSummary>, IObservableDataHandler<TimeCardApprovalSummary>
    {
        #region Fields
        /// <summary>
        /// Resolved once in the constructor. Every use is null-conditional, so without a registered
        /// implementation no spinner is shown and nothing throws.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;
        private string _payPeriodDatesText;
        private string _thisPeriodEndsInDays;
        /// <summary>
        /// A public field, so changing it raises no notification. LoadData reads it to request
        /// "Current" or "Previous", and Initialize reads it to decide whether the days-left text is
        /// built, so set it before calling LoadData.
        /// </summary>
        public bool CurrentPayPeriod = false;
        private RefreshObject _refreshObj;
        private bool _hasPayPeriodData;
        private string _noRecordsText;
        /// <summary>
        /// Called without a null check after a successful approval, so an IToast implementation
        /// must be registered for that path.
        /// </summary>
        readonly IToast _toastInterface;
        private string _approvalVerbiage;
        private bool _popupVisible;
        #endregion
        #region Attributes
        /// <summary>
        /// List of CurrentTimeCardHoursOneDay.
        /// </summary>
        public List<CurrentTimeCardHoursOneDay> DailyHours { get; set; }

        /// <summary>
        /// List of WorkedHour 
        /// </summary>
        public List<WorkedHour> EarningCodeDetails { get; set; }
        /// <summary>
        /// Represents the details of the selected period ie current or last
        /// 
        /// </summary>
        public TimeCardPayPeriodHourSummary PayPeriodData { get; set; }
        /// <summary>
        /// Name of the page.
        /// </summary>
        public string PageName => "PayPeriodTimeCard";
        #endregion

        #region Property
        /// <summary>
        /// Refresh Flag.
        /// </summary>
        public RefreshObject RefreshObj
        {
            // The instance is only replaced in the constructor. Later state changes mutate its
            // DataRefresh and IsNoRecordsTextVisible members, and those changes do not raise this
            // property's own PropertyChanged.
            get { return _refreshObj; }
            private set
            {
                _refreshObj = value;
                OnPropertyChanged("RefreshObj");
            }
        }
        /// <summary>
        /// PayPeriodDatesText.
        /// </summary>
        public string PayPeriodDatesText
        {
            get
            {
                return _payPeriodDatesText;
            }

            set
            {
                _payPeriodDatesText = value;
                OnPropertyChanged("PayPeriodDatesText");
            }
        }

        /// <summary>
        /// ThisPeriodEndsInDays.
        /// </summary>
        public string ThisPeriodEndsInDays
        {
            get
            {
                return _thisPeriodEndsInDays;
            }

            set
            {
                _thisPeriodEndsInDays = value;
                OnPropertyChanged("ThisPeriodEndsInDays");
            }
        }

        /// <summary>
        /// HasPayPeriodData.
        /// </summary>
        public bool HasPayPeriodData
        {
            get
            {
                return _hasPayPeriodData;
            }
            set
            {
                _hasPayPeriodData = value;
                OnPropertyChanged("HasPayPeriodData");
            }
        }

        /// <summary>
        /// NoRecordsText.
        /// </summary>
        public string NoRecordsText
        {
            get
            {
                return _noRecordsText;
            }
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged("NoRecordsText");
            }
        }
        /// <summary>
        /// Filled from the approval summary's ApprovalCheckboxVerbiage by
        /// Initialize(TimeCardApprovalSummary).
        /// </summary>
        public string ApprovalVerbiage
        {
            get
            {
                return _approvalVerbiage;
            }
            set
            {
                _approvalVerbiage = value;
                OnPropertyChanged("ApprovalVerbiage");
            }
        }
        /// <summary>
        /// Event handler fired when we get a GetTimeCardApproval response
        /// </summary>
        public event EventHandler HandleGetTimeCardApproval;
        /// <summary>
        /// Event handler fired when we get a PostTimeCardApproval response
        /// </summary>
        public event EventHandler HandlePostTimeCardApproval;

        /// <summary>
        /// Post call details for time card approval
        /// </summary>
        public TimeCardApprovalResponse TimeCardApprovalPostDetailsData{
            // Replaced by the deserialized body of an OK approval response, so it can become null
            // if that body deserializes to null.
            get { return _timeCardApprovalPostDetailsData; }
            set
            {
                _timeCardApprovalPostDetailsData = value;
                OnPropertyChanged("TimeCardApprovalPostDetailsData");
            }
        }
        /// <summary>
        /// Approved details for time card
        /// </summary>
        public TimeCardApprovalSummary TimeCardApprovalSummaryData
        {
            // The backing field starts as an empty summary, so bindings have a non-null source
            // before the service answers.
            get { return _timeCardApprovalSummaryData; }
            set
            {
                _timeCardApprovalSummaryData = value;
                OnPropertyChanged("TimeCardApprovalSummaryData");
            }
        }
        /// <summary>
        /// Pop-up visible for confirmation
        /// </summary>
        public bool PopupVisible
        {
            get { return _popupVisible; }
            set
            {
                // Cleared in the constructor and again when the approval command starts.
                _popupVisible = value; OnPropertyChanged("PopupVisible");
            }
        }
        /// <summary>
        /// Callback for Data loaded.
        /// </summary>
        public EventHandler DataLoaded { get; set; }
        /// <summary>
        /// Time card approval from backend
        /// </summary>
        TimeCardApprovalSummary _timeCardApprovalSummaryData = new TimeCardApprovalSummary();
        /// <summary>
        /// Posted time card approval from backend
        /// </summary>
        TimeCardApprovalResponse _timeCardApprovalPostDetailsData = new TimeCardApprovalResponse();
        /// <summary>
        /// Command to post timecard approval
        /// </summary>
        /// Command to post  Time Card Approval
        /// <returns>The appoval command.</returns>
        public ICommand PostTimeCardApprovalCommand { get; private set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BrideLor.ViewModels.Time.PayPeriodTimeCardViewModel"/> class.
        /// </summary>
        public PayPeriodTimeCardViewModel()
        {
            PopupVisible = false;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _toastInterface = DependencyService.Get<IToast>();
            RefreshObj = new RefreshObject();
            RefreshObj.ErrorText = ResourceHandler.GetControlValue("lblTimeCardRefreshError");
            // BeginInvokeOnMainThread only queues the UI work, so the post can start before the
            // popup closes. The spinner shown here is hidden in PostTimeCardApproval's finally
            // block.
            PostTimeCardApprovalCommand = new Command(async () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    PopupVisible = false;
                    _activityIndicator?.ShowActivityIndicator();
                });
                await PostTimeCardApproval();

            });
        }
        /// <summary>
        /// Command to post  Time Card Approval
        /// </summary>
        /// <returns>The appoval command.</returns>
        private async Task PostTimeCardApproval()
        {
            // Checked before any request is built. When offline, nothing is sent and only the
            // app's network error is shown.
            if (BrideLorMainApp.IsNetworkReachable)
            {
                try
                {
                    // The dates come from PayPeriodData and are formatted by Get_enUS_DateString
                    // whatever the UI language is. A null PayPeriodData or a null EmployeeUid
                    // throws here and lands in the general catch, which shows the approval error
                    // alert.
                    TimeCardApprovalRequest timeCard = new TimeCardApprovalRequest()
                    {
                        ClientId = Util.Instance.SelectedClient.ClientId,
                        EmployeeUid = Util.Instance.SelectedClient.EmployeeUid.Value,
                        StartDate = DateTimeHelper.Get_enUS_DateString(PayPeriodData.PeriodStartDate),
                        EndDate = DateTimeHelper.Get_enUS_DateString(PayPeriodData.PeriodEndDate)
                    };
                    var response = await ServiceFactory.CreateManageTimeCardService().PostTimeCardApproval(timeCard);
                    // Only status 200 counts. Any other status, including other 2xx codes, shows
                    // the approval error alert without reading the body.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        TimeCardApprovalPostDetailsData = JsonConvert.DeserializeObject<TimeCardApprovalResponse>((await response.Content.ReadAsStringAsync()));
                        // Success needs both a non-null body and a non-blank DateApprovedString. A
                        // 200 response with no approval date is treated as a failure.
                        if (TimeCardApprovalPostDetailsData != null && !string.IsNullOrWhiteSpace(TimeCardApprovalPostDetailsData.DateApprovedString))
                        {
                            // Subscribers are notified first; the visibility flag and the success
                            // toast follow.
                            HandlePostTimeCardApproval?.Invoke(this, EventArgs.Empty);
                            TimeCardApprovalPostDetailsData.IsFormattedApprovedStringVisibile = true;
                            _toastInterface.ShowToast(ResourceHandler.GetControlValue("lblTimeCardApprovalSuccess"), true, true);
                        }
                        else
                        {
                            AlertsHelper.DisplayAlertWithDictionaryData(nameof(AlertDictionaryResourceKeys.AlertTimeCardApproval), nameof(AlertDictionaryResourceKeys.TimeCardApprovalErrorMessage), nameof(AlertDictionaryResourceKeys.AlertOk));
                        }
                    }
                    else
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData(nameof(AlertDictionaryResourceKeys.AlertTimeCardApproval), nameof(AlertDictionaryResourceKeys.TimeCardApprovalErrorMessage), nameof(AlertDictionaryResourceKeys.AlertOk));

                    }
                }
                catch (AppNetworkError e)
                {
                    // AppNetworkError gets the connection alert. Every other exception, including
                    // null references from missing data, gets the generic approval error alert
                    // below.
                    Logger.ReportException(e);
                    AlertsHelper.DisplayAlertWithDictionaryData(nameof(AlertDictionaryResourceKeys.ConnectionErrorTitle), nameof(AlertDictionaryResourceKeys.NoConnectionMessage), nameof(AlertDictionaryResourceKeys.AlertOk));
                }
                catch (Exception e)
                {
                    Logger.ReportException(e);
                    AlertsHelper.DisplayAlertWithDictionaryData(nameof(AlertDictionaryResourceKeys.AlertTimeCardApproval), nameof(AlertDictionaryResourceKeys.TimeCardApprovalErrorMessage), nameof(AlertDictionaryResourceKeys.AlertOk));
                }
                finally
                {
                    // Runs on success and failure alike, so this event counts approval attempts
                    // rather than only successful approvals.
                    Logger.TrackEvent("User Approved Time Card");
                    // Queued to the main thread, matching the show queued by the command.
                    Device.BeginInvokeOnMainThread(() => { _activityIndicator?.HideActivityIndicator(); });
                }
            }
            else
            {
                BrideLorMainApp.DisplayNetworkError();
            }
        }
        /// <summary>
        /// Handles the error.
        /// </summary>
        /// <param name="exc">Exc.</param>
        public void HandleError(Exception exc)
        {
            // Called by the hour-summary observer's OnError and by LoadData's general catch. Only
            // the spinner hide is queued to the main thread; the flags change on the calling
            // thread, leaving RefreshObj in the opposite state from LoadData's loading setup.
            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator?.HideActivityIndicator();
            });
            HasPayPeriodData = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// Initializes the viewmodel with the specified data.
        /// </summary>
        /// <param name="data">Data.</param>
        public void Initialize(TimeCardPayPeriodHourSummary data)
        {
            // Cleared at once, before the queued main-thread work, so the view hides stale period
            // data while the update waits.
            HasPayPeriodData = false;
            Device.BeginInvokeOnMainThread(() =>
            {
                // A null summary keeps HasPayPeriodData false. The no-records text stays visible
                // from LoadData, now showing the "no records" message instead of the loading one.
                if (data == null)
                {
                    NoRecordsText = ResourceHandler.GetPropertyValue("NoTimeCardRecords");
                    _activityIndicator?.HideActivityIndicator();
                    return;
                }
                RefreshObj.IsNoRecordsTextVisible = false;
                PayPeriodData = data;
                string endsInText = string.Empty;
                // Days-left text is built only for the current period; the previous period always
                // gets an empty string.
                if (CurrentPayPeriod)
                {
                    // Both sides are cut to dates, so the time of day does not change the count.
                    // For example, an end date three days after today gives Days 3 and the
                    // lblEndsInDaysFormat text with 3. An end date already past gives a negative
                    // value and leaves the text empty.
                    TimeSpan span = (data.PeriodEndDate.Date - DateTime.Now.Date);
                    if (span.Days == 0)
                    {
                        endsInText = String.Format(ResourceHandler.GetPropertyValue("lblEndsToday"));
                    }
                    else if (span.Days == 1)
                    {
                        endsInText = String.Format(ResourceHandler.GetPropertyValue("lblEndsIn1DayFormat"));
                    }
                    else if (span.Days > 1)
                    {
                        endsInText = String.Format(ResourceHandler.GetPropertyValue("lblEndsInDaysFormat"), span.Days);
                    }
                }
                ThisPeriodEndsInDays = endsInText;
                // The month abbreviation follows BrideLorMainApp.Language. Each date is rendered as
                // abbreviated month, two-digit day and four-digit year, joined by " - ".
                PayPeriodDatesText = string.Format("{0} - {1}", data.PeriodStartDate.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language)), data.PeriodEndDate.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language)));
                // Set only after every text is assigned, so bindings gated on it see complete
                // values. DataLoaded fires last, on the main thread.
                HasPayPeriodData = true;
                DataLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Initialize by using observable.
        /// </summary>
        /// <param name="data">Data.</param>
        public void Initialize(TimeCardApprovalSummary data)
        {
            // A null approval summary is ignored, leaving the previous summary and verbiage in
            // place.
            if (data == null)
            {
                return;
            }
            // Unlike the hour-summary overload, this is not queued to the main thread; it runs on
            // whatever thread the observable delivers on. HandleGetTimeCardApproval fires after
            // both properties are set.
            TimeCardApprovalSummaryData = data;
            ApprovalVerbiage =  data.ApprovalCheckboxVerbiage;
            HandleGetTimeCardApproval?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Loads the data.
        /// </summary>
        public void LoadData()
        {
            // Puts RefreshObj into its loading state: the no-records text is visible with the
            // loading message and the refresh state is cleared. Initialize or HandleError later
            // moves it out of this state.
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTimeCard");
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            // Only these two values are ever passed as the service's period argument.
            string period = CurrentPayPeriod ? "Current" : "Previous";
            try
            {
                // One service instance serves both requests. The approval summary is subscribed
                // first, but the order in which results arrive is up to the service.
                var timeCardService = ServiceFactory.CreateManageTimeCardService();
                timeCardService.GetEmployeeTimecardApprovalSummary(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value).Subscribe(
                    new TimeCardApprovalSummaryLoader(this)
                );
                timeCardService.GetEmployeeTimeCardForPeriod(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value, period).Subscribe(
                    new PayPeriodTimeCardLoader(this)
                );
            }
            catch (AppNetworkError e)
            {
                // These catches only see exceptions thrown while creating the service or
                // subscribing, such as a null EmployeeUid; later errors go through the observers.
                // An AppNetworkError here skips HandleError, so RefreshObj stays in its loading
                // state.
                Logger.ReportException(e);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                HandleError(e);
            }
        }
        /// <summary>
        /// Forwards each hour summary to Initialize and stream errors to HandleError; completion
        /// needs no action.
        /// </summary>
        private class PayPeriodTimeCardLoader : IObserver<TimeCardPayPeriodHourSummary>
        {
            readonly IObservableDataHandler<TimeCardPayPeriodHourSummary> _handler;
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
                _handler.HandleError(error);
            }

            public void OnCompleted()
            {
            }
        }
        /// <summary>
        /// Approval-summary errors are only logged, so a failed summary leaves the page's refresh
        /// and no-records state untouched.
        /// </summary>
        private class TimeCardApprovalSummaryLoader : IObserver<TimeCardApprovalSummary>
        {
            readonly IObservableDataHandler<TimeCardApprovalSummary> _handler;
            public TimeCardApprovalSummaryLoader(IObservableDataHandler<TimeCardApprovalSummary> handler)
            {
                _handler = handler;
            }

            public void OnNext(TimeCardApprovalSummary value)
            {
                _handler.Initialize(value);
            }

            public void OnError(Exception error)
            {
                Logger.ReportException(error);
            }

            public void OnCompleted()
            {
            }
        }
    }
}
