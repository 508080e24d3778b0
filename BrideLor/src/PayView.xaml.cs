/*
 * Xamarin.Forms page that shows pay information and leads to the paystub and tax document pages.
 * The constructor shows the activity indicator, takes the supplied view model as its binding
 * context, and then LoadUIControls fills localized texts, wires the handlers and hides the
 * indicator. A tapped paystub must pass the session check and the tap lock before
 * ShowPaystubDetails pushes its details page. The tax document row's command pushes a summary
 * page, and the refresh handler asks the view model to reload.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Net.Http;
using BrideLor.Models;
using Xamarin.Auth;
using Xamarin.Essentials;

namespace BrideLor
{
    public partial class PayView : ContentPage, ITapLock
    {
        private readonly IActivityIndicator _activityIndicator;
        PayViewModel _payViewModel;
        public TapLockVars TapLockVars
        {
            get;
            set;
        }

        public PayView(PayViewModel payViewModelContext)
        {
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, false);
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _activityIndicator.ShowActivityIndicator();

            BindingContext = payViewModelContext;

            // Keeps a typed reference to the same object passed in, so later handlers can reach
            // the view model without casting again.
            _payViewModel = (PayViewModel)BindingContext;

            LoadUIControls();
        }

        public async void ViewAllPaystubs(object sender, EventArgs args)
        {
            if (Util.Instance.HasValidSession())
            {
                await Navigation.PushAsync(new PayDetailsHistoryView(), false);
            }
        }

        private void LoadUIControls()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // The title is computed from this page's StyleId and binding context on iOS only;
                // other platforms keep whatever title they already have.
                vwPay.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);

            }
            btnViewAllPaystubs.Text = ResourceHandler.GetPropertyValue("btnViewAllPaystubs");
            btnViewAllPaystubs.Clicked += ViewAllPaystubs;

            lblRecentPaystubs.Text = ResourceHandler.GetPropertyValue("lblRecentPaystubs");

            lblTaxDocument.Text = ResourceHandler.GetPropertyValue("lblTaxDocument");
            slTaxDocument.Command = new Command(async () => await ShowTaxDocumentSummary());

            lblRetryMessage.Text = ResourceHandler.GetControlValue("lblRetry");

            // Hides the indicator that the constructor showed before calling this method.
            _activityIndicator.HideActivityIndicator();
        }


        public async void PayStubListItemTapped(object sender, ItemTappedEventArgs args)
        {
            if (!Util.Instance.HasValidSession())
            {
                return;
            }

            // Navigation only proceeds when AcquireTapLock returns true; otherwise the tap is
            // ignored.
            if ((this as ITapLock).AcquireTapLock())
            {
                await ShowPaystubDetails(sender, args);
            }
        }

        /// <summary>
        /// The null defaults let code call this method with no arguments as well as use it as a
        /// click handler.
        /// </summary>
        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
            _activityIndicator.ShowActivityIndicator();
            _payViewModel?.LoadPayDetails();
            // Runs as soon as LoadPayDetails returns, without awaiting it.
            _activityIndicator.HideActivityIndicator();
        }

        private async Task ShowTaxDocumentSummary()
        {
            // This check sits before the try block, so its exception is not logged here and goes
            // to the caller.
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
                Logger.ReportException(ex);
                // Hiding is posted to the main thread, because the indicator is a UI element.
                Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
            }
            finally
            {
                Logger.TrackEvent("User Viewed Tax Documents Summary");
            }
        }
        /// <summary>
        /// This async task is for when a paystub is clicked to bring up the pay details.
        /// </summary>
        private async Task ShowPaystubDetails(object sender, ItemTappedEventArgs args)
        {
            if (!Util.Instance.SelectedClient.EmployeeUid.HasValue)
            {
                throw new Exception("An employee is required.");
            }

            // The cast sits outside the try block, so an item of another type throws without being
            // logged or alerted here.
            var payStubSelected = (PreviousPayStubModel)args.Item;

            try
            {
                var payDetailsContainerView = new PayDetailsContainerView(payStubSelected);
                await Navigation.PushAsync(payDetailsContainerView, false);
            }
            catch (AppNetworkError ane)
            {
                Logger.ReportException(ane);
                Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "CompensationErrorMessage", "AlertOk");
            }
            finally
            {
                // The event is tracked whether the push succeeded or one of the catches ran.
                Logger.TrackEvent("User Viewed Paystub Details");
            }
        }
    }
}
