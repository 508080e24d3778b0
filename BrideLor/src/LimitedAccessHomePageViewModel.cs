/*
 * Backs the limited-access home page with pay stub data for the selected client and employee,
 * starting from the first date of the current year. The constructor sets up the refresh state and
 * then starts LoadPayDetails, which subscribes a private PayStubsLoader observer to the
 * compensation history service. A delivered list goes to Initialize, which formats dates, fills
 * the full and recent collections, sizes the recent list and calls TryShowPayStubs. A stream error
 * goes to HandleError instead. HasPayStubData, CanViewTaxDocuments, NoRecordsText and the
 * RefreshObj flags are shared state that these steps overwrite in turn.
 */
using BrideLor.Models;
using BrideLor.ViewModels;
using BrideLor.ViewModels.PayDetails;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using BrideLor.Helpers;
using BrideLor.Services.Factory;
using Xamarin.Forms;

namespace BrideLor
{
    public class LimitedAccessHomePageViewModel : ViewModelBase
    {
        #region Public Properties

        public PayDetailsErrorHandler Alert { get; }

        public string TitleText
        {
            get => _titleText;
            set
            {
                // Only iOS and Android store the value; on any other platform the field keeps its
                // old value, but the change notification below is still raised.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        _titleText = value;
                        break;
                    case Device.Android:
                        // The null or empty check is needed because ToUpper would throw on null.
                        _titleText = string.IsNullOrEmpty(value) ? value : value.ToUpper();
                        break;
                }

                OnPropertyChanged(nameof(TitleText));
            }
        }

        public string SubTitleText
        {
            get => _subTitleText;
            set
            {
                _subTitleText = value;
                OnPropertyChanged(nameof(SubTitleText));
            }
        }

