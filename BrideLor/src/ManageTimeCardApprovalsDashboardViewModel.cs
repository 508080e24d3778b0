/*
 * Builds a manager's time-card approvals list, ranking team members so reviews with the most
 * exceptions and requests come first. The constructor reuses reviews already cached in
 * Util.Instance.AppContext; otherwise it requests them through the time-card service. The nested
 * loader passes a result to Initialize, which stores it in that context before BuildView reads it
 * back, and passes a failure to HandleError. The pull-to-refresh and reload commands both rerun
 * the request, but only the first drives IsRefreshingMyTeam.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace BrideLor
{
    public class ManageTimeCardApprovalsDashboardViewModel : ViewModelBase, IObservableDataHandler<PayPeriodReviewModel>
    {
        #region Properties

        /// <summary>
        /// Bound to a command that sets IsRefreshingMyTeam before fetching; ReloadMyTeamCommand
        /// fetches without touching that flag.
        /// </summary>
        public ICommand RefreshMyTeamCommand { get; set; }

        public ICommand ReloadMyTeamCommand { get; set; }

        /// <summary>
        /// Replaced wholesale by BuildView with a new collection rather than filled in place.
        /// </summary>
        private ObservableRangeCollection<EmployeePayPeriodReview> _timeCardApprovals;
        public ObservableRangeCollection<EmployeePayPeriodReview> TimeCardApprovals
        {
            get => _timeCardApprovals;
            set
            {
                _timeCardApprovals = value;
                OnPropertyChanged(nameof(TimeCardApprovals));
            }
        }

        private EmployeePayPeriodReview _selectedEmployee;
        public EmployeePayPeriodReview SelectedEmployee
        {
            get => _selectedEmployee;
            set
            {
                _selectedEmployee = value;
                OnPropertyChanged(nameof(SelectedEmployee));
            }
        }

        private bool _hasData;
        public bool HasData
        {
            get => _hasData;

            set
            {
                _hasData = value;
                OnPropertyChanged(nameof(HasData));
            }
        }

        /// <summary>
        /// Maps one hex colour to the hex string of AppConstants.ColorGray2; built once in the
        /// constructor.
        /// </summary>
        private Dictionary<string, string> _replacementColorMap;

        public Dictionary<string, string> ReplacementColorMap
        {
            get => _replacementColorMap;
            set
            {
                _replacementColorMap = value;
                OnPropertyChanged(nameof(ReplacementColorMap));
            }
        }

        /// <summary>
        /// Only this class changes it: set true when a pull-to-refresh starts, and false again when
        /// Initialize or HandleError runs.
        /// </summary>
        private bool _isRefreshingMyTeam;
        public bool IsRefreshingMyTeam
        {
            get => _isRefreshingMyTeam;

            private set
            {
                _isRefreshingMyTeam = value;
                OnPropertyChanged(nameof(IsRefreshingMyTeam));
            }
        }

        /// <summary>
        /// Starts with its error text, DataRefresh false and the no-records text visible. BuildView
        /// hides that text when data arrives; HandleError sets DataRefresh and hides it.
        /// </summary>
        private RefreshObject _myTeamRefreshObj;

        public RefreshObject MyTeamRefreshObj
        {
            get => _myTeamRefreshObj;

            set
            {
                _myTeamRefreshObj = value;
                OnPropertyChanged(nameof(MyTeamRefreshObj));
            }
        }

        /// <summary>
        /// Holds the loading message until BuildView finds no reviews, then switches to the
        /// no-approvals message.
        /// </summary>
        private string _noRecordsText;
        public string NoRecordsText
        {
            get => _noRecordsText;
            set
            {
                _noRecordsText = value;
                OnPropertyChanged(nameof(NoRecordsText));
            }
        }

        private string _needsApprovalText;
        public string NeedsApprovalText
        {
            get => _needsApprovalText;
            set
            {
                _needsApprovalText = value;
                OnPropertyChanged(nameof(NeedsApprovalText));
            }
        }

        #endregion

        #region Ctors

        public ManageTimeCardApprovalsDashboardViewModel()
        {
            HasData = false;

            MyTeamRefreshObj = new RefreshObject
            {
                ErrorText = ResourceHandler.GetControlValue("TimeCardApprovalsRefreshError"),
                DataRefresh = false
            };

            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTimeCardApprovals");
            NeedsApprovalText = ResourceHandler.GetControlValue("NeedsApproval");

            MyTeamRefreshObj.IsNoRecordsTextVisible = true;

            RefreshMyTeamCommand = new Command(() => { RefreshMyTeamData(); });

            ReloadMyTeamCommand = new Command(() => { ReloadMyTeamData(); });

            Dictionary<string, string> colorMap = new Dictionary<string, string>
            {
                { "#D81118", AppConstants.ColorGray2.GetHexString() }
            };
            ReplacementColorMap = colorMap;

            // Cached approvals in the app context are shown without a new request. The request
            // runs only when the context or its approvals are null.
            if (Util.Instance.AppContext.ManageTimeCardApprovalsContext != null &&
                Util.Instance.AppContext.ManageTimeCardApprovalsContext.TimeCardApprovals != null)
            {
                BuildView();
            }
            else
            {
                LoadData();
            }
        }

        #endregion

        #region Methods

        public void RefreshMyTeamData()
        {
            IsRefreshingMyTeam = true;
            LoadData();
        }

        public void ReloadMyTeamData()
        {
            LoadData();
        }

        /// <summary>
        /// Exceptions thrown while starting the request are logged and passed to HandleError here,
        /// and a network error is also shown to the user. Failures delivered later reach
        /// HandleError through the loader.
        /// </summary>
        public void LoadData()
        {
            try
            {
                ServiceFactory.CreateManageTimeCardService()
                              .GetTimeCardApprovals(Util.Instance.SelectedClient.ClientId)
                              .Subscribe(new TimeCardApprovalsLoader(this));
            }
            catch (AppNetworkError ane)
            {
                Logger.ReportException(ane);
                BrideLorMainApp.DisplayNetworkError();
                HandleError(ane);
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError(exc);
            }
        }

        /// <summary>
        /// Called by the loader with fresh data. The reviews are stored in the context before the
        /// view is built from them.
        /// </summary>
        public void Initialize(PayPeriodReviewModel model)
        {
            // Must run before BuildView, which reads the reviews back from the context rather than
            // from model.
            Util.Instance.AppContext.ManageTimeCardApprovalsContext.InitializeTimeCardApprovalsContext(model);

            IsRefreshingMyTeam = false;
            BuildView();
        }

        /// <summary>
        /// With no reviews it sets the no-approvals text and returns, leaving HasData, the list and
        /// the no-records visibility as they were.
        /// </summary>
        private void BuildView()
        {
            var manageTimeData = Util.Instance.AppContext.ManageTimeCardApprovalsContext.TimeCardApprovals.EmployeePayPeriodReviews;
            if (manageTimeData == null || manageTimeData.Count <= 0)
            {
                NoRecordsText = ResourceHandler.GetPropertyValue("NoTimeCardApprovals");
                return;
            }

            // Sorts ascending on the critical-exception total across both pay periods, then the
            // missed-punch-request total, then the non-critical total, then whether the previous
            // period needs approval, and finally LastName descending. Each review needs both
            // periods present, since every key reads them. Reversing makes all keys descending
            // except LastName, which becomes ascending: 3 critical exceptions precede 0, and among
            // equal counts a last name starting with A precedes one starting with B.
            var reviewsSortedByLastName = from review in manageTimeData
                                          orderby review.CurrentPayPeriod.NumberOfCriticalExceptions +
                                                  review.PreviousPayPeriod.NumberOfCriticalExceptions,
                                              review.CurrentPayPeriod.NumberOfMissedPunchesRequests +
                                              review.PreviousPayPeriod.NumberOfMissedPunchesRequests,
                                              review.CurrentPayPeriod.NumberOfNonCriticalExceptions +
                                              review.PreviousPayPeriod.NumberOfNonCriticalExceptions,
                                              review.PreviousPayPeriod.NeedsApproval.HasValue &&
                                              review.PreviousPayPeriod.NeedsApproval.Value,
                                              review.LastName
                                              descending
                                          select review;

            // The sorted list is also stored in Util.Instance.EmployeeTimeCardList for use outside
            // this view model.
            List<EmployeePayPeriodReview> sortedReviews = reviewsSortedByLastName.Reverse().ToList();
            TimeCardApprovals = new ObservableRangeCollection<EmployeePayPeriodReview>(sortedReviews);
            Util.Instance.EmployeeTimeCardList = sortedReviews;
            HasData = true;

            MyTeamRefreshObj.IsNoRecordsTextVisible = false;
        }

        /// <summary>
        /// Public because the loader calls it through IObservableDataHandler. The exception is not
        /// used; the state becomes no data, refreshing off, DataRefresh true and the no-records
        /// text hidden.
        /// </summary>
        public void HandleError(Exception exc)
        {
            HasData = false;
            IsRefreshingMyTeam = false;
            MyTeamRefreshObj.DataRefresh = true;
            MyTeamRefreshObj.IsNoRecordsTextVisible = false;
        }

        #endregion

        /// <summary>
        /// Reaches the view model only through IObservableDataHandler, forwarding a result to
        /// Initialize and a failure to HandleError; completion is ignored.
        /// </summary>
        class TimeCardApprovalsLoader : IObserver<PayPeriodReviewModel>
        {
            readonly IObservableDataHandler<PayPeriodReviewModel> _handler;

            public TimeCardApprovalsLoader(IObservableDataHandler<PayPeriodReviewModel> handler)
            {
                _handler = handler;
            }

            public void OnNext(PayPeriodReviewModel value)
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
    }
}
