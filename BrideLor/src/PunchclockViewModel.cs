/*
 * Drives the punch clock screen: it shows the server clock and time zone, lists recent punches,
 * and enables the punch button only outside a 60-second lockout after a punch. The constructor
 * restores any state saved for the selected client and arms the lockout timers. It then asks the
 * time-punch service for the server time and recent punches. ServerTimeLoader and
 * RecentPunchesLoader hand those results to the two Initialize overloads, which update bound
 * properties on the main thread. CreatePunch and TryAddPunch record a new punch, start the lockout
 * and save state through StateHelper, so that a view model rebuilt by PunchclockContext can resume
 * the lockout.
 */
using System;
using Xamarin.Forms;
using BrideLor.ViewModels.Dashboard;
using BrideLor.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using BrideLor.Models.Time;
using BrideLor.Services.Factory;
using BrideLor.Interfaces;
using BrideLor.ViewModels.Time;
using System.Linq;

namespace BrideLor
{
    public class PunchclockViewModel : ViewModels.ViewModelBase, 
                                       ViewModels.Time.IPunchCollection,
                                       IObservableDataHandler<ServerTimeModel>,
                                       IObservableDataHandler<List<Punch>>,
                                       IMemento<PunchclockContentState>,
                                       IDisposable
    {
        #region Private Variables

        /// <summary>
        /// Lockout length in milliseconds (60 s). It is the one-shot delay for _enablePunchTimer
        /// and the cap in SetupTimers.
        /// </summary>
        private const int PunchButtonTimerInterval = 60000;
        /// <summary>
        /// Cap that TryAddPunch keeps on RecentPunches. Lists loaded through Initialize are not
        /// trimmed to it.
        /// </summary>
        private const int MaxRecentPunches = 6;

        private string _titleText;
        private string _titleMeridiemText;
        private string _subTitleText;
        private string _noRecordsText;
        private int _clientID;
        private bool _disposed;

        private bool _hasPunchesData;
        private volatile bool _canPunch;
        /// <summary>
        /// Read once at construction, so it fixes whether CreatePunch uses the detail form or the
        /// quick punch for this instance.
        /// </summary>
        private readonly bool _hasDetailPunch;
        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// PunchclockContext handlers. They post to the main thread and update whichever view model
        /// the context holds when they run.
        /// </summary>
        private readonly Action<DateTime> _timeAction;
        private readonly Action<string> _timeZone;
        /// <summary>
        /// Start of the lockout. GetState saves it, and SetupTimers measures the remaining lockout
        /// from the saved value.
        /// </summary>
        private DateTime _recentPunchDateTime;
        private Color _actionBackgroundColor;
        /// <summary>
        /// State stored for this client before construction, or null if none was stored. When it is
        /// present, Initialize(ServerTimeModel) does not force CanPunch to true.
        /// </summary>
        private PunchclockContentState _previousState;

        private ObservableCollection<PunchViewModel> _recentPunches;
        /// <summary>
        /// Punches passed in by the caller. While set, LoadRecentPunches uses them instead of
        /// fetching; Initialize clears the field so later refreshes go to the server.
        /// </summary>
        private List<Punch> _punches;

        /// <summary>
        /// _enablePunchTimer ends the lockout that follows a new punch; _punchStateTimer ends a
        /// lockout restored from saved state.
        /// </summary>
        private Timer _enablePunchTimer;
        private Timer _punchStateTimer;

        #endregion Private Variables

        #region Public Properties

        public string TitleText
        {
            get { return _titleText; }
            set
            {
                _titleText = value;
                OnPropertyChanged(nameof(TitleText));
            }
        }

        public string SubTitleText
        {
            get { return _subTitleText; }
            set
            {
                // iOS keeps the value as given, and Android upper-cases non-empty text. On any
                // other platform the stored value is not changed, but the change notification
                // still fires.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        _subTitleText = value;
                        break;
                    case Device.Android:
                        if (string.IsNullOrEmpty(value))
                        {
                            _subTitleText = value;
                        }
                        else
                        {
                            _subTitleText = value.ToUpper();
                        }
                        break; 
                }

                OnPropertyChanged(nameof(SubTitleText));
            }
        }

