/*
 * Holds the state the pay screen binds to, loaded from an observable stream of earlier pay stubs.
 * The constructor creates RefreshObj and then starts LoadPayDetails. For users where
 * IsZallariaClientUser is true, this subscribes a PayStubsLoader. Its OnNext hands the list to
 * Initialize, which trims and formats the list and then calls TryShowPayStubs to set the
 * visibility flags. Its OnError calls HandleError. Other users get an empty list straight away.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.ViewModels;
using BrideLor.ViewModels.PayDetails;
using BrideLor.Services;
using BrideLor.Services.Factory;
using Xamarin.Forms;

namespace BrideLor
{
    public class PayViewModel : ViewModelBase
    {
        private string _titleText;
        private string _subTitleText;
        private string _noRecordsText;
        private bool _hasPayStubData;
        private bool _canViewTaxDocuments;
        private ObservableCollection<PreviousPayStubModel> _payStubs;
        private RefreshObject _refreshObj;

        /// <summary>
        /// On Android, non-empty titles are stored upper-cased, and iOS stores them unchanged. On
        /// any other platform the field keeps its old value, but the change notification is still
        /// raised.
        /// </summary>
        public string TitleText
        {
            get => _titleText;
            set
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        _titleText = value;
                        break;
                    case Device.Android:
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
            get => _hasPayStubData;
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

        public ObservableCollection<PreviousPayStubModel> PayStubs
        {
            get => _payStubs;
            private set
            {
                _payStubs = value;
                OnPropertyChanged(nameof(PayStubs));
            }
        }

        public PayDetailsErrorHandler Alert { get; }

        public ICommand ShowTaxDocumentsSummary { get; protected set; }

        /// <summary>
        /// RefreshObj must be assigned before LoadPayDetails, because LoadPayDetails writes its
        /// DataRefresh and IsNoRecordsTextVisible.
        /// </summary>
        public PayViewModel(PayDetailsErrorHandler payDetailsErrorHandler)
        {
            Alert = payDetailsErrorHandler;

            RefreshObj = new RefreshObject();
            RefreshObj.ErrorText = ResourceHandler.GetControlValue("lblPayRefreshError");

            LoadPayDetails();
        }

        /// <summary>
        /// Null or empty input still yields a non-null empty collection. Otherwise each stub gets a
        /// long-date ("D") string in the app's culture, or null when it has no CheckDate. Only the
        /// first six stubs are kept, in their incoming order: ten stubs give six.
        /// </summary>
        private void Initialize(List<PreviousPayStubModel> payStubs)
        {
            if (payStubs == null || payStubs.Count == 0)
            {
                PayStubs = new ObservableCollection<PreviousPayStubModel>();
                TryShowPayStubs();
                return;
            }

            // Set Formatted Date for all paystubs
            payStubs.ForEach(payDetail =>
            {
                payDetail.FormattedDate = payDetail.CheckDate?.ToString("D", new CultureInfo(BrideLorMainApp.Language));
            });
            PayStubs = new ObservableCollection<PreviousPayStubModel>(payStubs.Take(6));
            TryShowPayStubs();
        }

        /// <summary>
        /// Hides the stub section and the no-records text, and sets DataRefresh. LoadPayDetails
        /// clears DataRefresh at its start.
        /// </summary>
        private void HandleError()
        {
            Alert.HandleError();
            // Don't show stubs section
            HasPayStubData = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
            CanViewTaxDocuments = false;
        }

        private void TryShowPayStubs()
        {
            // Reads the backing field, so it reflects the collection that was just assigned. Tax
            // documents need both stubs and the HasViewTaxDocuments permission.
            HasPayStubData = _payStubs != null && _payStubs.Count > 0;
            CanViewTaxDocuments = HasPayStubData && Util.Instance.AccessPermissions.HasViewTaxDocuments;

            if (!HasPayStubData)
            {
                // This replaces the "loading" text that LoadPayDetails set. IsNoRecordsTextVisible
                // is left as LoadPayDetails set it.
                NoRecordsText = ResourceHandler.GetPropertyValue("NoPayRecords");
            }
            else
            {
                RefreshObj.IsNoRecordsTextVisible = false;
            }
        }

        /// <summary>
        /// The check date is passed as an en-US date string, and a missing EmployeeUid becomes its
        /// default value. A network error is logged, shown, and then rethrown to the caller. Other
        /// exceptions pass through unhandled.
        /// </summary>
        private async Task<PayDetailsViewModel> LoadYtdCompensationRollup(PayDetailsViewModel selectedPayStub)
        {
            try
            {
                PayDetail model = await ServiceFactory.CreateYtdCompensationService().GetYearToDateHistory(
                    Util.Instance.SelectedClient.ClientId,
                    Util.Instance.SelectedClient.EmployeeUid.GetValueOrDefault(),
                    DateTimeHelper.Get_enUS_DateString(selectedPayStub.PayDetailModel.CheckDate.GetValueOrDefault()));
                return new PayDetailsViewModel(model);
            }
            catch (AppNetworkError appNetworkError)
            {
                Logger.ReportException(appNetworkError);
                BrideLorMainApp.DisplayNetworkError();
                throw appNetworkError;
            }
        }

        /// <summary>
        /// Puts the view into a loading state first. The catch blocks only see exceptions thrown
        /// during the call itself. Errors that the observable delivers go to
        /// PayStubsLoader.OnError.
        /// </summary>
        public void LoadPayDetails()
        {
            HasPayStubData = false;
            RefreshObj.DataRefresh = false;
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingPayDetails");
            RefreshObj.IsNoRecordsTextVisible = true;
            try
            {
                if (Util.Instance.IsZallariaClientUser())
                {
                    // Asks for stubs from the first date of the current year up to today.
                    ServiceFactory.CreateCompensationHistoryService().GetHistoryStubsObservable(
                        Util.Instance.SelectedClient.ClientId.ToString(),
                        Util.Instance.SelectedClient.EmployeeUid.ToString(),
                        DateTimeHelper.GetCurrentYearFirstDate(),
                        DateTimeHelper.GetCurrentDate(),
                        false)
                        .Subscribe(new PayStubsLoader(this));
                }
                else
                {
                    PayStubs = new ObservableCollection<PreviousPayStubModel>();
                    TryShowPayStubs();
                }
            }
            catch (AppNetworkError appNetworkError)
            {
                Logger.ReportException(appNetworkError);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "CompensationErrorMessage",
                    "AlertOk", null);
            }
        }

        /// <summary>
        /// Passes stream notifications back to the owning view model. OnCompleted does nothing, so
        /// the list shown is the one from the last OnNext.
        /// </summary>
        class PayStubsLoader : IObserver<List<PreviousPayStubModel>>
        {
            readonly PayViewModel _payViewModel;

            public PayStubsLoader(PayViewModel payViewModel)
            {
                _payViewModel = payViewModel;
            }

            public void OnNext(List<PreviousPayStubModel> value)
            {
                // The full list is stored globally before Initialize keeps only six of the stubs.
                Util.Instance.AllPaystubs = value;
                _payViewModel.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _payViewModel.HandleError();
            }

            public void OnCompleted()
            {
            }
        }
    }
}
