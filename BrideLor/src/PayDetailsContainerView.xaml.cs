/*
 * A Xamarin.Forms page that shows one pay stub's details and lets the user step to neighbouring
 * stubs, switch between this-period and year-to-date figures, expand or collapse every section,
 * and open the stub as a PDF. LoadContainer builds a fresh PayDetailsContainerViewModel for a
 * stub, binds it and resets both toggles. The next and previous taps move SelectedPaystubIndex,
 * then ReloadPaystub looks that index up in Util.Instance.AllPaystubs and calls LoadContainer
 * again. Toggle state is kept in static fields shared by every instance of the page and is copied
 * into the view model's expandedView.
 */
using System;
using System.Linq;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using BrideLor.Models;
using BrideLor.ViewModels.PayDetails;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PayDetailsContainerView : ContentPage, ITapLock
    {
        PayStubPdfViewModel _pdfViewModel;
        readonly IActivityIndicator _activityIndicator;
        PayDetailsContainerViewModel _payDetailsContext;
        PreviousPayStubModel _initialPaystub;
        /// <summary>
        /// Static, so the state is shared across page instances; LoadContainer resets both flags to
        /// paystub view and collapsed on every load.
        /// </summary>
        static bool paystubView;
        static bool expandedView;
        public static double currentScrollY;
        /// <summary>
        /// Passed to AcquireTapLock in ShowPdfView.
        /// </summary>
        private static int duration = 1;

        public TapLockVars TapLockVars { get; set; }
        public PayStubPdfViewModel PdfViewModel
        {
            get => _pdfViewModel;
            set
            {
                _pdfViewModel = value;
                OnPropertyChanged(nameof(PdfViewModel));
            }
        }

        /// <summary>
        /// InitializeComponent must run before any named control is touched. LoadContainer runs
        /// before the gesture handlers are attached, so _payDetailsContext is set before any tap
        /// can use it, unless loading failed.
        /// </summary>
        public PayDetailsContainerView(PreviousPayStubModel selectedPaystub)
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _pdfViewModel = new PayStubPdfViewModel();
            InitializeComponent();
            if (Device.RuntimePlatform == Device.iOS)
            {
                slPayDetailsMain.HeightRequest = 1200;
            }
            var height = (BrideLorMainApp.ScreenHeight / 2);
            // Half the screen height picks the chart size: a height of 700 gives 350, which is
            // above 300, so 300; a height of 500 gives 250, so 240.
            DonutChart.HeightRequest = height > 300 ? 300 : 240;
            _initialPaystub = selectedPaystub;
            LoadContainer(selectedPaystub);
            var tapNextPaystub = new TapGestureRecognizer();
            tapNextPaystub.Tapped += ShowNextPaystub;
            nextPayCheck.GestureRecognizers.Add(tapNextPaystub);

            var tapPrevPaystub = new TapGestureRecognizer();
            tapPrevPaystub.Tapped += ShowPrevPaystub;
            prevPayCheck.GestureRecognizers.Add(tapPrevPaystub);

            var tapReloadListener = new TapGestureRecognizer();
            tapReloadListener.Tapped += ReloadPaystub;
            slError.GestureRecognizers.Add(tapReloadListener);
            var tapShowYTD = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            var tapExpandAll = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            // Flips paystubView and runs the tab command for the opposite view. The label is set
            // after the flip, so it names the view the next tap will switch to.
            tapShowYTD.Tapped += (sender, e) =>
            {
                if (paystubView == true)
                {
                    _payDetailsContext.TabChangedCommand.Execute("tbYearToDate");
                    paystubView = false;
                }
                else
                {
                    _payDetailsContext.TabChangedCommand.Execute("tbThisPaystub");
                    paystubView = true;
                }

                lblShowYTD.Text = paystubView ? ResourceHandler.GetControlValue("lblShowYtd") : ResourceHandler.GetControlValue("lblShowPayPeriod");
            };
            lblShowYTD.GestureRecognizers.Add(tapShowYTD);
            // Only expanding is tracked. The new state is pushed to the view model so it can apply
            // it.
            tapExpandAll.Tapped += (sender, e) =>
            {
                expandedView = !expandedView;
                if (expandedView)
                {
                    Logger.TrackEvent("User Clicked Expand All On Pay Details");
                }
                _payDetailsContext.expandedView = expandedView;
                lblExpandAll.Text = expandedView ? ResourceHandler.GetControlValue("lblCollapseAll") : ResourceHandler.GetControlValue("lblExpandAll");
            };
            lblExpandAll.GestureRecognizers.Add(tapExpandAll);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            AppConstants.SubView = true;
            // The "ExpandAll" message sets the page back to the collapsed state, with the label
            // offering to expand again.
            MessagingCenter.Subscribe<string>("Paystub", "ExpandAll", (sender) =>
            {
                expandedView = false;
                _payDetailsContext.expandedView = expandedView;
                lblExpandAll.Text = ResourceHandler.GetControlValue("lblExpandAll");
            });
            // Scrolls down by the sent amount from the current offset; zero or negative amounts
            // are ignored. ScrollToAsync is marshalled to the main thread because it drives the
            // UI.
            MessagingCenter.Subscribe<string, int>("Paystub", "Scroll", (sender, args) =>
            {
                if (args > 0)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await slPayDetailsMain.ScrollToAsync(0, slPayDetailsMain.ScrollY + args, true);
                    });
                }
            });
            // The "CollapseAll" message sets the expanded state, with the label offering to
            // collapse.
            MessagingCenter.Subscribe<string>("Paystub", "CollapseAll", (sender) =>
            {
                expandedView = true;
                _payDetailsContext.expandedView = expandedView;
                lblExpandAll.Text = ResourceHandler.GetControlValue("lblCollapseAll");
            });
        }
        /// <summary>
        /// Removing the three subscriptions stops the handlers from acting on this page while it is
        /// hidden; OnAppearing adds them again.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<string>("Paystub", "ExpandAll");
            MessagingCenter.Unsubscribe<string, int>("Paystub", "Scroll");
            MessagingCenter.Unsubscribe<string>("Paystub", "CollapseAll");
        }

        /// <summary>
        /// Any exception while building or binding the view model hides the main content and shows
        /// the error panel; tapping that panel calls ReloadPaystub to retry.
        /// </summary>
        public void LoadContainer(PreviousPayStubModel selectedPayStub)
        {
            try
            {
                slError.IsVisible = false;
                slPayDetailsMain.IsVisible = true;
                lblRetryMessage.Text = ResourceHandler.GetControlValue("lblRetry");
                _payDetailsContext = new PayDetailsContainerViewModel(this, selectedPayStub);
                BindingContext = _payDetailsContext;
                // A higher index is an older stub. With three stubs at index 0, only the previous
                // arrow shows; at index 2, only the next arrow shows.
                prevPayCheck.IsVisible = _payDetailsContext.SelectedPaystubIndex < Util.Instance.AllPaystubs.Count() - 1;
                nextPayCheck.IsVisible = _payDetailsContext.SelectedPaystubIndex > 0;
                paystubView = true;
                expandedView = false;
                lblShowYTD.Text = ResourceHandler.GetControlValue("lblShowYtd");
                lblExpandAll.Text = ResourceHandler.GetControlValue("lblExpandAll");
                _payDetailsContext.expandedView = expandedView;
                if (Device.RuntimePlatform == Device.iOS)
                {
                    Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
                }
            }
            catch (Exception exc)
            {
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.HideActivityIndicator();
                });
                Logger.ReportException(exc);
                var errorMessageText = ResourceHandler.GetControlValue("CompensationErrorMessage");
                slError.IsVisible = true;
                slPayDetailsMain.IsVisible = false;
                featureRefreshView.ErrorText = errorMessageText;
            }
        }
        /// <summary>
        /// The tap lock drops repeated taps within the lock duration. The activity indicator is
        /// hidden on both the success and the empty-path branches.
        /// </summary>
        public async void ShowPdfView(object sender, EventArgs args)
        {
            if (this.AcquireTapLock(duration))
            {
                Device.BeginInvokeOnMainThread(() => {
                    _activityIndicator?.ShowActivityIndicator();
                });
                Logger.TrackEvent("User Viewed Paystub PDF");
                var filePath = await _pdfViewModel.DownloadPaystubPDF();
                // A null or empty path means no PDF came back, so an alert is shown instead of
                // navigating.
                if (!string.IsNullOrEmpty(filePath))
                {
                    DocumentPdfView documentPdfView = new DocumentPdfView(filePath);
                    await Navigation.PushAsync(documentPdfView, false);
                    Device.BeginInvokeOnMainThread(() => {
                        _activityIndicator?.HideActivityIndicator();
                    });
                }
                else {
                    Device.BeginInvokeOnMainThread(() => {
                        _activityIndicator?.HideActivityIndicator();
                    });
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "NoPaystubPdf", "AlertOk");
                }
            }
        }

        /// <summary>
        /// Moves toward the newer stub by decrementing the index. Nothing happens at index 0 or
        /// before a view model exists.
        /// </summary>
        public void ShowNextPaystub(object sender = null, EventArgs args = null)
        {
            if (_payDetailsContext != null && _payDetailsContext.SelectedPaystubIndex > 0)
            {
                _payDetailsContext.SelectedPaystubIndex--;
                ReloadPaystub(sender, args);
            }
        }

        /// <summary>
        /// Moves toward the older stub; it stops at the last entry of AllPaystubs.
        /// </summary>
        public void ShowPrevPaystub(object sender = null, EventArgs args = null)
        {
            if (_payDetailsContext != null && _payDetailsContext.SelectedPaystubIndex < Util.Instance.AllPaystubs.Count() - 1)
            {
                _payDetailsContext.SelectedPaystubIndex++;
                ReloadPaystub(sender, args);
            }
        }

        public void ReloadPaystub(object sender = null, EventArgs args = null)
        {
            // If the first load failed before _payDetailsContext was assigned, the retry falls
            // back to the stub the page was opened with.
            PreviousPayStubModel stub = _payDetailsContext != null ? Util.Instance.AllPaystubs[_payDetailsContext.SelectedPaystubIndex] : _initialPaystub;
            LoadContainer(stub);
        }
    }
}
