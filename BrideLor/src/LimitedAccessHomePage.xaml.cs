/*
 * Xamarin.Forms view for a limited-access home screen that lists recent pay stubs and opens pay
 * stub PDFs, a full pay stub history, and a tax document summary. The constructor shows an
 * activity indicator taken from the DependencyService. It sets the passed view model as the
 * binding context and keeps a typed reference to it. It then calls LoadUIControls, which sets
 * localized texts, wires the handlers and hides the indicator again. Pay stub taps go through a
 * session check and the tap lock, then download the PDF through one shared PayStubPdfViewModel and
 * push a viewer page.
 */
using System;
using System.Threading.Tasks;
using BrideLor.Helpers;
using BrideLor.ViewModels;
using BrideLor.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LimitedAccessHomePage : ContentView, ITapLock
    {
        readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// Same object as BindingContext; ViewAllPaystubs reads its PayStubs and
        /// RefreshButton_Clicked calls LoadPayDetails on it.
        /// </summary>
        LimitedAccessHomePageViewModel _limitedAccessHomePageViewModel;
        /// <summary>
        /// A single instance reused for every pay stub tap; ShowPdfView overwrites its PdfUrl
        /// before each download.
        /// </summary>
        PayStubPdfViewModel _pdfViewModel;

        /// <summary>
        /// Required by ITapLock and used by the AcquireTapLock call in ShowPdfView.
        /// </summary>
        public TapLockVars TapLockVars { get; set; }

        public LimitedAccessHomePage(LimitedAccessHomePageViewModel limitedAccessHomePageViewModelContext)
        {
            InitializeComponent();

            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _activityIndicator.ShowActivityIndicator();
            BindingContext = limitedAccessHomePageViewModelContext;
            // The cast only works after BindingContext has been assigned on the line above.
            _limitedAccessHomePageViewModel = (LimitedAccessHomePageViewModel)BindingContext;
            _pdfViewModel = new PayStubPdfViewModel();

            LoadUIControls();
        }

        public async void ViewAllPaystubs(object sender, EventArgs args)
        {
            Logger.TrackEvent("User Clicked View All Paystubs");

            if (Util.Instance.HasValidSession())
            {
                // Without a valid session nothing happens. Passing false pushes the page without
                // animation.
                await Navigation.PushAsync(new PayDocumentHistoryView(new PayDocumentHistoryViewModel(_limitedAccessHomePageViewModel.PayStubs)), false);
            }
        }

        void LoadUIControls()
        {
            btnViewAllPaystubs.Text = ResourceHandler.GetPropertyValue("btnViewAllPaystubs");
            btnViewAllPaystubs.Clicked += ViewAllPaystubs;

            lblRecentPaystubs.Text = ResourceHandler.GetPropertyValue("lblRecentPaystubs");

            lblTaxDocument.Text = ResourceHandler.GetPropertyValue("lblTaxDocument");
            // Exceptions from ShowTaxDocumentSummary, including the missing-employee check, are
            // logged and shown to the user here.
            slTaxDocument.Command = new Command(async () =>
                {
                    try
                    {
                        await ShowTaxDocumentSummary();
                    }
                    catch (Exception ex)
                    {
                        Logger.ReportException(ex);
                        AlertsHelper.DisplayExceptionMessage(ex);
                    }
                });

            lblRetryMessage.Text = ResourceHandler.GetControlValue("lblRetry");

            // Hides the indicator shown in the constructor, the only caller of this method.
            _activityIndicator.HideActivityIndicator();
        }

        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
            // LoadPayDetails is not awaited, so the indicator is hidden as soon as that call
            // returns.
            _activityIndicator.ShowActivityIndicator();
            _limitedAccessHomePageViewModel?.LoadPayDetails();
            _activityIndicator.HideActivityIndicator();
        }

        async Task ShowTaxDocumentSummary()
        {
            // Thrown before the indicator is shown, so the command handler in LoadUIControls
            // reports it.
            if (!Util.Instance.SelectedClient.EmployeeUid.HasValue)
            {
                throw new Exception("An employee is required.");
            }

            try
            {
                _activityIndicator?.ShowActivityIndicator();

                var taxDocumentSummaryView = new TaxDocumentSummaryView();
                taxDocumentSummaryView.BindingContext = new TaxDocumentSummaryViewModel(taxDocumentSummaryView);

                await Navigation.PushAsync(taxDocumentSummaryView, false);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the command's catch never sees them. The
                // indicator is hidden on the main thread.
                Logger.ReportException(ex);
                Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
            }
            finally
            {
                // Runs whether or not the push succeeded.
                Logger.TrackEvent("User Viewed Tax Documents Summary");
            }
        }

        async void ShowPdfView(object sender, ItemTappedEventArgs args)
        {
            Logger.TrackEvent("User Viewed Paystub PDF");

            if (Util.Instance.HasValidSession() && this.AcquireTapLock())
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.ShowActivityIndicator();
                });

                // Assumes the list's items are PayStubDocumentModel; any other item type makes
                // this cast throw.
                _pdfViewModel.PdfUrl = ((PayStubDocumentModel)args.Item).DownloadUrl;
                var paystubPdfPath = await _pdfViewModel.DownloadPaystubPDF();

                // A null or empty path means no file is available, so the user sees an alert
                // instead of a viewer.
                if (!string.IsNullOrEmpty(paystubPdfPath))
                {
                    var paystubPdf = new DocumentPdfView(paystubPdfPath);
                    await Navigation.PushAsync(paystubPdf, false);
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
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "NoPaystubPdf", "AlertOk", null);
                }

                // Clears the selection left on the list by the tap.
                if (PayStubList != null && PayStubList.SelectedItem != null)
                    PayStubList.ClearValue(ListView.SelectedItemProperty);
            }
        }
    }
}
