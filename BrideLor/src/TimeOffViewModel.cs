/*
 * Backs the time-off screen with accrual balances and a list of time-off requests.
 * LoadAccrualsData fills the balance texts and policy picker. LoadData and RefreshData fetch
 * requests from the time-off service, and the private TimeOffRequestsLoader observer forwards the
 * result to Initialize or HandleError. Initialize merges server rows with locally pending
 * additions and removals kept in Util.Instance.NewTimeOffRequests and RemovedTimeOffRequests.
 * MessagingCenter "RefreshMenu" messages change those same lists and the visible collection
 * through UpdateRequestList. TryShowTimeOffRequests then sets the empty-list text.
 */
using BrideLor.Services.Factory;
using System;
using System.Collections.Generic;
using System.Linq;
using BrideLor.Models.TimeOff;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Windows.Input;
using BrideLor.Models.Calendar;
using BrideLor.Services;
using BrideLor.Interfaces;
using BrideLor.ViewModels;
using BrideLor.ViewModels.TimeOff;

namespace BrideLor
{
    public class TimeOffViewModel : ViewModelBase, IObservableDataHandler<List<TimeOffRequestsModel>>
    {
        #region "Fields and Properties"

        /// <summary>
        /// Adapts the service's observable to this view model. OnNext goes to Initialize, OnError
        /// goes to HandleError, and completion is ignored.
        /// </summary>
        private class TimeOffRequestsLoader : IObserver<List<TimeOffRequestsModel>>
        {
            private readonly IObservableDataHandler<List<TimeOffRequestsModel>> _handler;

            public TimeOffRequestsLoader(IObservableDataHandler<List<TimeOffRequestsModel>> handler)
            {
                _handler = handler;
            }

            public void OnNext(List<TimeOffRequestsModel> value)
            {
                _handler.Initialize(value);
            }

            public void OnError(System.Exception error)
            {
                _handler.HandleError(error);
            }

            public void OnCompleted() {}
        }

        /// <summary>
        /// Shown as NoRecordsText when the user may not view requests. It stays null if the
        /// constructor's lookup throws.
        /// </summary>
        private readonly string _requestTimeOffDisabledText;
        /// <summary>
        /// Stays null when service creation throws in the constructor. LoadData guards it with ?.
        /// and simply makes no request.
        /// </summary>
        private readonly ITimeOffService _timeOffService;

        private string _usedTitleText;
        public string UsedTitleText
        {
            get { return _usedTitleText; }
            set {
                _usedTitleText = value;
                OnPropertyChanged("UsedTitleText");
            }
        }

        private string _usedSubTitleText;
        public string UsedSubTitleText
        {
            get { return _usedSubTitleText; }
            set
            {
                // On Android a non-empty value is stored upper-cased, and null or empty is stored
                // as is. On any platform other than iOS or Android the field keeps its old value,
                // but the change notification is still raised.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        _usedSubTitleText = value;
                        break;
                    case Device.Android:
                        if (string.IsNullOrEmpty(value))
                        {
                            _usedSubTitleText = value;
                        }
                        else
                        {
                            _usedSubTitleText = value.ToUpper();
                        }
                        break;
                }
                OnPropertyChanged("UsedSubTitleText");
            }
        }

        private string _availableTitleText;
        public string AvailableTitleText
        {
            get { return _availableTitleText; }
            set
            {
                _availableTitleText = value;
                OnPropertyChanged("AvailableTitleText");
            }
        }

