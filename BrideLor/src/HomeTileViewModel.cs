/*
 * Turns one home-screen feature into a tile whose TileTemplate moves from loading to done or
 * error. The constructor and ReloadTile both run LoadTile, whose switch on the feature picks a
 * service call. That call is subscribed either by a TileObserver wrapping one of the private Load
 * methods or by a loader object given this tile; the public Load methods take results that second
 * way. Each Load method posts its work through OnMainThread, passes the raw result to the matching
 * context on Util.Instance.AppContext, builds a TileDataModel and calls ShowDone. Failures in the
 * switch, in TileObserver and in posted updates all end in ErrorTemplate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.Models.Calendar;
using BrideLor.Models.CompanyNews;
using BrideLor.Models.ManageTimeOff;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Models.Recognition;
using BrideLor.Models.Time;
using BrideLor.Models.TimeOff;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using BrideLor.ViewModels.Home.Loaders;
using BrideLor.ViewModels.Time;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// One tile of the home screen. The tile shows the loading template while its feature's data
    /// is fetched, then the done template built from that data, or the error template when the
    /// fetch fails. Loading also initializes the feature's context in Util.Instance.AppContext,
    /// which the feature's pages are opened with. Service results arrive on background threads;
    /// every template switch and context update runs on the main thread.
    /// </summary>
    public class HomeTileViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed as the first argument of GetAllRecognitions, with 0 as the second, so the tile
        /// asks for a single batch of this size.
        /// </summary>
        const int RecognitionsPageSize = 50;

        /// <summary>
        /// Fixed at construction; it picks the request in LoadTile and is passed to every template
        /// and to the tracked error event name.
        /// </summary>
        readonly AppConstants.AppFeature _feature;
        /// <summary>
        /// Replaced as a whole on each step (loading, done, error); the previous view is simply
        /// dropped.
        /// </summary>
        View _tileTemplate;

        public AppConstants.AppFeature Feature => _feature;

        /// <summary>
        /// The template HomeTile shows as its content.
        /// </summary>
        public View TileTemplate
        {
            get { return _tileTemplate; }
            // Raises PropertyChanged on every set, even for the same object, so HomeTile always
            // refreshes its content.
            set
            {
                _tileTemplate = value;
                OnPropertyChanged(nameof(TileTemplate));
            }
        }

        /// <summary>
        /// Loading starts inside the constructor, so creating the tile already sends its request;
        /// Util.Instance must hold the selected client and context by then.
        /// </summary>
        public HomeTileViewModel(AppConstants.AppFeature feature)
        {
            _feature = feature;
            LoadTile();
        }

        /// <summary>
        /// Runs the same path as the constructor: loading template first, then a fresh request for
        /// the feature.
        /// </summary>
        public void ReloadTile()
        {
            LoadTile();
        }

        /// <summary>
        /// Shows the loading template and starts the feature's request. Features without data of
        /// their own show the done template at once.
        /// </summary>
        void LoadTile()
        {
            // Set synchronously on the caller's thread, before any request, so the tile never
            // shows stale done content while reloading.
            TileTemplate = new LoadingTemplate(_feature);

            try
            {
                // Most cases read ClientId and EmployeeUid.Value; a null client or a null
                // EmployeeUid throws here in the switch, and the catch below turns that into the
                // error template.
                var client = Util.Instance.SelectedClient;
                var context = Util.Instance.AppContext;
                switch (_feature)
                {
                    case AppConstants.AppFeature.TimeCard:
                        // Without punch access there is nothing to fetch, so the tile goes
                        // straight to done with empty data.
                        if (context.HasPunch)
                        {
                            ServiceFactory.CreateTimePunchService()
                                .GetRecentPunches(client.ClientId, client.EmployeeUid.Value)
                                .Subscribe(new TileObserver<List<Punch>>(LoadRecentPunches, HandleError));
                        }
                        else
                        {
                            ShowDone(new TileDataModel());
                        }
                        break;
                    case AppConstants.AppFeature.TimeSheet:
                        // The summary is asked for today, with the date written by
                        // DateTimeHelper.Get_enUS_DateString.
                        ServiceFactory.CreateTimeSheetService()
                            .GetEmployeeTimeSheetSummary(client.ClientId, client.EmployeeUid.Value, DateTimeHelper.Get_enUS_DateString(DateTime.Now))
                            .Subscribe(new TimeSheetSummariesLoader(this));
                        break;
                    case AppConstants.AppFeature.Pay:
                        // Both ids go as strings; a null EmployeeUid becomes an empty string here
                        // instead of throwing, unlike the cases using .Value.
                        ServiceFactory.CreateNextPayDateService()
                            .GetNextPayDateObservable(client.ClientId.ToString(), client.EmployeeUid.ToString())
                            .Subscribe(new TileObserver<NextPayDate>(LoadNextPayDate, HandleError));
                        break;
                    case AppConstants.AppFeature.PayActiv:
                        // The user id sent is a Guid derived from employee and client; names and
                        // email are null when UserInfo is null.
                        ServiceFactory.CreateNextPayDateService()
                            .GetPayActivInformation(new EarnedWagesRequestModel
                            {
                                UniqueUserId = EmployeeGuidHelper.NewGuid(client.EmployeeUid, client.ClientId).ToString(),
                                FirstName = Util.Instance.UserInfo?.FirstName,
                                LastName = Util.Instance.UserInfo?.LastName,
                                Email = Util.Instance.UserInfo?.EmailAddress,
                                EmployerID = client.ClientId
                            })
                            .Subscribe(new PayActivLoader(this));
                        break;
                    case AppConstants.AppFeature.Recognition:
                        // The only data request that uses no client or employee id.
                        ServiceFactory.CreateRecognitionService()
                            .GetAllRecognitions(RecognitionsPageSize, 0, null, null)
                            .Subscribe(new RecognitionsLoader(this));
                        break;
                    case AppConstants.AppFeature.Calendar:
                        ServiceFactory.CreateCalendarService()
                            .GetUserCalendarEventsObservable(client.ClientId, client.EmployeeUid.Value)
                            .Subscribe(new TileObserver<List<UserCalendarEventModel>>(LoadCalendarEvents, HandleError));
                        break;
                    case AppConstants.AppFeature.TimeOff:
                        ServiceFactory.CreateTimeOffService()
                            .GetTimeOffAccrualBalancesObservable(client.ClientId, client.EmployeeUid.Value, 6)
                            .Subscribe(new TimeOffBalancesLoader(this));
                        break;
                    case AppConstants.AppFeature.ManageTimeOff:
                        ServiceFactory.CreateTimeOffService()
                            .GetManagerTimeOffRequests(client.ClientId)
                            .Subscribe(new ManageTimeOffLoader(this));
                        break;
                    case AppConstants.AppFeature.ManageTimeCardApprovals:
                        ServiceFactory.CreateManageTimeCardService()
                            .GetTimeCardApprovals(client.ClientId)
                            .Subscribe(new TimeCardApprovalsLoader(this));
                        break;
                    case AppConstants.AppFeature.CompanyDirectory:
                        // Keyed by CompanyId, not ClientId like the other features.
                        ServiceFactory.CreateCompanyDirectoryService()
                            .GetCompanyDirectoryConfiguration(client.CompanyId.ToString())
                            .Subscribe(new DirectoryLoader(this));
                        break;
                    case AppConstants.AppFeature.MyDocuments:
                        ServiceFactory.CreateMyDocumentsService()
                            .GetMyDocumentsList(client.ClientId, client.EmployeeUid.Value)
                            .Subscribe(new MyDocumentsLoader(this));
                        break;
                    case AppConstants.AppFeature.CompanyNews:
                        ServiceFactory.CreateCompanyNewsService()
                            .GetCompanyNewsArticles(client.ClientId)
                            .Subscribe(new CompanyNewsLoader(this));
                        break;
                    case AppConstants.AppFeature.ATS:
                        ServiceFactory.CreateATSService()
                            .GetATSCounts(client.ClientId, Util.Instance.UserInfo?.EmailAddress)
                            .Subscribe(new ATSLoader(this));
                        break;
                    case AppConstants.AppFeature.TasksAndNotifications:
                        // The loader fills the tile once both lists are in, so lists of an
                        // earlier load must not count as arrived.
                        Util.Instance.EmployeeTasks = null;
                        Util.Instance.EmployeeNotifications = null;
                        // One loader instance subscribes to both requests, so it can tell when
                        // both lists have arrived.
                        var loader = new TasksAndNotificationsLoader(this);
                        var tasksService = ServiceFactory.CreateTasksAndNotificationsService();
                        tasksService.GetEmployeeTasks(client.ClientId, client.EmployeeUid.Value).Subscribe(loader);
                        tasksService.GetEmployeeNotifications(client.ClientId, client.EmployeeUid.Value).Subscribe(loader);
                        break;
                    case AppConstants.AppFeature.Ximble:
                        // LoadAppInstalled is async void: it returns at its first await and
                        // LoadTile finishes at once; the tile is shown later from OnMainThread.
                        LoadAppInstalled(AppConstants.XimbleUriScheme, installed => Util.Instance.IsXimbleAppInstalled = installed);
                        break;
                    case AppConstants.AppFeature.CompanyLearning:
                        LoadAppInstalled(AppConstants.LitmosUriScheme, installed => Util.Instance.IsLMSAppInstalled = installed);
                        break;
                    default:
                        // Benefits, Bswift, ManageEmployees and ViewAllPeople open their pages
                        // without tile data.
                        ShowDone(new TileDataModel());
                        break;
                }
            }
            catch (AppNetworkError networkError)
            {
                // Network errors are handled the same way as any other exception: reported, then
                // the error template.
                Logger.ReportException(networkError);
                HandleError(networkError);
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
                HandleError(exception);
            }
        }

        public void HandleError(Exception error)
        {
            // A null error comes from the Load methods that received no data; those show the error
            // template without a tracked event.
            if (error != null)
            {
                Logger.TrackEvent("Home tile failed to load - " + _feature, new Dictionary<string, string> { { "Error", error.Message } });
            }

            // Posted to the main thread because observer errors arrive on background threads; even
            // when called on the main thread, the switch is queued, not immediate.
            Device.BeginInvokeOnMainThread(() => TileTemplate = new ErrorTemplate(_feature, this));
        }

        void LoadRecentPunches(List<Punch> punches)
        {
            OnMainThread(() =>
            {
                // The context gets the raw list, which may be null, before any view models are
                // built.
                Util.Instance.AppContext.PunchclockContext?.InitializePunchClockContent(punches);
                // A null result gives an empty list; punches at 8:00 and 12:00 come out as 12:00
                // then 8:00.
                var data = new TileDataModel
                {
                    // Newest first: the done template takes the first punch as the last one.
                    Punches = (punches ?? new List<Punch>()).Select(p => new PunchViewModel(p))
                                                             .OrderByDescending(p => p.PunchDateTime)
                                                             .ToList()
                };
                // ShowDone returns the template so the server-time request below can reach its
                // view model.
                var doneTemplate = ShowDone(data);

                // The clock on the tile follows the server time; without it the tile still shows
                // the punches.
                var doneViewModel = (DoneTemplateViewModel)doneTemplate.BindingContext;
                // Failures here go to the done view model's HandleError, not the tile's, so the
                // punch list stays on screen.
                try
                {
                    var client = Util.Instance.SelectedClient;
                    ServiceFactory.CreateTimePunchService()
                        .GetServerTime(client.ClientId, client.EmployeeUid.Value)
                        .Subscribe(new PunchClockLoader(doneViewModel));
                }
                catch (Exception exception)
                {
                    Logger.ReportException(exception);
                    doneViewModel.HandleError(exception);
                }
            });
        }

        public void LoadTimeSheetSummaries(TimeSheetSummaries summaries)
        {
            OnMainThread(() =>
            {
                // A null summary or a missing current summary leaves TimeSheetHoursLogged null.
                Util.Instance.AppContext.TimeSheetContext?.InitializeTimeSheetSummaryContent(summaries);
                ShowDone(new TileDataModel
                {
                    TimeSheetHoursLogged = summaries?.CurrentTimeSheetSummary?.AllocationTotalString
                });
            });
        }

        void LoadNextPayDate(NextPayDate nextPayDate)
        {
            OnMainThread(() =>
            {
                Util.Instance.AppContext.PayContext?.InitializePayContent(nextPayDate);
                string nextPayDateText;
                // Three cases: no response means no scheduled paycheck, a CheckDate of
                // DateTime.MinValue means no date is available, anything else is formatted.
                if (nextPayDate == null)
                {
                    nextPayDateText = ResourceHandler.GetControlValue("PaycheckNotScheduled");
                }
                else if (nextPayDate.CheckDate == DateTime.MinValue)
                {
                    nextPayDateText = ResourceHandler.GetControlValue("PaycheckNotAvailable");
                }
                else
                {
                    // Formatted as weekday name, abbreviated month and day in the app language; an
                    // unknown culture name throws and OnMainThread shows the error template.
                    nextPayDateText = nextPayDate.CheckDate.Date.ToString("dddd, MMM d", new CultureInfo(BrideLorMainApp.Language));
                }

                ShowDone(new TileDataModel { NextPayDate = nextPayDateText });
            });
        }

        /// <summary>
        /// A new wage-advance link was generated with this response, so the tile may open it once
        /// within its lifetime (see DoneTemplate).
        /// </summary>
        public void LoadPayActiv(EarnedWagesResponseModel earnedWages)
        {
            OnMainThread(() =>
            {
                // A null response counts as a failure: error template, with no tracked event and
                // no settings change.
                if (earnedWages == null)
                {
                    HandleError(null);
                    return;
                }

                // The link time and the accessed flag are reset only for a non-null response, in
                // UTC.
                Settings.PayActivLinkGeneratedTime = DateTime.UtcNow;
                Settings.WasPayActivLinkAccessed = false;
                ShowDone(new TileDataModel { earnedWages = earnedWages });
            });
        }

        public void LoadRecognitions(RecognitionPaginatedResult<RecognitionModel> recognitions)
        {
            OnMainThread(() =>
            {
                // The tile also needs the user's recognition profile, taken from Util.Instance
                // rather than from this response.
                Util.Instance.AppContext.RecognitionContext?.InitializeRecognitionsContext(recognitions);
                ShowDone(new TileDataModel
                {
                    Recognitions = recognitions,
                    RecognitionsUserProfile = Util.Instance.RecognitionUserProfile
                });
            });
        }

        /// <summary>
        /// The next shift is the earliest shift that has not ended yet.
        /// </summary>
        void LoadCalendarEvents(List<UserCalendarEventModel> events)
        {
            OnMainThread(() =>
            {
                Util.Instance.AppContext.CalendarContext?.InitializeCalendarContent(events);
                // Keeps every shift, past ones included; EventType must equal "Shift" exactly.
                Util.Instance.MySchedule = events?.Where(e => e.EventType == "Shift").ToList();
                var culture = new CultureInfo(BrideLorMainApp.Language);
                // A shift that has started but not ended still counts. At 10:00, a shift from 9:00
                // to 17:00 beats one starting tomorrow, and a shift that ended at 9:00 is skipped.
                var nextShift = events?.Where(e => e.EventType == "Shift" && e.EndTime > DateTime.Now)
                                       .OrderBy(e => e.StartTime)
                                       .FirstOrDefault();
                var data = new TileDataModel();
                // Without an upcoming shift, both shift fields stay null.
                if (nextShift != null)
                {
                    data.NextShift = nextShift.StartTime.ToString("ddd, MMM d", culture);
                    // Start and end use "h:mm tt", giving for example "9:00 AM - 5:00 PM" in an
                    // English culture.
                    data.NextShiftTime = nextShift.StartTime.ToString("h:mm tt", culture) + " - " + nextShift.EndTime.ToString("h:mm tt", culture);
                }

                ShowDone(data);
            });
        }

        public void LoadTimeOffBalances(TimeOffAccrualModel accruals)
        {
            OnMainThread(() =>
            {
                // A null model or null balances becomes an empty list.
                Util.Instance.AppContext.TimeOffContext?.InitializeTimeOffContent(accruals);
                ShowDone(new TileDataModel
                {
                    TimeOffBalances = accruals?.Balances?.ToList() ?? new List<TimeOffAccrualDetails>()
                });
            });
        }

        public void LoadManageTimeOff(List<ManageTimeOffRequest> requests)
        {
            OnMainThread(() =>
            {
                // Null is replaced before the context sees it, so both the context and the count
                // below get a list.
                requests = requests ?? new List<ManageTimeOffRequest>();
                Util.Instance.AppContext.ManageTOContext?.InitializeManageTimeOffContent(requests);
                // Cleared after a fresh load so the flag only reflects changes made since this
                // fetch.
                Util.Instance.TimeOffRequestsUpdated = false;
                ShowDone(new TileDataModel
                {
                    PendingTimeOffRequests = requests.Count(r => r.StatusCode == "Pending").ToString()
                });
            });
        }

        /// <summary>
        /// Totals over every employee's current and previous pay period. A count of zero gives an
        /// empty string, which hides its line on the tile.
        /// </summary>
        public void LoadTimeCardApprovals(PayPeriodReviewModel payPeriodReview)
        {
            OnMainThread(() =>
            {
                Util.Instance.AppContext.ManageTimeCardApprovalsContext?.InitializeTimeCardApprovalsContext(payPeriodReview);
                // A null review gives an empty list, so all four counts are zero and all four
                // texts empty.
                var reviews = payPeriodReview?.EmployeePayPeriodReviews ?? new List<EmployeePayPeriodReview>();
                var critical = reviews.Sum(r => r.CriticalExceptions);
                // The total includes the critical ones: 2 critical and 3 non-critical give 5.
                var total = critical + reviews.Sum(r => r.NonCriticalExceptions);
                var missedPunches = reviews.Sum(r => r.MissedPunchRequests);
                // Counts employees, not pay periods: one who needs approval in both periods adds
                // 1.
                var approvals = reviews.Count(r => r.CurrentPayPeriod?.NeedsApproval == true || r.PreviousPayPeriod?.NeedsApproval == true);
                ShowDone(new TileDataModel
                {
                    PayPeriodReview = payPeriodReview,
                    TotalExceptions = CountText(total, "Exception", "Exceptions"),
                    CriticalExceptions = CountText(critical, "CriticalException", "CriticalExceptions"),
                    MissedPunchRequests = CountText(missedPunches, "MissedPunchRequest", "MissedPunchRequests"),
                    ApprovalsNeeded = CountText(approvals, "ApprovalNeeded", "ApprovalsNeeded")
                });
            });
        }

        public void LoadDirectory(DirectoryConfiguration configuration)
        {
            OnMainThread(() =>
            {
                // The directory tile shows no figures; only the context is filled.
                Util.Instance.AppContext.CompanyDirectoryContext?.InitializeCompanyDirectoryContext(configuration);
                ShowDone(new TileDataModel());
            });
        }

        public void LoadMyDocuments(List<Document> documents)
        {
            OnMainThread(() =>
            {
                // Without a documents context, the list only reaches the tile.
                var context = Util.Instance.AppContext.MyDocumentsContext;
                if (context != null)
                {
                    context.MyDocumentsList = documents;
                }

                ShowDone(new TileDataModel { MyDocuments = documents });
            });
        }

        public void LoadCompanyNewsArticles(List<Article> articles)
        {
            OnMainThread(() =>
            {
                var context = Util.Instance.AppContext.CompanyNewsContext;
                if (context != null)
                {
                    context.ArticleList = articles;
                }

                ShowDone(new TileDataModel { Articles = articles });
            });
        }

        public void LoadATSCounts(ATSCountsModel counts)
        {
            OnMainThread(() =>
            {
                // A null response shows the error template, with no tracked event.
                if (counts == null)
                {
                    HandleError(null);
                    return;
                }

                ShowDone(new TileDataModel
                {
                    ActiveJobs = counts.ActiveJobs,
                    NewApplicants = counts.NewApplicants,
                    OfferStage = counts.CandidatesInOfferStage
                });
            });
        }

        /// <summary>
        /// Called once both lists are in, or with nulls when either request failed. The tasks view
        /// model also updates the task count on the footer.
        /// </summary>
        public void LoadTasksAndNotifications(List<EmployeeTask> tasks, List<EmployeeNotification> notifications)
        {
            OnMainThread(() =>
            {
                // The context is initialized before the null check, so it also receives the nulls
                // of a failed request.
                Util.Instance.AppContext.TaskAndNotificationsContext?.InitializeTaskAndNotificationsContext(tasks, notifications);
                if (tasks == null || notifications == null)
                {
                    HandleError(null);
                    return;
                }

                ShowDone(new TileDataModel());
            });
        }

        /// <summary>
        /// The tiles that open another app show whether it is installed. Without a platform app
        /// handler the app counts as not installed.
        /// </summary>
        async void LoadAppInstalled(string uriScheme, Action<bool> setInstalled)
        {
            // Stays false when there is no handler or the check throws.
            var installed = false;
            try
            {
                var appHandler = DependencyService.Get<IAppHandler>();
                if (appHandler != null)
                {
                    // Execution may resume off the main thread, which is why the result is applied
                    // through OnMainThread.
                    installed = await appHandler.IsAppInstalled(uriScheme);
                }
            }
            catch (Exception exception)
            {
                // A failed check is only reported; the tile still shows done, as not installed.
                Logger.ReportException(exception);
            }

            OnMainThread(() =>
            {
                // The flag is stored on Util.Instance before the done template is built.
                setInstalled(installed);
                ShowDone(new TileDataModel());
            });
        }

        DoneTemplate ShowDone(TileDataModel data)
        {
            // A new template each time, built from the given data and this tile.
            var doneTemplate = new DoneTemplate(_feature, data, this);
            TileTemplate = doneTemplate;
            return doneTemplate;
        }

        /// <summary>
        /// Runs the update on the main thread; a failure shows the error template.
        /// </summary>
        void OnMainThread(Action update)
        {
            // Exceptions thrown by the update itself are reported and show the error template
            // directly, without the tracked event that HandleError adds.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    update();
                }
                catch (Exception exception)
                {
                    Logger.ReportException(exception);
                    TileTemplate = new ErrorTemplate(_feature, this);
                }
            });
        }

        /// <summary>
        /// Zero or negative gives an empty string, 1 uses the singular key, more uses the plural.
        /// For example, 3 with the keys Exception and Exceptions gives "3 " followed by the
        /// Exceptions resource text.
        /// </summary>
        static string CountText(int count, string singularKey, string pluralKey)
        {
            if (count <= 0)
            {
                return string.Empty;
            }

            return $"{count} {ResourceHandler.GetPropertyValue(count > 1 ? pluralKey : singularKey)}";
        }

        /// <summary>
        /// Forwards a service result and its error to the tile, for the features without a loader
        /// class of their own.
        /// </summary>
        class TileObserver<T> : IObserver<T>
        {
            /// <summary>
            /// Both delegates come from the tile: one Load method, and HandleError.
            /// </summary>
            readonly Action<T> _onNext;
            readonly Action<Exception> _onError;

            public TileObserver(Action<T> onNext, Action<Exception> onError)
            {
                _onNext = onNext;
                _onError = onError;
            }

            /// <summary>
            /// Completion is ignored, so a sequence that completes without a value leaves the
            /// loading template showing.
            /// </summary>
            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
                _onError(error);
            }

            public void OnNext(T value)
            {
                _onNext(value);
            }
        }
    }
}