        public string TitleMeridiemText
        {
            get { return _titleMeridiemText; }
            set
            {
                _titleMeridiemText = value;
                OnPropertyChanged(nameof(TitleMeridiemText));
            }
        }

        string _createPunchText { get; set; }
        public string CreatePunchText
        {
            get { return _createPunchText; }
            set
            {
                _createPunchText = value;
                OnPropertyChanged(nameof(CreatePunchText));
            }
        }

        public Color ActionBackgroundColor
        {
            get { return _actionBackgroundColor; }
            set
            {
                _actionBackgroundColor = value;
                OnPropertyChanged(nameof(ActionBackgroundColor));
            }
        }

        /// <summary>
        /// Besides raising the change, the setter recolors the action background: blue while
        /// punching is allowed, gray during the lockout.
        /// </summary>
        public bool CanPunch
        {
            get { return _canPunch; }
            set
            {
                _canPunch = value;
                OnPropertyChanged(nameof(CanPunch));
                ActionBackgroundColor = _canPunch ? AppConstants.ColorBlue2 : AppConstants.ColorGray4;
            }
        }

        public ObservableCollection<PunchViewModel> RecentPunches
        {
            get { return _recentPunches; }
            set
            {
                _recentPunches = value;
                OnPropertyChanged(nameof(RecentPunches));
            }
        }

