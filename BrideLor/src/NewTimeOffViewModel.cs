/*
 * Backs a time-off screen with two panels: benefit balances and time-off requests. The constructor
 * fills balances from the cached Util.Instance.TimeOffAccruals and starts a requests fetch.
 * RefreshTimeOffData can re-fetch balances through TimeOffBalancesTORLoader and always reloads
 * requests through TimeOffRequestsLoader. The two Initialize overloads are the observable
 * callbacks and marshal to the main thread, while the two error handlers put their panel's
 * RefreshObject into retry state. Tapping a request raises a navigation delegate and keeps the
 * item in SelectedRequest, which a later refresh uses to decide whether to re-fetch balances.
 */
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using BrideLor.ViewModels.TimeOff;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using BrideLor.Models.TimeOff;

namespace BrideLor
{
    public class NewTimeOffViewModel : ViewModelBase, IObservableDataHandler<TimeOffAccrualModel>, IObservableDataHandler<System.Collections.Generic.List<Models.TimeOff.TimeOffRequestsModel>>
    {
        /// <summary>
        /// Star widths for the table columns: 50* each when used hours are shown, otherwise 100*
        /// for the policy column alone.
        /// </summary>
        private readonly GridLength _col50 = new GridLength(50, GridUnitType.Star);
        private readonly GridLength _col100 = new GridLength(100, GridUnitType.Star);

        private TimeOffAccrualModel _accruals;
        private TimeOffDetailsViewModel _selectedRequest;
        private ObservableCollection<TimeOffAccrualDetails> benefits;
        private ObservableCollection<TimeOffDetailsViewModel> _timeOffRequests;
        private int _timeOffRequestsCount;
        private bool _hasBenefitBalancesData, _hasTORData;
        /// <summary>
        /// _refreshObj backs TORRefreshObj for the requests panel, and _pageRefreshObj backs
        /// PageRefreshObj for the balances panel.
        /// </summary>
        private RefreshObject _refreshObj, _pageRefreshObj;
        private bool _hasTimeOffPolicies;
        private bool _showUsedHours;

        public Command TORTappedCommand { get; private set; }
        public Command RequestTimeOffCommand { get; private set; }

        /// <summary>
        /// These are plain delegate properties rather than events, so assigning one replaces any
        /// handler already set.
        /// </summary>
        public System.EventHandler RequestTimeOffTapped { get; set; }
        public System.EventHandler TORRequestTapped { get; set; }
        public System.EventHandler PendingRequestTapped { get; set; }

        public ICommand RetryCommand { get; private set; }


        #region View Bindings

        public TimeOffAccrualModel Accruals
        {
            get => _accruals;
            set
            {
                _accruals = value;
                OnPropertyChanged(nameof(Accruals));
            }
        }

        public bool HasBenefitBalancesData
        {
            get
            {
                return _hasBenefitBalancesData;
            }
            set
            {
                _hasBenefitBalancesData = value;
                OnPropertyChanged(nameof(HasBenefitBalancesData));
            }
        }

        public bool HasTORData
        {
            get
            {
                return _hasTORData;
            }

            set
            {
                _hasTORData = value;
                OnPropertyChanged(nameof(HasTORData));
            }
        }


        /// <summary>
        /// Read live from the app context on each access, with no change notification; it also
        /// decides whether LoadTORData calls the service.
        /// </summary>
        public bool HasCreateTimeOff
        {
            get
            {
                return Util.Instance.AppContext.CanCreateTimeOffRequests;
            }
        }

        /// <summary>
        /// The last tapped request. RefreshTimeOffData re-fetches balances when its status is
        /// APPROVED, and LoadBenefitBalanceData clears it, so a balance re-fetch needs another tap.
        /// </summary>
        public TimeOffDetailsViewModel SelectedRequest
        {
            get { return _selectedRequest;}
            set
            {
                _selectedRequest = value;
                OnPropertyChanged(nameof(SelectedRequest));
            }
        }

        public ObservableCollection<TimeOffAccrualDetails> Benefits
        {
            get => benefits;
            set
            {
                benefits = value;
                OnPropertyChanged(nameof(Benefits));
            }
        }

        public ObservableCollection<TimeOffDetailsViewModel> TimeOffRequests
        {
            get => _timeOffRequests;

            set
            {
                _timeOffRequests = value;
                OnPropertyChanged(nameof(TimeOffRequests));
            }
        }

        public int TimeOffRequestsCount
        {
            get => _timeOffRequestsCount;

            set
            {
                _timeOffRequestsCount = value;
                OnPropertyChanged(nameof(TimeOffRequestsCount));
            }
        }

