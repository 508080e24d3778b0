/*
 * Shows a searchable list of previous pay stubs and opens the details page for the one tapped. The
 * constructor sets up the search bar and starts an asynchronous load through
 * PayDetailsHistoryViewModel that fills _paystubs and the list view. It then hooks search events
 * that filter that list by its FormattedDate text. A tap goes through a session check and a tap
 * lock before navigating. A failed navigation clears the selection, hides the activity indicator
 * and shows a localized alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FormsToolkit;
using BrideLor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PayDetailsHistoryView : ContentPage, ITapLock
    {
        #region Properties
        /// <summary>
        /// Full unfiltered result of the load. It stays null until LoadPayStubs finishes, and every
        /// search filters from it rather than from the list view's current items.
        /// </summary>
        public List<PreviousPayStubModel> _paystubs;
        public DataTemplate _paystubViewCell;
        public DataTemplate _paystubHeaderCell;
        public SearchBar _paystubSearchBar;
        private readonly IActivityIndicator _activityIndicator;
        #endregion

        #region ITapLockable
        /// <summary>
        /// Gets or sets the tap lock vars.
        /// </summary>
        /// <value>The tap lock vars.</value>
        public TapLockVars TapLockVars { get; set; }
        #endregion

        #region Constructor		
        public PayDetailsHistoryView()
        {
            try
            {
                InitializeComponent();
                _activityIndicator = DependencyService.Get<IActivityIndicator>();
                // Reset to false here; OnAppearing sets it to true when the page is shown, so the
                // flag is true while this page is visible.
                AppConstants.SubView = false;
                LoadUIControls();
                // LoadPayStubs is async void, so the constructor does not wait for it, and the
                // search events below can fire before _paystubs is assigned.
                LoadPayStubs();

                #region wire-up events
                // Relies on LoadUIControls having assigned _paystubSearchBar. If that lookup
                // failed, the null dereference lands in the catch below and no search events are
                // attached.
                _paystubSearchBar.SearchButtonPressed += (sender, args) =>
                {
                    SearchForPaystub();
                };

                // Filtering runs on every keystroke as well as on the search button, so clearing
                // the text restores the full list at once.
                _paystubSearchBar.TextChanged += (sender, args) =>
                {
                    SearchForPaystub();
                };
                #endregion
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }
        #endregion

        #region Private Methods
        private void LoadUIControls()
        {
            try
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    vwPaystubsHistory.Title = ToolbarTitleValue.GetNewPageTitle(this.StyleId, this.BindingContext);
                }

                // Looked up by its XAML name; it must be set here before the constructor attaches
                // events to it.
                _paystubSearchBar = this.FindByName<SearchBar>("searchPaystubs");
                _paystubSearchBar.Placeholder = ResourceHandler.GetControlValue("lblSearchForPaystubs");
                _paystubSearchBar.Style = DeviceStyles.GetStyle_SearchBar();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Navigation starts only with a valid session and when AcquireTapLock returns true; a tap
        /// that cannot take the lock is ignored.
        /// </summary>
        public void ViewAllPaystubsListItemTapped(object sender, ItemTappedEventArgs args)
        {
            if (Util.Instance.HasValidSession())
            {
                if (this.AcquireTapLock())
                {
                    ShowPaystubDetails(sender, args);
                }
            }
        }
        #endregion

        #region Methods		
        /// <summary>
        /// Sets up the data source.
        /// </summary>
        private async void LoadPayStubs()
        {
            var payDetailsHistoryViewModel = new PayDetailsHistoryViewModel();
            _paystubs = await payDetailsHistoryViewModel.GetHistoricalPaystubs();
            _paystubViewCell = new DataTemplate(typeof(PaystubListItem));
            lvPaystubs.ItemsSource = _paystubs;
            lvPaystubs.ItemTemplate = _paystubViewCell;
        }

        /// <summary>
        /// Pushes the details page for the tapped stub without animation. A selected client without
        /// an EmployeeUid raises an exception before any navigation is attempted.
        /// </summary>
        private async void ShowPaystubDetails(object sender, ItemTappedEventArgs args)
        {
            if (Util.Instance.HasValidSession())
            {
                if(!Util.Instance.SelectedClient.EmployeeUid.HasValue)
                    throw new Exception("An employee is required.");


                var prevPayStub = (PreviousPayStubModel)args.Item;
                var payDetail = new PayDetail();
                try
                {
                    var payDetailsContainerView = new PayDetailsContainerView(prevPayStub);
                    await this.Navigation.PushAsync(payDetailsContainerView, false);
                }
                catch (AppNetworkError ex)
                {
                    // Clears the selection so no row stays highlighted after the failed
                    // navigation, and hides the indicator through the main thread because it is UI
                    // work.
                    lvPaystubs.ClearValue(ListView.SelectedItemProperty);
                    Logger.ReportException(ex);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _activityIndicator?.HideActivityIndicator();
                    });
                    // AppNetworkError gets the connection alert; any other failure falls to the
                    // next handler and gets the compensation error alert instead.
                    AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
                }
                catch (Exception ex)
                {
                    lvPaystubs.ClearValue(ListView.SelectedItemProperty);
                    Logger.ReportException(ex);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _activityIndicator?.HideActivityIndicator();
                    });
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "CompensationErrorMessage", "AlertOk", null);
                }
            }
        }

        private void SearchForPaystub()
        {
            var searchText = _paystubSearchBar.Text;
            // _paystubs is null until the asynchronous load completes, so searches made before
            // then are ignored.
            if (_paystubs == null)
                return;
            if (!string.IsNullOrEmpty(searchText))
            {
                // Case-insensitive substring match, since both sides are lowered: typing "jan"
                // keeps a stub whose FormattedDate reads "January ..." and drops the rest. The
                // result is a new list, so _paystubs itself is never narrowed.
                var filteredPaystubs = _paystubs.Where(e => e.FormattedDate.ToLower().Contains(searchText.ToLower())).ToList();
                lvPaystubs.ItemsSource = filteredPaystubs;
            }
            else
            {
                // Null or empty text shows the full list again.
                lvPaystubs.ItemsSource = _paystubs;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            AppConstants.SubView = true;

            if (lvPaystubs != null)
            {
                if (lvPaystubs.SelectedItem != null)
                {
                    // Clears the highlight left on the row tapped before navigating to details, so
                    // coming back to this page shows no selection.
                    lvPaystubs.ClearValue(ListView.SelectedItemProperty);
                }
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

        }
        #endregion
    }
}
