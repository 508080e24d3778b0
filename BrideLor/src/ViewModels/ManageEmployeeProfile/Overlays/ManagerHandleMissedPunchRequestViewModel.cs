/*
 * Backs a manager's overlay for one employee's missed punch request. It shows that employee's
 * punches for the day of the selected punch and lets the manager approve or deny the request. The
 * constructor uses punches already present in the MissedPunchRequestInfo; otherwise it fetches the
 * day's time card, whose result reaches Initialize or HandleError through the nested
 * TimeCardDetailsLoader. Approve, deny and close outcomes are sent through MessagingCenter with
 * the sender "MissedPunchRequestModal". SelectedPunch must be set before any fetch, since the
 * requested day comes from its punch time.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Services.Factory;
using Xamarin.Forms;

namespace BrideLor.ViewModels.ManageEmployeeProfile.Overlays
{
    internal class ManagerHandleMissedPunchRequestViewModel : ViewModelBase, IObservableDataHandler<TimeCardDetails>
    {
        /// <summary>
        /// The punch under review; both the fetch date and the approve or deny request are taken
        /// from it.
        /// </summary>
        private PunchData _selectedPunch;
        private string _currentNote;
        private Dictionary<string, string> _orangeReplacement;
        private bool _hasTimeCardDetails;
        /// <summary>
        /// Set only in the constructor from the selected punch's formatted date, or empty when
        /// there is no selected punch.
        /// </summary>
        private readonly string _displayPunchDate;
        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// Rows of paired in and out times shown in the list, either built by Initialize or taken
        /// from the request info.
        /// </summary>
        private ObservableCollection<PunchTimes> _displayPunches;
        private bool _isLoadingPunchesVisible;
        private bool _hasNoTimeLogged;
        private string _punchesStatus;
        private bool _isTapToRetryVisible;
        /// <summary>
        /// Source of the employee's name and uid and of any preloaded punches.
        /// </summary>
        private readonly MissedPunchRequestInfo _missedPunchRequestInfo;

        public PunchData SelectedPunch
        {
            get => _selectedPunch;
            set
            {
                _selectedPunch = value;
                OnPropertyChanged(nameof(SelectedPunch));
            }
        }

        /// <summary>
        /// First and last name joined by one space.
        /// </summary>
        public string FullName => _missedPunchRequestInfo.FirstName + " " + _missedPunchRequestInfo.LastName;

        public string SubmittedTime { get; set; }
        public string DisplayPunchTime { get; set; }
        public string DisplayPunchDate => _displayPunchDate;
        public string CompanyName { get; set; }

        public string Location { get; set; }
        public string Event { get; set; }
        /// <summary>
        /// For Location "Lobby" and Event "Clock in" this reads "Lobby, Clock in".
        /// </summary>
        public string PunchDetails => Location + ", " + Event;
        /// <summary>
        /// Inserts the employee's first name into the NotesFrom resource format string.
        /// </summary>
        public string NotesFrom => string.Format(ResourceHandler.GetControlValue("NotesFrom"), _missedPunchRequestInfo.FirstName);

        public string ManagerNote
        {
            get => _currentNote;
            set
            {
                _currentNote = value;
                OnPropertyChanged(nameof(ManagerNote));
            }
        }

        public ObservableCollection<PunchTimes> DisplayPunches
        {
            get => _displayPunches;
            set
            {
                _displayPunches = value;
                OnPropertyChanged(nameof(DisplayPunches));
            }
        }

        public bool HasNoTimeLogged
        {
            get => _hasNoTimeLogged;
            set
            {
                _hasNoTimeLogged = value;
                OnPropertyChanged(nameof(HasNoTimeLogged));
            }
        }

        public bool IsLoadingPunchesVisible
        {
            get => _isLoadingPunchesVisible;
            set
            {
                _isLoadingPunchesVisible = value;
                OnPropertyChanged(nameof(IsLoadingPunchesVisible));
            }
        }

        public string PunchesStatus
        {
            get => _punchesStatus;
            set
            {
                _punchesStatus = value;
                OnPropertyChanged(nameof(PunchesStatus));
            }
        }

        public bool IsTapToRetryVisible
        {
            get => _isTapToRetryVisible;
            set
            {
                _isTapToRetryVisible = value;
                OnPropertyChanged(nameof(IsTapToRetryVisible));
            }
        }

        /// <summary>
        /// The PunchesFor resource text, a space, then the punch date.
        /// </summary>
        public string PunchesFor => ResourceHandler.GetPropertyValue("PunchesFor") + " " + DisplayPunchDate;

        public TimeCardDetails TimeCardDetailsData { get; set; }

        public bool HasPunch { get; set; }

        public bool HasTimeCardDetails
        {
            get => _hasTimeCardDetails;
            set
            {
                _hasTimeCardDetails = value;
                OnPropertyChanged(nameof(HasTimeCardDetails));
            }
        }

        /// <summary>
        /// Colour substitutions for the view, mapping the hex string "#6A7280" to the hex of
        /// AppConstants.ColorOrange1.
        /// </summary>
        public Dictionary<string, string> OrangeReplacement
        {
            get => _orangeReplacement;
            set
            {
                _orangeReplacement = value;
                OnPropertyChanged(nameof(OrangeReplacement));
            }
        }

        /// <summary>
        /// Shows the activity indicator on the main thread, sends ApproveSuccess or ApproveFail,
        /// then hides the indicator again. The helper turns exceptions into a 500 response, so an
        /// error ends as ApproveFail and still reaches the hide call.
        /// </summary>
        public ICommand ApproveMissedPunchRequestCommand => new Command(async () =>
        {
            Device.BeginInvokeOnMainThread(() => _activityIndicator.ShowActivityIndicator());
            var response = await ApproveMissedPunchRequest();
            MessagingCenter.Send("MissedPunchRequestModal", response.IsSuccessStatusCode ? "ApproveSuccess" : "ApproveFail");
            // UpdateTimeCardExceptionCounts and UpdateTimeCardsList are raised together, and only
            // on success while the exception-count flag is not already set.
            if (!Util.Instance.UpdateTimeCardExceptionCounts && response.IsSuccessStatusCode)
            {
                Util.Instance.UpdateTimeCardExceptionCounts = true;
                Util.Instance.UpdateTimeCardsList = true;
            }
            Device.BeginInvokeOnMainThread(() => _activityIndicator.HideActivityIndicator());
        });

        /// <summary>
        /// Mirrors the approve command, using DenySuccess and DenyFail instead.
        /// </summary>
        public ICommand DenyMissedPunchRequestCommand => new Command(async () =>
        {
            Device.BeginInvokeOnMainThread(() => _activityIndicator.ShowActivityIndicator());
            var response = await DenyMissedPunchRequest();
            MessagingCenter.Send("MissedPunchRequestModal", response.IsSuccessStatusCode ? "DenySuccess" : "DenyFail");
            if (!Util.Instance.UpdateTimeCardExceptionCounts && response.IsSuccessStatusCode)
            {
                Util.Instance.UpdateTimeCardExceptionCounts = true;
                Util.Instance.UpdateTimeCardsList = true;
            }
            Device.BeginInvokeOnMainThread(() => _activityIndicator.HideActivityIndicator());
        });

        public ICommand PopBack => new Command(() =>
        {
            // Sends only the PopBack message; any further response is left to its subscribers.
            MessagingCenter.Send("MissedPunchRequestModal", "PopBack");
        });

        public ICommand TapToRefreshCommand => new Command(() =>
        {
            // Retries the fetch for the same employee and the same day.
            LoadPunchDetails(_missedPunchRequestInfo.EmployeeUid);
        });

        public ManagerHandleMissedPunchRequestViewModel(MissedPunchRequestInfo missedPunchRequestInfo)
        {
            _missedPunchRequestInfo = missedPunchRequestInfo;
            // Set first because LoadPunchDetails reads its punch time.
            SelectedPunch = _missedPunchRequestInfo.SelectedPunch;
            PunchesStatus = ResourceHandler.GetControlValue("LoadingPunches");

            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            // Null means no punches were supplied, so they are fetched. An empty list means the
            // day is known to have no punches.
            if (_missedPunchRequestInfo.DisplayPunches == null)
            {
                LoadPunchDetails(_missedPunchRequestInfo.EmployeeUid);
            }
            else if (_missedPunchRequestInfo.DisplayPunches.Count == 0)
            {
                PunchesStatus = ResourceHandler.GetControlValue("NoPunches");
                // Sets IsLoadingPunchesVisible alongside the NoPunches text, which is the same
                // state Initialize leaves when no time is logged.
                IsLoadingPunchesVisible = true;
                HasNoTimeLogged = true;
            }
            else
            {
                DisplayPunches = _missedPunchRequestInfo.DisplayPunches;
                IsLoadingPunchesVisible = false;
            }
            // Uses the device's short time format. With no selected punch, both the time and the
            // date text are empty.
            DisplayPunchTime = SelectedPunch?.PunchDateTime.ToShortTimeString() ?? "";
            _displayPunchDate = SelectedPunch?.FormattedPunchDateTime ?? "";
            var orangeReplacement = new Dictionary<string, string>();
            orangeReplacement.Add("#6A7280", AppConstants.ColorOrange1.GetHexString());
            OrangeReplacement = orangeReplacement;
        }

        private void LoadPunchDetails(long selectedEmployeeUid)
        {
            // Shows the loading state and hides retry before each attempt, including retries.
            IsLoadingPunchesVisible = true;
            IsTapToRetryVisible = false;
            try
            {
                // The date is sent as an en-US date string built from the selected punch. The
                // result arrives later through TimeCardDetailsLoader.
                ServiceFactory.CreateManageTimeCardService()
                    .GetEmployeeDailyTimeCard(Util.Instance.SelectedClient.ClientId, selectedEmployeeUid, DateTimeHelper.Get_enUS_DateString(SelectedPunch.PunchDateTime))
                    .Subscribe(new TimeCardDetailsLoader(this));
            }
            catch (AppNetworkError networkError)
            {
                // These catches only see exceptions thrown while building the request or
                // subscribing; errors the observable reports go through OnError to HandleError. A
                // network error caught here shows retry and the network alert but leaves the other
                // flags as they are.
                IsTapToRetryVisible = true;
                Logger.ReportException(networkError);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError(exc);
            }
        }

        public void HandleError(Exception exc)
        {
            // Hides the indicator through the main thread, like the other indicator calls. It then
            // switches the view to the retry state with no details and no loading.
            Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
            HasTimeCardDetails = false;
            IsLoadingPunchesVisible = false;
            IsTapToRetryVisible = true;
        }

        public void Initialize(TimeCardDetails data)
        {
            // Read from the current access permissions each time details arrive.
            HasPunch = Util.Instance.AccessPermissions.HasPunchPerform;
            TimeCardDetailsData = data;
            HasTimeCardDetails = true;
            // Null or empty punches count as no time logged. The method then shows the NoPunches
            // status and returns, leaving DisplayPunches unchanged and IsLoadingPunchesVisible as
            // LoadPunchDetails set it.
            HasNoTimeLogged = data.Punches == null || data.Punches.Any() == false;
            if (HasNoTimeLogged)
            {
                PunchesStatus = ResourceHandler.GetControlValue("NoPunches");
                return;
            }
            IsLoadingPunchesVisible = true;

            // Pairs punches in order into rows. An IN starts a new row, and an OUT completes the
            // current row only when the punch just before it was an IN; otherwise the OUT starts a
            // row with a blank in side. For IN 08:00, OUT 12:00, OUT 17:00, the rows are 08:00 to
            // 12:00 and blank to 17:00.
            ObservableCollection<PunchTimes> punches = new ObservableCollection<PunchTimes>();
            if (!HasNoTimeLogged)
            {
                // True while no IN is waiting for its OUT. It starts true, so a leading OUT gets a
                // blank in side.
                bool holdInPunch = true;
                int index = 0;
                PunchTimes punch = new PunchTimes();
                if (data.Punches != null)
                {
                    // Types are upper-cased with the invariant culture before matching, so "in" or
                    // "In" also count.
                    foreach (var tmpPunch in data.Punches)
                    {
                        //Check if In punch
                        if (tmpPunch.PunchType.ToUpperInvariant().Equals("IN"))
                        {
                            // The first punch fills the initial row instead of pushing an empty
                            // one.
                            if (index > 0)
                            {
                                punches.Add(punch);
                                punch = new PunchTimes();
                            }
                            punch.InText = ResourceHandler.GetPropertyValue("lblIN");
                            // Twelve-hour time with a two-digit hour and an AM/PM designator in
                            // the app's language. For example, 8:05 in the evening gives "08:05
                            // PM" under en-US.
                            punch.InTime = tmpPunch.PunchTime.ToString("hh:mm tt", new CultureInfo(BrideLorMainApp.Language));
                            punch.ValidInPunch = true;
                            punch.OutText = string.Empty;
                            punch.OutTime = string.Empty;
                            punch.ValidOutPunch = false;
                            holdInPunch = false;
                        }
                        //Check if out punch
                        if (tmpPunch.PunchType.ToUpperInvariant().Equals("OUT"))
                        {
                            // An OUT with no pending IN closes the previous row and opens a new
                            // one that has only an out time.
                            if (holdInPunch)
                            {
                                if (index > 0)
                                {
                                    punches.Add(punch);
                                    punch = new PunchTimes();
                                }
                                punch.InText = string.Empty;
                                punch.InTime = string.Empty;
                                punch.ValidInPunch = false;
                            }
                            punch.OutText = ResourceHandler.GetPropertyValue("lblOUT");
                            punch.OutTime = tmpPunch.PunchTime.ToString("hh:mm tt", new CultureInfo(BrideLorMainApp.Language));
                            punch.ValidOutPunch = true;
                            holdInPunch = true;
                        }
                        index++;
                    }
                }
                // The last row is added after the loop, since only a following punch would push
                // it.
                punches.Add(punch);
            }
            IsLoadingPunchesVisible = false;
            DisplayPunches = punches;
        }

        private async Task<HttpResponseMessage> ApproveMissedPunchRequest()
        {
            try
            {
                // Any exception, including a network error, is logged and turned into a 500
                // response, so the command reports ApproveFail instead of throwing.
                return await ServiceFactory.CreateManageTimeCardService().ApproveMissedPunch(SelectedPunch);
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return new HttpResponseMessage(HttpStatusCode.InternalServerError);
            }
        }

        private async Task<HttpResponseMessage> DenyMissedPunchRequest()
        {
            try
            {
                // Same conversion for deny: failures become a 500 response and are reported as
                // DenyFail.
                return await ServiceFactory.CreateManageTimeCardService().DenyMissedPunch(SelectedPunch);
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return new HttpResponseMessage(HttpStatusCode.InternalServerError);
            }
        }
        /// <summary>
        /// Adapts the time card observable to this view model: values go to Initialize, errors go
        /// to HandleError, and completion needs no action.
        /// </summary>
        private class TimeCardDetailsLoader : IObserver<TimeCardDetails>
        {
            private readonly IObservableDataHandler<TimeCardDetails> _handler;

            public TimeCardDetailsLoader(IObservableDataHandler<TimeCardDetails> handler)
            {
                _handler = handler;
            }

            public void OnNext(TimeCardDetails value)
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
    }
}