        public bool HasPunchesData
        {
            get { return _hasPunchesData; }
            set
            {
                _hasPunchesData = value;
                OnPropertyChanged(nameof(HasPunchesData));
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

        /// <summary>
        /// Holds the punch flow that CreatePunch started last, either the detail form or the quick
        /// punch.
        /// </summary>
        public PunchViewModelBase PunchViewModel { get; private set; }

        public System.Windows.Input.ICommand RefreshRecentPunchesCommand { get; private set; }

        public System.Windows.Input.ICommand CreatePunchCommand { get; private set; }

        #endregion Public Properties

        /// <summary>
        /// CreatePunch navigates through this page, and RefreshPunches expects it to be a
        /// PunchclockView.
        /// </summary>
        public ContentPage View { get; set; }

        #region Constructors

        /// <summary>
        /// Errors during setup are reported and shown as an alert instead of being thrown, which
        /// can leave the object partly set up. For example, when LoadData throws, the recent
        /// punches are never loaded.
        /// </summary>
        public PunchclockViewModel(List<Punch> punches)
        {
            try
            {
                _punches = punches;
                _hasDetailPunch = Util.Instance.AccessPermissions.HasESSDetailPunch;
                _activityIndicator = DependencyService.Get<IActivityIndicator>();
                _clientID = Util.Instance.SelectedClient.ClientId;
                _timeAction = Util.Instance.AppContext.PunchclockContext.OnPunchclockTimer;
                _timeZone = Util.Instance.AppContext.PunchclockContext.OnTimeZoneAction;

                // Placeholders so the labels are not empty before the clock callback or the cached
                // server time fills them.
                TitleText = "--:--";
                SubTitleText = " ";
                TitleMeridiemText = string.Empty;

                // The context handler changes the display only once Util.Instance.ServerTime has a
                // real date, so DateTime.Now here just sets the callback's argument.
                _timeAction(Util.Instance.ServerTime != default(DateTime)
                    ? Util.Instance.ServerTime
                    : DateTime.Now);

                _actionBackgroundColor = AppConstants.ColorGray4;

                // Seeds the lockout start from the last punch the app knows about.
                if (Util.Instance.LastPunch != null)
                    _recentPunchDateTime = Convert.ToDateTime(
                        Util.Instance.LastPunch.ActualDateTime,
                        DateTimeHelper.EngCulture);

                // Leaves _previousState null when nothing is stored for this client.
                Helpers.StateHelper.Instance.TryGetPunchclockState(_clientID, out _previousState);

                // Without saved state, punching starts disabled; SetupTimers or
                // Initialize(ServerTimeModel) enables it.
                CanPunch = _previousState?.CanPunch ?? false;
                CreatePunchText = ResourceHandler.GetPropertyValue("CreatePunch");

                // Shows the cached server time right away, before the new server time request
                // returns.
                if (Util.Instance.ServerTime.Date != DateTime.MinValue.Date)
                {
                    TitleText = $"{Util.Instance.ServerTime:hh:mm}";
                    SubTitleText = Util.Instance.TimeZone.ToLocalizedString();
                    TitleMeridiemText = $"{Util.Instance.ServerTime:tt}".ToUpper();
                }
                else
                {
                    TitleText = "--:--";
                    SubTitleText = string.Empty;
                    TitleMeridiemText = string.Empty;
                }

                RefreshRecentPunchesCommand = new Command(LoadRecentPunches);
                CreatePunchCommand = new Command(CreatePunch);

                // SetupTimers runs first so _enablePunchTimer exists before TryAddPunch can arm
                // it. LoadData throws when the client has no employee, and the catch then skips
                // LoadRecentPunches.
                SetupTimers();
                LoadData();
                LoadRecentPunches();

            }
            catch (AppNetworkError appNetworkError)
            {
                Logger.ReportException(appNetworkError);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
        }

        #endregion Constructors

        #region Public Methods

        public void TryAddPunch(Punch punch)
        {
            // A restricted punch is neither listed nor allowed to start the lockout.
            if (Util.Instance.PunchWasRestricted) return;
            if (punch != null && RecentPunches != null)
            {
                // ActualDateTime holds only the date; the lockout armed below starts now.
                _recentPunchDateTime = DateTime.Now;

                // At the cap the last (oldest) entry is removed before inserting. For example, 6
                // entries lose index 5 and the new punch goes to index 0, leaving 6.
                if (RecentPunches.Count > 0 && RecentPunches.Count == MaxRecentPunches)
                {
                    RecentPunches.Remove(RecentPunches[MaxRecentPunches - 1]);
                }

                // The newest punch goes first, matching the descending order that Initialize uses.
                RecentPunches.Insert(0, new PunchViewModel(punch));
                HasPunchesData = true;

                CanPunch = false;

                // Saved once the lockout has begun, so a rebuilt view model can restore the lockout
                // from RecentPunchDateTime.
                StateHelper.Instance.SetPunchclockState(_clientID, GetState());
                // A different resource lookup from the constructor: GetControlValue with
                // "lblPunchCaptured", not GetPropertyValue.
                CreatePunchText = ResourceHandler.GetControlValue("lblPunchCaptured");

                // One-shot: fires once after 60000 ms with no period, and its callback then
                // disarms it.
                _enablePunchTimer.Change(PunchButtonTimerInterval, Timeout.Infinite);
                // Saved so a later Initialize(List<Punch>) can merge this punch when the server
                // list lacks it.
                Util.Instance.LastPunch = punch;
            }
        }

        /// <summary>
        /// Punches as the home tile does: detail-punch users fill in the modal form, which adds its
        /// punch here through TryAddPunch; the others punch at once. Ignored during the lockout.
        /// </summary>
        private async void CreatePunch()
        {
            // Ignored during the lockout and without a valid session.
            if (!CanPunch || !Util.Instance.HasValidSession()) return;
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                BrideLorMainApp.DisplayNetworkError();
                return;
            }
            var punchService = ServiceFactory.CreateTimePunchService();
            var toast = DependencyService.Get<IToast>();
            // The detail path ends once the modal is shown. The form's view model receives this
            // instance and adds its punch through TryAddPunch.
            if (_hasDetailPunch)
            {
                var pvm = new DetailTimePunchViewModel(this, punchService, toast, null);
                PunchViewModel = pvm;
                await View.Navigation.PushModalAsync(new DetailPunchView(pvm));
                return;
            }
            PunchViewModel = new QuickTimePunchViewModel(punchService, toast, null);
            // On the quick path the punch is awaited and added here; TryAddPunch ignores a null
            // punch.
            var punch = await PunchViewModel.PerformPunch();
            TryAddPunch(punch);
            var attestation = Util.Instance.LastPunchResponse?.AttestationResponse;
            // The survey appears only for an accepted, unrestricted punch whose attestation is
            // marked shown and has responses; the toast follows the modal push.
            if (punch != null && !Util.Instance.PunchWasRestricted && attestation?.HasShown == true
                && attestation.AttestationSurvey != null && attestation.AttestationSurvey.Responses.Any())
            {
                await View.Navigation.PushModalAsync(new PunchSurveyView(), false);
                toast.ShowToast(ResourceHandler.GetPropertyValue("PunchCaptured"), true);
            }
        }

        public void RefreshPunches()
        {
            (View as PunchclockView).RefreshLabels();
        }

        /// <summary>
        /// Only punches whose Status is "AUTO" in any letter case, and whose client is the
        /// currently selected one, are saved. The list is empty when RecentPunches was never
        /// loaded.
        /// </summary>
        public PunchclockContentState GetState()
        {

            return new PunchclockContentState
            {
                ClientId = _clientID,
                CanPunch = CanPunch,
                RecentPunchDateTime = _recentPunchDateTime,
                RecentPunches = RecentPunches == null
                    ? new List<PunchViewModel>()
                    : RecentPunches.Where(rp => rp.PunchModel.Status.ToUpper().Equals("AUTO") &&
                                           rp.PunchModel.ClientId == Util.Instance.SelectedClient.ClientId)
                    .ToList()
            };
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Marshals to the main thread, swaps the list for the no-punches message and hides the
        /// activity indicator. Failures while posting are only logged.
        /// </summary>
        private void HandleError()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    HasPunchesData = false;
                    NoRecordsText = ResourceHandler.GetPropertyValue("NoPunchesMessage");
                    _activityIndicator?.HideActivityIndicator();
                });
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
            }
        }

        /// <summary>
        /// Date, hour and minute come from the server and seconds from the device clock. For
        /// example, a server time of 14:05 with device seconds 37 gives 14:05:37.
        /// </summary>
        public void Initialize(ServerTimeModel serverTime)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var now = DateTime.Now;
                Util.Instance.ServerTime = new DateTime(serverTime.Time.Year, serverTime.Time.Month, serverTime.Time.Day,
                    serverTime.Time.Hour, serverTime.Time.Minute, now.Second);
                Util.Instance.TimeZone = serverTime.TimeZone;

                // Only a fresh view model is enabled here. With saved state, CanPunch keeps the
                // restored value until a lockout timer fires.
                if (_previousState == null)
                {
                    CanPunch = true;
                }

                CreatePunchText = CanPunch
                    ? ResourceHandler.GetPropertyValue("CreatePunch")
                    : ResourceHandler.GetPropertyValue("lblPunchCaptured");

                // Pushes the new time and zone through the context, which posts the label updates
                // to the main thread.
                _timeAction(Util.Instance.ServerTime);
                _timeZone(serverTime.TimeZone);
            });
        }

        /// <summary>
        /// Runs on the main thread and rebuilds RecentPunches from the fetched or passed-in list.
        /// It may also merge Util.Instance.LastPunch into the list.
        /// </summary>
        public void Initialize(List<Punch> recentPunches)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (recentPunches == null)
                {
                    recentPunches = new List<Punch>();
                }

                // Replaced with an empty list first, so a failure below still leaves a non-null,
                // empty collection.
                RecentPunches = new ObservableCollection<PunchViewModel>();
                try
                {
                    List<PunchViewModel> punchViewModels = recentPunches.Select(rp => new PunchViewModel(rp)).OrderByDescending(rp => rp.PunchDateTime).ToList();
                    var lastPunches = new List<PunchViewModel>();
                    // This check matches "Auto" exactly, whereas GetState ignores letter case.
                    if (Util.Instance.LastPunch != null && Util.Instance.LastPunch.Status == "Auto")
                        lastPunches.Add(new PunchViewModel(Util.Instance.LastPunch));

                    // The locally recorded punch is added only when the list is empty or its
                    // newest punch is older. For example, a newest fetched punch at 09:00 and a
                    // LastPunch at 09:05 means LastPunch is added.
                    if (lastPunches.Count > 0)
                    {
                        if (recentPunches.Count > 0)
                        {
                            PunchViewModel firstInCollectionPunch = punchViewModels.Any()
                                ? punchViewModels.First(): null;
                            PunchViewModel lastPunch = lastPunches.OrderByDescending(pp => pp.PunchModel.DateTime).First();
                            if (firstInCollectionPunch == null || firstInCollectionPunch.PunchDateTime < lastPunch.PunchDateTime)
                                punchViewModels.AddRange(lastPunches);
                        }
                        else if (recentPunches.Count == 0)
                            punchViewModels.AddRange(lastPunches);
                    }

                    // Sorted again so an appended LastPunch takes its place in descending date
                    // order.
                    RecentPunches =
                        new ObservableCollection<PunchViewModel>(punchViewModels
                            .OrderByDescending(rp => rp.PunchDateTime).ToList());

                    if (_recentPunches != null && _recentPunches.Count > 0)
                    {
                        HasPunchesData = true;
                        // When no listed punch has status "Auto", the newest listed punch becomes
                        // Util.Instance.LastPunch.
                        if (!RecentPunches.Where(p => p.PunchModel.Status == "Auto").Any())
                        {
                            Util.Instance.LastPunch = RecentPunches.First().PunchModel;
                        }
                    }
                    else
                    {
                        HasPunchesData = false;
                        NoRecordsText = ResourceHandler.GetPropertyValue("NoPunchesMessage");
                    }
                }
                catch (Exception exc)
                {
                    Logger.ReportException(exc);
                    HandleError();
                }
                finally
                {
                    // Clearing the passed-in punches here makes every later LoadRecentPunches call
                    // fetch from the server.
                    _punches = null;
                    _activityIndicator.HideActivityIndicator();

                    // Stops the pull-to-refresh spinner if this load was started by a pull.
                    if (View is IPullToRefreshHandler handler)
                    {
                        if (handler.IsCurrentlyRefreshing)
                        {
                            handler.EndPullToRefresh();
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Saved state is restored by the constructor and SetupTimers; this method leaves the
        /// object unchanged.
        /// </summary>
        public void SetState(PunchclockContentState state)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the "TC" message subscription held by this instance is removed, and only on an
        /// explicit Dispose. _disposed is set in either case.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!_disposed)
                {
                    if (disposing)
                    {
                        MessagingCenter.Unsubscribe<BrideLorMainApp, DateTime>(this, "TC");
                    }
                }
                _disposed = true;
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError();
            }
        }

        #endregion Private Methods

        #region Private Helpers

        /// <summary>
        /// Arms the lockout timers and decides whether punching can start enabled. The remaining
        /// lockout is worked out from the saved state's punch time.
        /// </summary>
        private void SetupTimers()
        {
            // Created disarmed; TryAddPunch arms it. Its callback enables punching on the main
            // thread and then disarms the timer.
            _enablePunchTimer = new Timer(async userData =>
            {
                await Task.Run(() =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        CanPunch = true;
                        CreatePunchText = ResourceHandler.GetControlValue("CreatePunch");
                    });

                    _enablePunchTimer.Change(Timeout.Infinite, Timeout.Infinite);
                });
            }, null, Timeout.Infinite, Timeout.Infinite);

            var toDisplay = 0;

            if (_previousState != null)
            {
                if (_previousState.RecentPunchDateTime != default(DateTime))
                {
                    var now = DateTime.Now;

                    var elapsedFromLastPunch = now.Subtract(_previousState.RecentPunchDateTime);
                    // Despite its name, the value is the elapsed time in milliseconds (seconds ×
                    // 1000), capped at 60000. For example, a punch 20 s ago gives 20000, so the
                    // timer below fires after 40000 ms.
                    var elapsedSeconds = (int)Math.Min(elapsedFromLastPunch.TotalSeconds * 1000, PunchButtonTimerInterval);

                    if (elapsedSeconds >= PunchButtonTimerInterval)
                    {
                        toDisplay = 0;
                    }
                    else
                    {
                        toDisplay = elapsedSeconds;
                    }
                }
            }

            // Zero covers no saved state, no recorded punch time and a lockout already over, so
            // punching is enabled at once.
            if (toDisplay == 0)
            {
                CanPunch = true;
                return;
            }

            // Fires once after the rest of the restored lockout, then enables punching and disarms
            // itself.
            _punchStateTimer = new Timer(async userData =>
            {
                await Task.Run(() =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        CanPunch = true;
                        CreatePunchText = ResourceHandler.GetControlValue("CreatePunch");
                    });

                    _punchStateTimer.Change(Timeout.Infinite, Timeout.Infinite);
                });
            }, null, PunchButtonTimerInterval - toDisplay, Timeout.Infinite);
        }

        /// <summary>
        /// Uses the punches passed to the constructor when present; otherwise it subscribes to the
        /// service's recent punches. Nothing happens without a valid session.
        /// </summary>
        public void LoadRecentPunches()
        {
            if (Util.Instance.HasValidSession())
            {
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingPunchDetails");
                if (_punches != null)
                {
                    this.Initialize(_punches);
                }
                else
                {
                    try
                    {
                        // EmployeeUid.Value throws when there is no employee; the general catch
                        // below turns that into the no-punches message.
                        ServiceFactory.CreateTimePunchService()
                            .GetRecentPunches(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value)
                            .Subscribe(new RecentPunchesLoader(this));
                    }
                    catch (AppNetworkError appNetworkError)
                    {
                        Logger.ReportException(appNetworkError);
                        AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                    }
                    catch (Exception exc)
                    {
                        Logger.ReportException(exc);
                        HandleError();
                    }
                }
            }
        }

        /// <summary>
        /// Throws when the selected client has no employee, which the constructor's catch reports
        /// as an unknown error. Otherwise it requests the server time for ServerTimeLoader.
        /// </summary>
        private void LoadData()
        {
            if (!Util.Instance.SelectedClient.EmployeeUid.HasValue)
            {
                throw new Exception("An employee is required.");
            }

            try
            {
                ServiceFactory.CreateTimePunchService()
                    .GetServerTime(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value)
                    .Subscribe(new ServerTimeLoader(this));
            }
            catch (AppNetworkError appNetworkError)
            {
                Logger.ReportException(appNetworkError);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError();
            }
        }

        /// <summary>
        /// Both handler error routes show the same no-punches message.
        /// </summary>
        void IObservableDataHandler<ServerTimeModel>.HandleError(Exception exc)
        {
            this.HandleError();
        }

        void IObservableDataHandler<List<Punch>>.HandleError(Exception exc)
        {
            this.HandleError();
        }

        #endregion Private Helpers

        /// <summary>
        /// Forwards server time to Initialize(ServerTimeModel). Errors on this stream are dropped,
        /// so the display keeps its existing values.
        /// </summary>
        private class ServerTimeLoader : System.IObserver<ServerTimeModel>
        {
            private readonly IObservableDataHandler<ServerTimeModel> _handler;

            public ServerTimeLoader(IObservableDataHandler<ServerTimeModel> handler)
            {
                this._handler = handler;
            }

            public void OnNext(ServerTimeModel value)
            {
                this._handler.Initialize(value);
            }

            public void OnError(Exception error)
            {
                // Nothing to do here
            }

            public void OnCompleted()
            {
                // Nothing to do here
            }
        }

        /// <summary>
        /// Forwards recent punches to Initialize(List&lt;Punch&gt;) and errors to HandleError,
        /// which shows the no-punches message.
        /// </summary>
        private class RecentPunchesLoader : System.IObserver<List<Punch>>
        {
            private readonly IObservableDataHandler<List<Punch>> _handler;

            public RecentPunchesLoader(IObservableDataHandler<List<Punch>> handler)
            {
                this._handler = handler;
            }

            public void OnNext(List<Punch> value)
            {
                this._handler.Initialize(value);
            }

            public void OnError(Exception error)
            {
                this._handler.HandleError(error);
            }

            public void OnCompleted()
            {
                // Nothing to do here
            }
        }
    }
}
