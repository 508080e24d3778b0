/*
 * Shows the full pay stub list from PayDocumentHistoryViewModel and lets the user filter it by
 * date text or open one stub's PDF. The constructor builds the controls, binds the list and then
 * hooks the search bar events, which depend on the control found in LoadUIControls. Search swaps
 * the list's ItemsSource between a filtered snapshot and the view model's collection. A tap
 * downloads the stub through PayStubPdfViewModel and pushes a DocumentPdfView.
 */
using Xamarin.Forms;
using BrideLor.Models;
using BrideLor;
using System;
using System.Linq;

namespace BrideLor
{
    public partial class PayDocumentHistoryView : ContentPage, ITapLock
    {
        #region Public Properties
        public TapLockVars TapLockVars { get; set; }
        #endregion

        #region Private Fields
        public DataTemplate _paystubViewCell;
        private readonly IActivityIndicator _activityIndicator;
        private PayDocumentHistoryViewModel _payDocumentHistoryViewModel;
        private PayStubPdfViewModel _pdfViewModel;
        public SearchBar _paystubSearchBar;
        #endregion

        #region Public Methods
        protected override void OnAppearing()
        {
            base.OnAppearing();

            AppConstants.SubView = true;
            // Clears a selection left over from an earlier tap, so no row shows as selected when
            // the page reappears.
            if (PaystubDocumentList != null )
            {
                if (PaystubDocumentList.SelectedItem != null)
                {
                    PaystubDocumentList.ClearValue(ListView.SelectedItemProperty);
                }
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        public PayDocumentHistoryView(PayDocumentHistoryViewModel payDocumentHistoryViewModel)
        {
            InitializeComponent();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // The indicator is shown and hidden within this synchronous constructor, around
            // building the controls and binding the list.
            _activityIndicator.ShowActivityIndicator();

            BindingContext = payDocumentHistoryViewModel;
            // The cast reads back the same instance that was just assigned, so it always succeeds.
            _payDocumentHistoryViewModel = (PayDocumentHistoryViewModel)BindingContext;
            _pdfViewModel = new PayStubPdfViewModel();

            LoadUIControls();
            LoadPayStubs();

            _paystubSearchBar.SearchButtonPressed += (sender, args) => SearchForPaystub();
            _paystubSearchBar.TextChanged += (sender, args) => SearchForPaystub();
            _activityIndicator.HideActivityIndicator();
        }

        #endregion

        #region Private Methods
        void LoadUIControls()
        {
            try
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    // The page title is set only on iOS.
                    this.FindByName<ContentPage>("vwPaystubDocumentHistory").Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
                }
                // Search wiring in the constructor relies on this lookup, so the search bar must
                // be found here before the events are hooked.
                _paystubSearchBar = this.FindByName<SearchBar>("searchPaystubs");
                _paystubSearchBar.Placeholder = ResourceHandler.GetControlValue("lblSearchForPaystubs");
                _paystubSearchBar.Style = DeviceStyles.GetStyle_SearchBar();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
            }
        }
        void LoadPayStubs()
        {
            _paystubViewCell = new DataTemplate(typeof(PaystubListItem));
            PaystubDocumentList.ItemsSource = _payDocumentHistoryViewModel.PayStubs;
            PaystubDocumentList.ItemTemplate = _paystubViewCell;
        }

        void SearchForPaystub()
        {
            var searchText = _paystubSearchBar.Text;
            if (!string.IsNullOrEmpty(searchText))
            {
                // Case-insensitive substring match on FormattedDate, so "mar" and "MAR" match the
                // same entries. The result is a plain List snapshot, so later changes to PayStubs
                // do not reach it until the search text changes again.
                var paystub = _payDocumentHistoryViewModel.PayStubs.Where((e) => e.FormattedDate.ToLower().Contains(searchText.ToLower())).ToList();
                PaystubDocumentList.ItemsSource = paystub;
                return;
            }
            // Empty or null search text restores the bound observable collection.
            PaystubDocumentList.ItemsSource = _payDocumentHistoryViewModel.PayStubs;
        }

        private async void ShowPdfView(object sender, ItemTappedEventArgs args)
        {
            Logger.TrackEvent("User Viewed Paystub PDF");
            if (Util.Instance.HasValidSession())
            {
                // A tap goes ahead only with a valid session and an acquired tap lock. Otherwise
                // it is ignored without any message.
                if (this.AcquireTapLock())
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _activityIndicator?.ShowActivityIndicator();
                    });

                    _pdfViewModel.PdfUrl = ((PayStubDocumentModel) args.Item).DownloadUrl;

                    // An empty or null path means no PDF is available, so the else branch shows
                    // the NoPaystubPdf alert. The indicator is hidden on both branches, after
                    // navigation when the download succeeds.
                    string path = await _pdfViewModel.DownloadPaystubPDF();

                    if (!string.IsNullOrEmpty(path))
                    {
                        var pdfView = new DocumentPdfView(path);
                        await Navigation.PushAsync(pdfView, false);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _activityIndicator?.HideActivityIndicator();
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _activityIndicator?.HideActivityIndicator();
                        });
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "NoPaystubPdf", "AlertOk");
                    }
                }
            }
        }
        #endregion
    }
}