        public RefreshObject TORRefreshObj
        {
            get
            {
                return _refreshObj;
            }

            set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(TORRefreshObj));
            }
        }

        public RefreshObject PageRefreshObj
        {
            get
            {
                return _pageRefreshObj;
            }

            set
            {
                _pageRefreshObj = value;
                OnPropertyChanged(nameof(PageRefreshObj));
            }
        }

        public bool HasTimeOffPolicies
        {
            get => _hasTimeOffPolicies;

            set
            {
                _hasTimeOffPolicies = value;
                OnPropertyChanged(nameof(HasTimeOffPolicies));
            }
        }

        public bool ShowUsedHours
        {
            get => _showUsedHours;

            set
            {
                _showUsedHours = value;
                OnPropertyChanged(nameof(ShowUsedHours));
            }
        }

        #endregion

        /// <summary>
        /// With ShowUsedHours both columns get 50* and split the width equally; otherwise the
        /// policy column gets 100* and the used-hours column has zero width.
        /// </summary>
        public GridLength PolicyColumnWidth
        {
            get
            {
                return ShowUsedHours ? _col50 : _col100;
            }
        }

        public GridLength UsedHoursColumnWidth
        {
            get
            {
                return ShowUsedHours ? _col50 : new GridLength(0);
            }
        }

        /// <summary>
        /// Shows loading text in the requests panel first, then fills balances from the cache and
        /// starts the requests fetch; balances are not requested from the service here.
        /// </summary>
        public NewTimeOffViewModel()
        {
            TORRefreshObj = new RefreshObject();
            PageRefreshObj = new RefreshObject();
            TORRefreshObj.NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTimeOffDetails");
            TORRefreshObj.IsNoRecordsTextVisible = true;

            TORTappedCommand = new Command((param) =>
            {
                //Any time the TOR is tapped, it should be stored in SelectedRequest as long as it's not null. This allows for the new created TORs to be removed
                //once we refresh
                SelectedRequest = (TimeOffDetailsViewModel)param;

                // Only the exact status PENDING raises PendingRequestTapped; every other status
                // raises TORRequestTapped.
                if (SelectedRequest.TimeOffStatus == "PENDING")
                {
                    PendingRequestTapped?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    TORRequestTapped?.Invoke(this, EventArgs.Empty);
                }
            });

            RequestTimeOffCommand = new Command((param) =>
            {
                // Taps are ignored while the balances list is empty.
                if (HasTimeOffPolicies)
                {
                    RequestTimeOffTapped?.Invoke(this, EventArgs.Empty);
                }
            });

            RetryCommand = new Command(() =>
            {
                RefreshTimeOffData();
            });

            LoadBenefitBalanceData();
            LoadTORData();
        }

        /// <summary>
        /// Balances are re-fetched only on a notification, or after an approved request was tapped
        /// while policies exist; requests are reloaded every time. With no employee selected, the
        /// balance call is skipped. A network error shows the app's network error, and other
        /// exceptions put the balances panel into retry state.
        /// </summary>
        public void RefreshTimeOffData(bool OnNotification = false)
        {
            try
            {
                //Refresh TOB if we received a notification, if (for some reason) we got the event while in the time off page.
                //If it's only that we have a new TOR, just refresh panel. Only refresh TOB if TOR is approved, avoids some unnecessary service calls
                if (OnNotification || (SelectedRequest?.TimeOffStatus == "APPROVED" && HasTimeOffPolicies))
                {
                    // The balances panel shows loading while the call runs, and the loader passes
                    // the result to Initialize(TimeOffAccrualModel).
                    PageRefreshObj.DataRefresh = false;
                    PageRefreshObj.IsNoRecordsTextVisible = true;
                    HasBenefitBalancesData = false;

                    if(Util.Instance.SelectedClient.EmployeeUid != null)
                    ServiceFactory.CreateTimeOffService().GetTimeOffAccrualBalancesObservable(Util.Instance.SelectedClient.ClientId, (long)Util.Instance.SelectedClient.EmployeeUid, 6)
                        .Subscribe(new TimeOffBalancesTORLoader(this));
                }


                LoadTORData();
            }

            catch (AppNetworkError netErr)
            {
                Logger.ReportException(netErr);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleBenefitBalancesError(exc);
            }
        }

        /// <summary>
        /// Rebuilds Benefits from the cached accruals (empty when there are none) and marks
        /// balances as loaded, and HasTimeOffPolicies follows whether any balance exists.
        /// ShowUsedHours is recomputed only when a policy exists: it is true when the user lacks
        /// HasViewEmployeeNewAccruals or when used hours sum above zero. For example, with the
        /// permission and two balances of 0 used hours, it is false.
        /// </summary>
        private void LoadBenefitBalanceData()
        {
            SelectedRequest = null;
            //It set the benefits as empty if Util Accruals is not null but Balances is because LoadTOR and LoadBalance are executed at the same time, so we can't be sure which
            //one has finished first. Not a big issue because we don't handle any errors here so if the balance wasn't empty it will just
            // replace the dummy data we're putting here from the step before. Same case for TOR and balance. See relevant comments on the TOBTORLoader to see how we get away with
            //not setting the Benefits data because it gets refreshed twice
            if (Util.Instance.TimeOffAccruals?.Balances == null || Util.Instance.TimeOffAccruals.Balances.Length == 0)
            {
                Benefits = new ObservableCollection<TimeOffAccrualDetails>();
            }
            else
            {
                Benefits = new ObservableCollection<TimeOffAccrualDetails>(Util.Instance.TimeOffAccruals.Balances);
            }

            HasBenefitBalancesData = true;
            HasTimeOffPolicies = Benefits?.Count > 0;

            //We only want to show Hours When the EMP has them. This way, it doesn't need to take extra space
            if (HasTimeOffPolicies)
            {
                bool hasUsedHours = Benefits.Sum(b => b.UsedHours) > 0;
                ShowUsedHours = !Util.Instance.AccessPermissions.HasViewEmployeeNewAccruals || hasUsedHours;
            }
        }

        /// <summary>
        /// When the user cannot create requests nothing happens, so HasTORData keeps its last
        /// value. Otherwise the panel is marked as loading and, if an employee is selected, the
        /// loader delivers the list or an error.
        /// </summary>
        private void LoadTORData()
        {
            if (HasCreateTimeOff) //If the emp cannot create a TOR, do not make the service call because we're not going to show the TOR panel
            {
                HasTORData = false;
                TORRefreshObj.DataRefresh = false;

                if (Util.Instance.SelectedClient.EmployeeUid != null)
                {
                    var _timeOffService = ServiceFactory.CreateTimeOffService();
                    _timeOffService
                        .RetrieveTimeOffRequests(Util.Instance.SelectedClient.ClientId, (long)Util.Instance.SelectedClient.EmployeeUid)
                        .Subscribe(new TimeOffRequestsLoader(this));
                }
            }
        }

        /// <summary>
        /// Balances callback. The result is cached before LoadBenefitBalanceData runs because that
        /// method reads only the cache. It then sets the RefreshNewTimeOffTile flag, and any
        /// failure switches the balances panel to retry.
        /// </summary>
        public void Initialize(TimeOffAccrualModel accruals)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    Util.Instance.TimeOffAccruals = accruals;
                    LoadBenefitBalanceData();
                    Util.Instance.RefreshNewTimeOffTile = true;
                }
                catch (Exception exc)
                {
                    HandleBenefitBalancesError(exc);
                }
            });
        }

        /// <summary>
        /// Retry state for the balances panel; the exception is not used.
        /// </summary>
        public void HandleBenefitBalancesError(Exception exc)
        {
            HasBenefitBalancesData = false;
            PageRefreshObj.IsNoRecordsTextVisible = false;
            PageRefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// Error callback for the requests panel: it hides the data and shows the retry control,
        /// and the exception is not used.
        /// </summary>
        public void HandleError(Exception exc)
        {
            HasTORData = false;
            TORRefreshObj.IsNoRecordsTextVisible = false;
            TORRefreshObj.DataRefresh = true;
        }


        /// <summary>
        /// Requests callback. A null list becomes an empty collection, and HasTORData is true only
        /// for a non-empty list. For example, three requests give HasTORData true and
        /// TimeOffRequestsCount 3, while an empty or null list shows the NoPTORequests text with a
        /// count of 0.
        /// </summary>
        public void Initialize(System.Collections.Generic.List<Models.TimeOff.TimeOffRequestsModel> data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                HasTORData = data != null && data.Count > 0;

                TimeOffRequests = data == null
                  ? new ObservableCollection<TimeOffDetailsViewModel>()
                  : new ObservableCollection<TimeOffDetailsViewModel>(data.Select(tor => new TimeOffDetailsViewModel(tor)));
                // The count is zeroed first so it reads 0 in the no-data branch.
                TimeOffRequestsCount = 0;

                if (!HasTORData)
                {
                    TORRefreshObj.NoRecordsText = ResourceHandler.GetControlValue("NoPTORequests");
                    TORRefreshObj.IsNoRecordsTextVisible = true;
                    TORRefreshObj.IsNoDataFound = true;
                }

                else
                {
                    TORRefreshObj.IsNoRecordsTextVisible = false;
                    TORRefreshObj.IsNoDataFound = false;
                    TimeOffRequestsCount = TimeOffRequests.Count;
                }
            });
        }
    }
}
