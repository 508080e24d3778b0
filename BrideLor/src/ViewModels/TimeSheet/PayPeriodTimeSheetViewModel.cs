/*
 * Loads one pay period's time sheet and the employee's time card approval summary, and posts
 * approval of that period. LoadData subscribes a nested loader class to each service; the loaders
 * call back into the matching Initialize overload, or into HandleError. Initialize for the time
 * sheet updates the bound properties on the main thread and then raises DataLoaded.
 * CurrentPayPeriod and ProcessingDate must be set before LoadData, because they choose the period
 * and drive the days-left text. The approval command reads PayPeriodData's dates, so it relies on
 * a time sheet having been loaded first.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using FormsToolkit;
using Newtonsoft.Json;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Services;
using BrideLor.Services.Factory;
using Xamarin.Forms;

namespace BrideLor.ViewModels.TimeSheet
{
    public class PayPeriodTimeSheetViewModel : ViewModelBase, IObservableDataHandler<TimeSheetDailyDetail>, IObservableDataHandler<TimeCardApprovalSummary>
    {
        #region Public Members

        /// <summary>
        /// A settable delegate property rather than an event, so assigning it replaces any earlier
        /// handler. It fires only after a non-null time sheet has been applied.
        /// </summary>
        public EventHandler DataLoaded { get; set; }
        /// <summary>
        /// Raised after a non-null approval summary is stored.
        /// </summary>
        public event EventHandler HandleGetTimeSheetApproval;
        /// <summary>
        /// Raised only when the post returns OK and the parsed body has a non-blank
        /// DateApprovedString.
        /// </summary>
        public event EventHandler HandlePostTimeSheetApproval;

        /// <summary>
        /// Chooses between the current and previous summary dates in LoadData, and turns on the
        /// days-left text in Initialize.
        /// </summary>
        public bool CurrentPayPeriod;
        /// <summary>
        /// Sent to the time sheet service as yyyy-MM-dd, and subtracted from the period end date to
        /// count the days left.
        /// </summary>
        public DateTime ProcessingDate;

        /// <summary>
        /// Its StartDate and EndDate become the approval request's dates. If it is still null, the
        /// post throws and the caller gets the generic approval error alert.
        /// </summary>
        public TimeSheetDailyDetail PayPeriodData { get; set; }

        /// <summary>
        /// The setter is private and runs only in the constructor. LoadData and HandleError change
        /// members of the same instance instead, so those changes raise no PropertyChanged from
        /// this class.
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
        
        public bool PopupVisible
        {
            get => _popupVisible;
            set
            {
                _popupVisible = value;
                OnPropertyChanged(nameof(PopupVisible));
            }
        }
        
        public string PayPeriodDatesText
        {
            get => _payPeriodDatesText;
            set
            {
                _payPeriodDatesText = value;
                OnPropertyChanged("PayPeriodDatesText");
            }
        }
        
        /// <summary>
        /// Set to the loading text by LoadData, and to the no-records text when the service returns
        /// no time sheet. A successful load leaves it unchanged.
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
        
        public bool HasPayPeriodData
        {
            get => _hasPayPeriodData;
            set
            {
                _hasPayPeriodData = value;
                OnPropertyChanged("HasPayPeriodData");
            }
        }
        
        public string ThisPeriodEndsInDays
        {
            get => _thisPeriodEndsInDays;
            set
            {
                _thisPeriodEndsInDays = value;
                OnPropertyChanged("ThisPeriodEndsInDays");
            }
        }

        public TimeCardApprovalSummary TimeSheetApprovalSummaryData
        {
            get => _timeSheetApprovalSummaryData;
            set
            {
                _timeSheetApprovalSummaryData = value;
                OnPropertyChanged("TimeSheetApprovalSummaryData");
            }
        }

        public string ApprovalVerbiage
        {
            get => _approvalVerbiage;
            set
            {
                _approvalVerbiage = value;
                OnPropertyChanged("ApprovalVerbiage");
            }
        }

        public TimeCardApprovalResponse TimeSheetApprovalPostDetailsData
        {
            get => _timeSheetApprovalPostDetailsData;
            set
            {
                _timeSheetApprovalPostDetailsData = value;
                OnPropertyChanged("TimeSheetApprovalPostDetailsData");
            }
        }

        /// <summary>
        /// True when at least one day in the loaded time sheet is locked.
        /// </summary>
        public bool IsLocked
        {
            get => _isLocked;
            set
            {
                _isLocked = value;
                OnPropertyChanged("IsLocked");
            }
        }

        /// <summary>
        /// Both start as empty objects so bindings see non-null values before any data arrives. A
        /// null approval summary never replaces the default.
        /// </summary>
        private TimeCardApprovalSummary _timeSheetApprovalSummaryData = new TimeCardApprovalSummary();
        private TimeCardApprovalResponse _timeSheetApprovalPostDetailsData = new TimeCardApprovalResponse();
        
        public ICommand PostTimeSheetApprovalCommand { get; private set; }

        #endregion

        #region Private Members

        private readonly IActivityIndicator _activityIndicator;

        private RefreshObject _refreshObj;

        private readonly IToast _toastInterface;

        private bool _popupVisible;

        private string _payPeriodDatesText;

        private string _noRecordsText;

        private bool _hasPayPeriodData;

        private string _thisPeriodEndsInDays;
        private string _approvalVerbiage;
        private bool _isLocked;

        #endregion

        public PayPeriodTimeSheetViewModel()
        {
            PopupVisible = false;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _toastInterface = DependencyService.Get<IToast>();

            //refresh object set up
            RefreshObj = new RefreshObject();
            RefreshObj.ErrorText = ResourceHandler.GetControlValue("lblTimeSheetRefreshError");
            
            // The popup hide and the indicator show are queued on the main thread but not awaited,
            // so the post can start before the UI updates. The indicator is hidden again by
            // PostTimeSheetApproval on both the online and offline paths.
            PostTimeSheetApprovalCommand = new Command(async () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    PopupVisible = false;
                    _activityIndicator?.ShowActivityIndicator();
                });

                await PostTimeSheetApproval();
            });
        }

        /// <summary>
        /// Checks reachability before doing any work. Every outcome ends with the activity
        /// indicator hidden, and every failure ends with an alert or the network error.
        /// </summary>
        private async Task PostTimeSheetApproval()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                try
                {
                    var request = new TimeCardApprovalRequest()
                    {
                        ClientId = Util.Instance.SelectedClient.ClientId,
                        EmployeeUid = (long) Util.Instance.SelectedClient.EmployeeUid,
                        StartDate = DateTimeHelper.Get_enUS_DateString(PayPeriodData.StartDate),
                        EndDate = DateTimeHelper.Get_enUS_DateString(PayPeriodData.EndDate)
                    };
                    
                    // Call API

                    var service = ServiceFactory.CreateManageTimeCardService();

                    var postResult = await service.PostTimeCardApproval(request);

                    // Any status other than 200 gets the same generic approval alert as an empty
                    // or unparsable body.
                    if (postResult.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        TimeSheetApprovalPostDetailsData =
                            JsonConvert.DeserializeObject<TimeCardApprovalResponse>(await postResult.Content
                                .ReadAsStringAsync());

                        // The event is raised before IsFormattedApprovedStringVisibile is set, so
                        // handlers run before this method sets that flag to true.
                        if (TimeSheetApprovalPostDetailsData != null &&
                            !String.IsNullOrWhiteSpace(TimeSheetApprovalPostDetailsData.DateApprovedString))
                        {
                            HandlePostTimeSheetApproval?.Invoke(this, EventArgs.Empty);

                            TimeSheetApprovalPostDetailsData.IsFormattedApprovedStringVisibile = true;

                            _toastInterface.ShowToast(
                                ResourceHandler.GetControlValue(
                                    "lblTimeSheetApprovalSuccess"), true, true);
                        }
                        else
                        {
                            AlertsHelper.DisplayAlertWithDictionaryData(
                                "AlertTimeSheetApproval",
                                "TimeSheetApprovalErrorMessage", "AlertOk");
                        }
                    }
                    else
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("AlertTimeSheetApproval",
                            "TimeSheetApprovalErrorMessage", "AlertOk");
                    }
                }
                catch (AppNetworkError anExc)
                {
                    Logger.ReportException(anExc);
                    AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage",
                        "AlertOk");
                }
                catch (Exception exc)
                {
                    Logger.ReportException(exc);
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertTimeSheetApproval",
                        "TimeSheetApprovalErrorMessage", "AlertOk");
                }
                finally
                {
                    // Tracked for every attempt made while the network is reachable, whether or
                    // not the approval succeeded.
                    Logger.TrackEvent("User Approved Time Sheet");

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _activityIndicator?.HideActivityIndicator();
                    });
                }
            }
            else
            {
                // Offline, nothing is tracked; the indicator shown by the command is hidden and
                // the app's network error is displayed.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
                BrideLorMainApp.DisplayNetworkError();
            }
        }

        public void LoadData()
        {
            // Shows the loading text and clears DataRefresh, which HandleError sets back to true
            // on failure.
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTimeSheet");
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            
            // The try covers only what is thrown while creating the services and subscribing.
            // Failures reported through the observables go to the loader classes' OnError instead.
            try
            {
                var manageTimeCardSvc = ServiceFactory.CreateManageTimeCardService();

                var timeSheetService = ServiceFactory.CreateTimeSheetService();

                // Errors from this subscription are only logged, so a failed summary leaves the
                // defaults in place and does not switch the page into its error state.
                manageTimeCardSvc
                    .GetEmployeeTimecardApprovalSummary(Util.Instance.SelectedClient.ClientId, (long) Util.Instance.SelectedClient.EmployeeUid)
                    .Subscribe(new TimeSheetApprovalSummaryLoader(this));

                // .Date drops the time part. A null anywhere in the shared summary chain throws,
                // and the general catch turns that into HandleError.
                var payPeriodStart = (CurrentPayPeriod
                    ? Util.Instance.AppContext.TimeSheetContext.TimeSheetSummaryViewModel.TimeSheetSummaries
                      .CurrentTimeSheetSummary.StartDate
                    : Util.Instance.AppContext.TimeSheetContext.TimeSheetSummaryViewModel.TimeSheetSummaries
                      .PreviousTimeSheetSummary.StartDate).Date;

                var payPeriodEnd = (CurrentPayPeriod
                    ? Util.Instance.AppContext.TimeSheetContext.TimeSheetSummaryViewModel.TimeSheetSummaries
                      .CurrentTimeSheetSummary.EndDate
                    : Util.Instance.AppContext.TimeSheetContext.TimeSheetSummaryViewModel.TimeSheetSummaries
                      .PreviousTimeSheetSummary.EndDate).Date;

                timeSheetService.GetTimeSheet(Util.Instance.SelectedClient.ClientId, (long) Util.Instance.SelectedClient.EmployeeUid, ProcessingDate.Date.ToString("yyyy-MM-dd"),
                                              payPeriodStart.Date.ToString("yyyy-MM-dd"), payPeriodEnd.Date.ToString("yyyy-MM-dd"))
                                .Subscribe(new TimeSheetLoader(this));
            }
            catch (AppNetworkError anExc)
            {
                Logger.ReportException(anExc);
                Device.BeginInvokeOnMainThread(() => { _activityIndicator?.HideActivityIndicator(); });
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError(exc);
            }
        }

        /// <summary>
        /// The exception argument is not used. The method reverses LoadData's start state: it hides
        /// the no-records text, sets DataRefresh, and sets HasPayPeriodData to false.
        /// </summary>
        public void HandleError(Exception exc)
        {
            Device.BeginInvokeOnMainThread(() => { _activityIndicator?.HideActivityIndicator(); });


            HasPayPeriodData = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }

        public void Initialize(TimeSheetDailyDetail data)
        {
            // The whole body is queued on the main thread because it sets bound properties and
            // raises DataLoaded.
            Device.BeginInvokeOnMainThread(() =>
            {
                // With no time sheet, only the no-records text and the indicator change, and
                // DataLoaded is not raised.
                if (data == null)
                {
                    NoRecordsText = ResourceHandler.GetPropertyValue("NoTimeSheetRecords");

                    _activityIndicator?.HideActivityIndicator();
                    return;
                }

                PayPeriodData = new TimeSheetDailyDetail();

                PayPeriodData = data;

                // Throws if TimeCardDays is null; the throw happens inside the queued main-thread
                // action, not in LoadData's try.
                var isLocked = PayPeriodData.TimeCardDays.FindIndex(x => x.IsLocked) >= 0;

                IsLocked = isLocked;
                
                var daysLeft = String.Empty;
                // Days left are shown only for the current period. For a previous period, or an
                // end date before ProcessingDate, the text stays empty.
                if (CurrentPayPeriod)
                {
                    // Both sides use .Date, so the difference is whole days. For example, an end
                    // date two days after the processing date gives Days = 2, which selects the
                    // format string with 2 inserted. An end date one day later selects the one-day
                    // string, and the same day selects the ends-today string.
                    var endsInDays = (data.PayPeriodEndDate.Date - ProcessingDate.Date);

                    if (endsInDays.Days == 0)
                    {
                        daysLeft = String.Format(ResourceHandler.GetPropertyValue("lblEndsToday"));
                    }
                    else if (endsInDays.Days == 1)
                    {
                        daysLeft = String.Format(ResourceHandler.GetPropertyValue("lblEndsIn1DayFormat"));
                    }
                    else if (endsInDays.Days > 1)
                    {
                        daysLeft = String.Format(ResourceHandler.GetPropertyValue("lblEndsInDaysFormat"),
                                                 endsInDays.Days);
                    }
                }

                ThisPeriodEndsInDays = daysLeft;

                // Month abbreviations and the other parts of both dates come from the culture
                // named by BrideLorMainApp.Language.
                PayPeriodDatesText =
                    $"{data.PayPeriodStartDate.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language))} - {data.PayPeriodEndDate.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language))}";

                DataLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Unlike the time sheet overload, this runs on whatever thread the observable calls OnNext
        /// from.
        /// </summary>
        public void Initialize(TimeCardApprovalSummary data)
        {
            if (data == null)
            {
                return;
            }

            TimeSheetApprovalSummaryData = data;
            ApprovalVerbiage = data.ApprovalCheckboxVerbiage;

            HandleGetTimeSheetApproval?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Adapts the time sheet observable to the handler. Every value received calls Initialize
        /// again, and an error calls HandleError.
        /// </summary>
        private class TimeSheetLoader : IObserver<TimeSheetDailyDetail>
        {
            private readonly IObservableDataHandler<TimeSheetDailyDetail> _handler;

            public TimeSheetLoader(IObservableDataHandler<TimeSheetDailyDetail> handler)
            {
                _handler = handler;
            }

            public void OnNext(TimeSheetDailyDetail value)
            {
                _handler.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _handler.HandleError(error);
            }

            public void OnCompleted()
            { }
        }

        /// <summary>
        /// Errors here are logged only, so the handler is never told about them and
        /// HandleGetTimeSheetApproval is not raised.
        /// </summary>
        private class TimeSheetApprovalSummaryLoader : IObserver<TimeCardApprovalSummary>
        {
            private readonly IObservableDataHandler<TimeCardApprovalSummary> _handler;

            public TimeSheetApprovalSummaryLoader(IObservableDataHandler<TimeCardApprovalSummary> handler)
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
            { }
        }
    }

}