        public bool HasPayStubData
        {
            get
            {
                return _hasPayStubData;
            }
            set
            {
                _hasPayStubData = value;
                OnPropertyChanged(nameof(HasPayStubData));
            }
        }

        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            private set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }

        public string NoRecordsText
        {
            get => _noRecordsText;
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged(nameof(NoRecordsText));
            }
        }

        public bool CanViewTaxDocuments
        {
            get => _canViewTaxDocuments;
            set
            {
                _canViewTaxDocuments = value;
                OnPropertyChanged(nameof(CanViewTaxDocuments));
            }
        }


        public ObservableCollection<PayStubDocumentModel> RecentPayStubs
        {
            get => _recentpayStubs;
            private set
            {
                _recentpayStubs = value;
                OnPropertyChanged(nameof(RecentPayStubs));
            }
        }

        public ObservableCollection<PayStubDocumentModel> PayStubs
        {
            get => _payStubs;
            private set
            {
                _payStubs = value;
                OnPropertyChanged(nameof(PayStubs));
            }
        }

        public ICommand ShowTaxDocumentsSummary { get; protected set; }

        public double RecentPaystubsHeight
        {
            get => _recentPaystubsHeight;
            private set
            {
                _recentPaystubsHeight = value;
                OnPropertyChanged(nameof(RecentPaystubsHeight));
            }
        }

        #endregion Public Properties

        #region Constructors

        public LimitedAccessHomePageViewModel(PayDetailsErrorHandler payDetailsErrorHandler)
        {
            Alert = payDetailsErrorHandler;
            // RefreshObj must exist before LoadPayDetails runs, because that method writes its
            // flags straight away.
            RefreshObj = new RefreshObject
            {
                ErrorText = ResourceHandler.GetControlValue("lblPayRefreshError")
            };
            LoadPayDetails();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Resets the page to a loading state before each request: no data, no refresh prompt, and
        /// the loading text shown. The catch blocks only handle exceptions thrown while the call is
        /// built and subscribed. Failures reported later by the observable reach HandleError
        /// through PayStubsLoader. AppNetworkError has to be caught before the general Exception so
        /// that it gets the network error display instead of the generic alert.
        /// </summary>
        public void LoadPayDetails()
        {
            HasPayStubData = false;
            RefreshObj.DataRefresh = false;
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingPayDetails");
            RefreshObj.IsNoRecordsTextVisible = true;
            try
            {
                ServiceFactory.CreateCompensationHistoryService()
                    .GetPayStubDocuments(Util.Instance.SelectedClient.ClientId.ToString(), Util.Instance.SelectedClient.EmployeeUid.ToString(),
                    DateTimeHelper.GetCurrentYearFirstDate()).Subscribe(new PayStubsLoader(this));
            }
            catch (AppNetworkError appNetworkError)
            {
                Logger.ReportException(appNetworkError);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "CompensationErrorMessage", "AlertOk");
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void Initialize(System.Collections.Generic.List<PayStubDocumentModel> payStubs)
        {
            // For null or empty input, both properties share one new empty collection and
            // RecentPaystubsHeight keeps its previous value.
            if (payStubs == null || payStubs.Count == 0)
            {
                PayStubs = RecentPayStubs = new ObservableCollection<PayStubDocumentModel>();
            }
            else
            {
                payStubs.ForEach(payDetail =>
                {
                    // The "D" pattern gives the long date in the app language's culture.
                    // PayDocumentHistoryView searches on this FormattedDate text.
                    payDetail.FormattedDate =
                        payDetail.CheckDate.ToString("D", new CultureInfo(BrideLorMainApp.Language));
                });
                PayStubs = new ObservableCollection<PayStubDocumentModel>(payStubs);
                // Takes the first six entries in list order. For example, 10 stubs give 6 recent
                // ones, and 4 stubs give all 4.
                RecentPayStubs = payStubs.Count > 6
                    ? new ObservableCollection<PayStubDocumentModel>(payStubs.GetRange(0, 6)) : new ObservableCollection<PayStubDocumentModel>(payStubs);

                // The height is the row count times the platform row height. For six rows that is
                // 6 × 45 = 270 on iOS or 6 × 50 = 300 on Android. Other platforms leave it
                // unchanged.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        RecentPaystubsHeight = RecentPaystubsRowHeight_iOS * _recentpayStubs.Count;
                        break;
                    case Device.Android:
                        RecentPaystubsHeight = RecentPaystubsRowHeight_Android * _recentpayStubs.Count;
                        break;
                }
            }

            TryShowPayStubs();
        }

        /// <summary>
        /// Called on a stream error. It hides the no-records text and raises DataRefresh, so
        /// RefreshObj's ErrorText, set in the constructor, becomes the relevant state. Tax
        /// documents are also disabled.
        /// </summary>
        private void HandleError()
        {
            Alert.HandleError();
            HasPayStubData = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
            CanViewTaxDocuments = false;
        }

        /// <summary>
        /// Derives the visible state from _payStubs. Tax documents need both data and the
        /// HasViewTaxDocuments permission. With no data, the loading text is replaced by the
        /// no-records text, and IsNoRecordsTextVisible stays true from LoadPayDetails.
        /// </summary>
        private void TryShowPayStubs()
        {
            HasPayStubData = _payStubs != null && _payStubs.Count > 0;
            CanViewTaxDocuments = HasPayStubData && Util.Instance.AccessPermissions.HasViewTaxDocuments;

            if (!HasPayStubData)
            {
                NoRecordsText = ResourceHandler.GetPropertyValue("NoPayRecords");
                return;
            }
            
            RefreshObj.IsNoRecordsTextVisible = false;
        }

        #endregion Private Methods

        #region Private Fields

        string _titleText;
        string _subTitleText;
        string _noRecordsText;
        bool _hasPayStubData;
        bool _canViewTaxDocuments;
        ObservableCollection<PayStubDocumentModel> _recentpayStubs;
        ObservableCollection<PayStubDocumentModel> _payStubs;
        RefreshObject _refreshObj;
        double _recentPaystubsHeight;
        /// <summary>
        /// Per-row heights in layout units that Initialize multiplies by the recent row count.
        /// </summary>
        const double RecentPaystubsRowHeight_iOS = 45;
        const double RecentPaystubsRowHeight_Android = 50;

        #endregion Private Fields

        #region Private Classes

        /// <summary>
        /// Adapts the service observable back to the view model: a list goes to Initialize, an
        /// error goes to HandleError, and completion is ignored.
        /// </summary>
        private class PayStubsLoader : System.IObserver<System.Collections.Generic.List<PayStubDocumentModel>>
        {
            public PayStubsLoader(LimitedAccessHomePageViewModel payViewModel)
            {
                _limitedAccessHomePageViewModel = payViewModel;
            }

            public void OnNext(System.Collections.Generic.List<PayStubDocumentModel> value)
            {
                _limitedAccessHomePageViewModel.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _limitedAccessHomePageViewModel.HandleError();
            }

            public void OnCompleted()
            {
            }

            private readonly LimitedAccessHomePageViewModel _limitedAccessHomePageViewModel;
        }

        #endregion Private Classes
    }
}