        private string _availableSubTitleText;
        public string AvailableSubTitleText
        {
            get { return _availableSubTitleText; }
            set
            {
                // Same platform rule as UsedSubTitleText: Android upper-cases non-empty text, iOS
                // stores it unchanged, and other platforms leave the field untouched.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        _availableSubTitleText = value;
                        break;
                    case Device.Android:
                        if (string.IsNullOrEmpty(value))
                        {
                            _availableSubTitleText = value;
                        }
                        else
                        {
                            _availableSubTitleText = value.ToUpper();
                        }
                        break;
                }
                OnPropertyChanged("AvailableSubTitleText");
            }
        }

        public bool HasNewAccruals
        {
            get { return Util.Instance.AccessPermissions.HasViewEmployeeNewAccruals; }
        }

        public int AccrualPolicyIndex
        {
            get { return _accrualPolicyIndex; }
            set { _accrualPolicyIndex = value; OnPropertyChanged("AccrualPolicyIndex"); }
        }

        public IList<string> PolicyPickerItems
        {
            get { return _policyPickerItems; }
            set { _policyPickerItems = value; OnPropertyChanged("PolicyPickerItems"); }
        }

        private bool _canCreateTimeOffRequests;
        public bool CanCreateTimeOffRequests
        {
            get { return _canCreateTimeOffRequests; }
            set { _canCreateTimeOffRequests = value; OnPropertyChanged("CanCreateTimeOffRequests"); }
        }
        private bool _canViewTimeOffRequests;
        public bool CanViewTimeOffRequests
        {
            // Both the permission flag and a non-empty request list must be true. This is why the
            // HasTimeOffRequests setter also raises a notification for this property.
            get { return _canViewTimeOffRequests && HasTimeOffRequests; }
            set { _canViewTimeOffRequests = value; OnPropertyChanged("CanViewTimeOffRequests"); }
        }

        private bool _hasTimeOffAccruals;
        public bool HasTimeOffAccruals
        {
            get { return _hasTimeOffAccruals; }
            set
            {
                _hasTimeOffAccruals = value;
                OnPropertyChanged("HasTimeOffAccruals");
            }
        }

        private bool _ptoHasData;
        public bool PTOHasData
        {
            get { return _ptoHasData; }
            set
            {
                SetObservableProperty(ref _ptoHasData, value, "PTOHasData");
            }
        }

        private RefreshObject _refreshObj;
        public RefreshObject RefreshObj
        {
            get { return _refreshObj; }
            private set
            {
                _refreshObj = value;
                OnPropertyChanged("RefreshObj");
            }
        }

        private string _noRecordsText;
        public string NoRecordsText
        {
            get { return _noRecordsText; }
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged("NoRecordsText");
            }
        }

        private bool _hasTimeOffRequests;
        private bool _accrualsError;
        private int _accrualPolicyIndex;
        private IList<string> _policyPickerItems;
        /// <summary>
        /// Snapshots of the shared pending lists. Initialize loops over these copies because it
        /// removes entries from the shared lists while iterating.
        /// </summary>
        private List<string> _removeList;
        private List<TimeOffRequestsModel> _addList;
        private TimeOffAccrualModel _accruals;

        public ICommand RefreshTimeOffRequestsCommand { get; private set; }

        private ObservableCollection<TimeOffDetailsViewModel> _timeOffRequests;
        public ObservableCollection<TimeOffDetailsViewModel> TimeOffRequests
        {
            get { return _timeOffRequests; }
            set
            {
                _timeOffRequests = value;
                OnPropertyChanged("TimeOffRequests");
            }
        }

        public bool HasTimeOffRequests
        {
            get
            {
                return _hasTimeOffRequests;
            }
            set
            {
                _hasTimeOffRequests = value;
                OnPropertyChanged("HasTimeOffRequests");
                OnPropertyChanged("CanViewTimeOffRequests");
            }
        }

        /// <summary>
        /// Not assigned here. RefreshData uses it only to stop a pull-to-refresh spinner when the
        /// page implements IPullToRefreshHandler.
        /// </summary>
        public ContentPage View { get; set; }

        public TimeOffViewModel(bool canViewTimeOffRequests, bool canCreateTimeOffRequests, bool accrualsError)
        {
            _canViewTimeOffRequests = canViewTimeOffRequests;
            _canCreateTimeOffRequests = canCreateTimeOffRequests;
            _accrualsError = accrualsError;
            // A failure here is reported and shown as an alert instead of stopping construction.
            // The code below still runs with a null service or disabled text.
            try
            {
                _requestTimeOffDisabledText = ResourceHandler.GetControlValue("RequestTimeOffDisabledMessage");
                _timeOffService = ServiceFactory.CreateTimeOffService();
            }
            catch(AppNetworkError exc)
            {
                Logger.ReportException(exc);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch(Exception exc)
            {
                Logger.ReportException(exc);
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }

            #region Messaging center unsubscribes
            // The subscriber is the same string for every instance. Unsubscribing first drops
            // handlers left by earlier view models, so only this instance reacts to the three
            // message types.
            MessagingCenter.Unsubscribe<string, NewTimeOffRequestV1>("RefreshTimeOffRequestsMenu", "RefreshMenu");
            MessagingCenter.Unsubscribe<string, UserCalendarEventModel>("RefreshTimeOffRequestsMenu", "RefreshMenu");
            MessagingCenter.Unsubscribe<string, string>("RefreshTimeOffRequestsMenu", "RefreshMenu");

            // A NewTimeOffRequestV1 adds a pending request, a UserCalendarEventModel removes by
            // calendar event, and a string removes by request id.
            MessagingCenter.Subscribe("RefreshTimeOffRequestsMenu", "RefreshMenu", (string sender, NewTimeOffRequestV1 arg) =>
            {
                UpdateRequestList(null, arg, null);
            });
            MessagingCenter.Subscribe("RefreshTimeOffRequestsMenu", "RefreshMenu", (string sender, UserCalendarEventModel arg) =>
            {
                UpdateRequestList(null, null, arg);
            });
            MessagingCenter.Subscribe("RefreshTimeOffRequestsMenu", "RefreshMenu", (string sender, string arg) =>
            {
                UpdateRequestList(arg, null, null);
            });
            #endregion

            RefreshTimeOffRequestsCommand = new Command(RefreshData);
            // RefreshObj must exist before LoadData, which writes DataRefresh and
            // IsNoRecordsTextVisible on it.
            RefreshObj = new RefreshObject();
            RefreshObj.ErrorText = ResourceHandler.GetControlValue("lblTimeOffRefreshError");
            LoadData();
        }

        /// <summary>
        /// The index is forced to 0 first, so whenever Balances is non-empty the bounds check
        /// passes and the first policy's figures are shown. Balances are formatted with "0.##":
        /// 12.50 becomes "12.5", 8 becomes "8" and 7.333 becomes "7.33", each followed by the
        /// lblHrs suffix.
        /// </summary>
        public void LoadAccrualsData(TimeOffAccrualModel accruals)
        {
            _accruals = accruals;
            AccrualPolicyIndex = 0;
            // Reads the shared accruals, not the accruals argument, so this flag and PTOHasData
            // can differ.
            HasTimeOffAccruals = Util.Instance.TimeOffAccruals != null && Util.Instance.TimeOffAccruals.Balances.Any();
            if (_accruals != null && _accruals.Balances != null && _accruals.Balances.Length != 0 && AccrualPolicyIndex < _accruals.Balances.Length)
            {
                var pickerItems = new List<string>();

                // Picker entries keep the order of Balances, so AccrualPolicyIndex is a position
                // in both.
                _accruals.Balances.ToList().ForEach(e => pickerItems.Add(e.BenefitDescription));

                PolicyPickerItems = pickerItems;
                AccrualPolicyIndex = AccrualPolicyIndex > 0 ? AccrualPolicyIndex : 0;
                PTOHasData = true;
                AvailableTitleText = _accruals.Balances[AccrualPolicyIndex].AvailableBalance.ToString("0.##") + ResourceHandler.GetControlValue("lblHrs");
                AvailableSubTitleText = ResourceHandler.GetControlValue("TimeOffAvailable");
                UsedTitleText = _accruals.Balances[AccrualPolicyIndex].UsedHours.ToString("0.##") + ResourceHandler.GetControlValue("lblHrs");
                UsedSubTitleText = ResourceHandler.GetControlValue("TimeOffUsed");
                CanCreateTimeOffRequests = _canCreateTimeOffRequests;
                CanViewTimeOffRequests = _canViewTimeOffRequests;
            }
            else
            {
                PTOHasData = false;
                // A single space rather than empty text. The subtitle chooses its message by the
                // accrualsError flag passed to the constructor.
                UsedTitleText = " ";
                UsedSubTitleText = _accrualsError ? ResourceHandler.GetControlValue("AccrualsUnavailable") : ResourceHandler.GetControlValue("NoPTOAccruals");
            }
        }

        public void Initialize(List<TimeOffRequestsModel> data)
        {
            // Replacing the bound collection and raising notifications happen on the UI thread,
            // whichever thread the service calls OnNext from.
            Device.BeginInvokeOnMainThread(() =>
            {
                // A null result becomes an empty collection, so the merge steps below and
                // TryShowTimeOffRequests never see a null list.
                TimeOffRequests = data == null ? new ObservableCollection<TimeOffDetailsViewModel>() : new ObservableCollection<TimeOffDetailsViewModel>(data.Select(tor => new TimeOffDetailsViewModel(tor)));

                if (Util.Instance.RemovedTimeOffRequests != null && Util.Instance.RemovedTimeOffRequests.Any())
                {
                    _removeList = Util.Instance.RemovedTimeOffRequests.ToList();
                    var count = _removeList.Count;
                    // For each locally removed id, a matching server row is relabelled "REMOVAL
                    // PENDING". If the server no longer returns that id, it is dropped from the
                    // shared removal list.
                    for (var i = 0; i < count; ++i)
                        if (TimeOffRequests.Where(r => r.TimeOffRequestId == _removeList[i]).FirstOrDefault()
                            != null)
                        {
                            TimeOffRequests.Where(r => r.TimeOffRequestId == _removeList[i]).FirstOrDefault()
                                .TimeOffStatus = "Removal Pending".ToUpper();
                        }
                        else
                        {
                            Util.Instance.RemovedTimeOffRequests.Remove(_removeList[i]);
                        }
                }

                if (Util.Instance.NewTimeOffRequests != null && Util.Instance.NewTimeOffRequests.Any())
                {
                    _addList = Util.Instance.NewTimeOffRequests.ToList();
                    var count = _addList.Count;

                    // A pending new request counts as present on the server when a row has the
                    // same benefit code, start date and end date. If it is present, it is dropped
                    // from the shared list. If not, a local row is put at the top so it stays
                    // visible until the server returns it.
                    for (var i = 0; i < count; ++i)
                    {
                        var listOfItems = TimeOffRequests
                                .Where(r => r.TimeOffBenefitCode == _addList[i].BenefitCode
                                            && r.TimeOffDate == _addList[i].FromDate
                                            && r.TimeOffToDate == _addList[i].ToDate)
                                .ToList();

                        if (listOfItems == null || !listOfItems.Any())
                        {
                            var newRow = new TimeOffDetailsViewModel(_addList[i]);
                            TimeOffRequests.Insert(0, newRow);
                        }
                        else
                        {
                            Util.Instance.NewTimeOffRequests.Remove(_addList[i]);
                        }
                    }
                }

                TryShowTimeOffRequests(_timeOffRequests);
            });
        }

        /// <summary>
        /// Shows the refresh button and hides the no-records or loading text, so the user can
        /// retry.
        /// </summary>
        public void HandleError(Exception exc)
        {
            try
            {
                #region Button Shown (RefreshText End)

                RefreshObj.IsNoRecordsTextVisible = false;
                RefreshObj.DataRefresh = true;

                #endregion
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
            }
        }
        #endregion
        /// <summary>
        /// Passed unchanged as the third argument of RetrieveTimeOffRequestsNoCache on every
        /// pull-to-refresh.
        /// </summary>
        private static int _cacheAction = 6;
        public void LoadData()
        {
            // Throws before any UI state changes when no employee is selected.
            if (!Util.Instance.SelectedClient.EmployeeUid.HasValue)
            {
                throw new Exception("An employee is required.");
            }

            // The loading text stays visible until Initialize, through TryShowTimeOffRequests, or
            // HandleError replaces it. Without view permission it stays visible with the disabled
            // message.
            RefreshObj.DataRefresh = false;
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTimeOffDetails");
            RefreshObj.IsNoRecordsTextVisible = true;

            if(_canViewTimeOffRequests)
            {
                _timeOffService?.RetrieveTimeOffRequests(
                    Util.Instance.SelectedClient.ClientId,
                    Util.Instance.SelectedClient.EmployeeUid.Value).Subscribe(new TimeOffRequestsLoader(this));
            }
            else
            {
                NoRecordsText = _requestTimeOffDisabledText;
            }
        }

        private void UpdateRequestList(string requestId, NewTimeOffRequestV1 request, UserCalendarEventModel calendarEvent)
        {
            // No id and no calendar event means an add, so request must be non-null here. Any
            // other combination is a removal.
            if (calendarEvent == null && string.IsNullOrEmpty(requestId))
            {
                var item = new TimeOffRequestsModel
                    {
                        TimeOffRequestId = null,
                        StatusCode = "Request Pending",
                        FromDate = request.Days.Min(d => d.Date),
                        ToDate = request.Days.Max(d => d.Date)
                    };

                request.Days.ForEach(d =>
                {
                    // TimeSpan.Parse rejects an hours field of 24, so a full day is written as
                    // "1.0:m" (one day, zero hours). For example, 8 h 30 min parses "8:30" and
                    // adds 8.5 to TotalHours.
                    var time = TimeSpan.Parse(string.Format("{0}:{1}", d.Hours == 24 ? "1.0" : d.Hours.ToString(), d.Minutes));
                    item.TotalHours += (decimal)time.TotalHours;
                    // HoursFormatted is rebuilt from the running total after each day. A total of
                    // 8.5 gives "8 hrs :30 mins", and 1.25 gives "1 hr :15 mins".
                    var tempTime = TimeSpan.FromHours((double)item.TotalHours);
                    item.HoursFormatted = string.Format("{0} {1} :{2} mins",
                        Math.Floor(tempTime.TotalHours),
                        Math.Floor(tempTime.TotalHours).Equals(1) ? "hr" : "hrs", tempTime.Minutes.ToString("00"));
                });
                item.BenefitCode = request.BenefitCode;

                // The shared pending list is created on first use. It lets the next Initialize
                // keep this row until the server returns it.
                var model = Util.Instance.NewTimeOffRequests != null ? Util.Instance.NewTimeOffRequests : new List<TimeOffRequestsModel>();
                model.Add(item);

                Util.Instance.NewTimeOffRequests = model;
                var viewModel = new TimeOffDetailsViewModel(item);

                // The visible list is updated only if requests have already loaded. Otherwise the
                // next Initialize inserts the row from the shared list.
                TimeOffRequests?.Insert(0, viewModel);
            }
            else
            {
                // An explicit request id wins, and otherwise the calendar event's id is used.
                var requestIdToBeRemoved =
                    !string.IsNullOrEmpty(requestId) ? requestId : calendarEvent.EventId.ToString();

                var currentRequestIdRemovalList = Util.Instance.RemovedTimeOffRequests != null
                    ? Util.Instance.RemovedTimeOffRequests
                    : new List<string>();
                currentRequestIdRemovalList.Add(requestIdToBeRemoved);
                Util.Instance.RemovedTimeOffRequests = currentRequestIdRemovalList;

                var updateExisting =
                    TimeOffRequests?.FirstOrDefault(t => t.TimeOffRequestId == requestIdToBeRemoved);
                // A row whose id matches is only relabelled. It stays in the list until the server
                // stops returning it.
                if (updateExisting != null)
                {
                    updateExisting.TimeOffStatus = "Removal Pending".ToUpper();
                }
                else if (calendarEvent != null)
                {
                    var requestinNewTimeOffRequests = Util.Instance.NewTimeOffRequests?
                        .FirstOrDefault(r =>
                            r.FromDate.Date.Equals(calendarEvent.StartTime.Date) &&
                            r.ToDate.Date.Equals(calendarEvent.EndTime.Date) &&
                            r.TotalHours == calendarEvent.TimeOffTotalHours);
                    if (requestinNewTimeOffRequests != null)
                    {
                        Util.Instance.NewTimeOffRequests.Remove(requestinNewTimeOffRequests);
                    }

                    var itemToRemove = TimeOffRequests?.FirstOrDefault(r =>
                        r.TimeOffDate.Date.Equals(calendarEvent.StartTime.Date) &&
                        r.TimeOffToDate.Date.Equals(calendarEvent.EndTime.Date) &&
                        r.HoursTaken == calendarEvent.TimeOffTotalHours);

                    if (itemToRemove != null)
                    {
                        TimeOffRequests.Remove(itemToRemove);
                    }
                }
            }

            // Runs after both adds and removals, so the empty-list text reflects the updated
            // collection.
            TryShowTimeOffRequests(_timeOffRequests);
        }

        /// <summary>
        /// Setting HasTimeOffRequests also refreshes CanViewTimeOffRequests. A null or empty
        /// collection shows the NoPTORequests text.
        /// </summary>
        private void TryShowTimeOffRequests(ObservableCollection<TimeOffDetailsViewModel> requests)
        {
            HasTimeOffRequests = requests != null && requests.Count > 0;
            if (!HasTimeOffRequests)
            {
                NoRecordsText = ResourceHandler.GetControlValue("NoPTORequests");
                RefreshObj.IsNoRecordsTextVisible = true;
            }
            else
            {
                RefreshObj.IsNoRecordsTextVisible = false;
            }
        }

        /// <summary>
        /// Works like LoadData but calls the no-cache retrieval, and leaves the loading indicators
        /// unchanged.
        /// </summary>
        private void RefreshData()
        {
            if (!Util.Instance.SelectedClient.EmployeeUid.HasValue)
            {
                throw new Exception("An employee is required.");
            }

            // A failure starting the request, including a null service, is logged and routed to
            // HandleError so the retry button appears.
            try
            {
                if(_canViewTimeOffRequests)
                {
                    _timeOffService.RetrieveTimeOffRequestsNoCache(
                        Util.Instance.SelectedClient.ClientId,
                        Util.Instance.SelectedClient.EmployeeUid.Value,
                        _cacheAction).Subscribe(new TimeOffRequestsLoader(this));
                }
                else
                {
                    NoRecordsText = _requestTimeOffDisabledText;
                }
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError(exc);
            }
            finally
            {
                Logger.TrackEvent("TimeOff Requests Pull to Refresh");
                if (View is IPullToRefreshHandler && ((IPullToRefreshHandler)View).IsCurrentlyRefreshing)
                {
                    ((IPullToRefreshHandler)View).EndPullToRefresh();
                }
            }
        }
    }
}
