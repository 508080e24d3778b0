/*
 * Shows a time-card summary page with rows for the current week, the current pay period and the
 * previous pay period. The constructor creates the view model, wires the tap handlers and the view
 * model's DataLoaded event, and then asks the view model to load. When DataLoaded fires, rows are
 * built on the main thread from each PeriodDetails' Hours list, the two period totals are shown
 * with two decimals, and the activity indicator is hidden. Tapping the guide opens a missed-punch
 * modal, and tapping a time-card or missed-punch section pushes the pay-period time card for that
 * period; both taps first need a valid session and the tap lock.
 */
using System;
using FormsToolkit;
using BrideLor.Services;
using BrideLor.Services.Factory;
using BrideLor.ViewModels.Time;
using Telerik.XamarinForms.ConversationalUI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeCardSummaryView : ContentPage, ITapLock
    {
        /// <summary>
        /// State read by AcquireTapLock; the guide tap and the period taps share it, so one lock
        /// covers both.
        /// </summary>
        public TapLockVars TapLockVars { get; set; } = new TapLockVars();

        /// <summary>
        /// Fixed height of the placeholder row shown when a period has no rows.
        /// </summary>
        private const int NoItemRowHeight = 75;
        private readonly IActivityIndicator _activityIndicator;
        private readonly TimeCardSummaryViewModel _vm;
        /// <summary>
        /// Set from the type 3 item found by LoadPeriodItems, and read by LoadData to fill the
        /// total labels.
        /// </summary>
        private decimal _currentPayperiodTotalHours;
        private decimal _previousPayperiodTotalHours;

        public TimeCardSummaryView()
        {
            // Assigned before LoadUIControls, which passes BindingContext to the iOS title helper.
            BindingContext = _vm = new TimeCardSummaryViewModel();
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, false);

            // Uses named XAML elements, so it must come after InitializeComponent.
            LoadUIControls();

            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // Subscribed before _vm.LoadData so the handler is attached whenever the event is
            // raised.
            _vm.DataLoaded += LoadData;

            _vm.LoadData();
        }

        private void LoadUIControls()
        {
            _currentPayperiodTotalHours = 0.0M;
            _previousPayperiodTotalHours = 0.0M;

            // The page title is set from code only on iOS.
            if(Device.RuntimePlatform == Device.iOS)
            {
                vwTimeCardSummary.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }

            SetupGuide();
            SetupPayPeriodTimeCard();
        }

        private void LoadData(object sender, EventArgs e)
        {
            try
            {
                // All row building and label updates are queued to the UI thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The period loaders assign the total fields before the next lines format
                    // them.
                    LoadCurrentWeekItems();
                    LoadCurrentPeriodItems();
                    LoadPreviousPeriodItems();

                    lblTotalInCurrentPeriodAmount.Text = _currentPayperiodTotalHours.ToString("0.00");
                    lblTotalInPreviousPeriodAmount.Text = _previousPayperiodTotalHours.ToString("0.00");
                    _activityIndicator.HideActivityIndicator();
                });
            }
            catch
            {
                AlertsHelper.DisplayAlertWithDictionaryData("Error",
                    "UnknownError", "AlertOk");
            }
        }

        private void SetupGuide()
        {
            var guideTapGesture = new TapGestureRecognizer();
            guideTapGesture.Tapped += async (sender, e) =>
            {
                // The session is checked before the lock is taken, so an invalid session leaves
                // the lock untouched.
                if (!Util.Instance.HasValidSession()) return;

                if (!this.AcquireTapLock()) return;

                var timePunchService = ServiceFactory.CreateTimePunchService();
                var toast = DependencyService.Get<IToast>();
                var missedPunchViewModel = new MissedPunchViewModel(timePunchService, toast, null, DateTime.Now);
                await Navigation.PushModalAsync(new MissedPunchView(missedPunchViewModel));
            };
            slGuide.GestureRecognizers.Add(guideTapGesture);
        }

        private void SetupPayPeriodTimeCard()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += async (sender, e) =>
            {
                // One recognizer serves four elements, and sender tells them apart; the cast
                // requires each of them to be a StackLayout.
                var selectedPeriodCard = (StackLayout)sender;
                var isCurrentPayPeriod = true;
                // Only the two previous-period elements select the previous period; any other
                // sender means the current one.
                if (selectedPeriodCard.Equals(slViewPreviousTimeCard) || selectedPeriodCard.Equals(previousMissedPunches))
                {
                    isCurrentPayPeriod = false;
                    Logger.TrackEvent("User Viewed Previous PayPeriod");
                }
                else
                {
                    Logger.TrackEvent("User Viewed Current PayPeriod");
                }

                // The view event is logged before these checks, so it is tracked even when
                // navigation does not happen.
                if (!Util.Instance.HasValidSession()) return;
                if (!this.AcquireTapLock()) return;

                // Without a network the lock has already been taken, but no page is pushed and an
                // error is shown instead.
                if (BrideLorMainApp.IsNetworkReachable)
                {
                    await Navigation.PushAsync(new PayPeriodTimeCardView(isCurrentPayPeriod), false);
                    return;
                }

                BrideLorMainApp.DisplayNetworkError();
            };
            slViewCurrentTimeCard.GestureRecognizers.Add(tapGestureRecognizer);
            slViewPreviousTimeCard.GestureRecognizers.Add(tapGestureRecognizer);

            currentMissedPunches.GestureRecognizers.Add(tapGestureRecognizer);
            previousMissedPunches.GestureRecognizers.Add(tapGestureRecognizer);
        }

        private void LoadCurrentWeekItems()
        {
            if (_vm == null) return;

            LoadPeriodItems(slCurrentWeekItems, _vm.ThisWeekDetails);
        }

        private void LoadCurrentPeriodItems()
        {
            if (_vm == null) return;

            _currentPayperiodTotalHours = LoadPeriodItems(slCurrentPeriodItems, _vm.ThisPayperiodDetails);
        }

        private void LoadPreviousPeriodItems()
        {
            if (_vm == null) return;

            _previousPayperiodTotalHours = LoadPeriodItems(slPreviousPeriodItems, _vm.LastPayperiodDetails);
        }

        /// <summary>
        /// Appends rows to slItems and returns the period total. Type 1 items are skipped, a type 3
        /// item supplies the total (a later one replaces an earlier one), and every other item adds
        /// a row and a separator. For example, Hours of [type 2 with 8, type 1, type 3 with 8]
        /// gives one row reading 8.00 and returns 8. Null details or a null Hours list add nothing,
        /// not even the placeholder, and return 0.
        /// </summary>
        private decimal LoadPeriodItems(StackLayout slItems, PeriodDetails details, bool showTotalHours = false)
        {
            if (details == null || details.Hours == null) return 0.0M;

            // Despite its name, this records whether at least one row was added.
            bool isFirst = false;
            // Starts at zero, so a list without a type 3 item returns 0.
            var totalAmount = new decimal();

            foreach (var item in details.Hours)
            {
                switch (item.Type)
                {
                    case 1:
                        break;
                    case 3:
                        totalAmount = item.Amount;
                        break;
                    default:
                        // Falls back from the earning description to the earning code and then to
                        // the name.
                        var itemDescription = item.EarningDescription ?? item.EarningCode ?? item.Name;
                        var itemLayout = CreateItemLayout(itemDescription, item.Amount);
                        slItems.Children.Add(itemLayout);

                        if (!isFirst)
                        {
                            isFirst = true;
                        }

                        var separator = new BoxView
                        {
                            Style = (Style)Application.Current.Resources["Gray6_Separator"]
                        };
                        slItems.Children.Add(separator);
                        break;
                }
            }

            // The placeholder appears only when the list was present but produced no rows.
            if (!isFirst)
            {
                CreateBlankItemLayout(slItems);
            }

            return totalAmount;
        }

        /// <summary>
        /// Adds one fixed-height white cell holding the localized "no time logged" text.
        /// </summary>
        private void CreateBlankItemLayout(StackLayout slItems)
        {
            var lblItemDescription = new Label
            {
                Text = ResourceHandler.GetControlValue("lblNoTimeLogged"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Style = DeviceStyles.GetStyle_TimeCardSummary_NoItemDescription()
            };

            var slBlankItemCell = new StackLayout
            {
                BackgroundColor = AppConstants.ColorWhite,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = NoItemRowHeight,
                Children =
                {
                    lblItemDescription
                }
            };

            slItems.Children.Add(slBlankItemCell);
        }

        private StackLayout CreateItemLayout(string itemDescription, decimal amount)
        {
            var lblItemDescription = new Label
            {
                Text = itemDescription,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(20, 0, 0, 0),
                Style = (Style)Application.Current.Resources["Gray2_Font14_Light"]
            };

            var lblItemAmount = new Label
            {
                Text = $"{amount:0.00}",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 0, 20, 0),
                Style = (Style)Application.Current.Resources["Gray2_Font18_Default"]
            };

            // The formatted text is compared rather than the value, so with a period separator an
            // amount that rounds to 0.00, such as 0.004, also gets the lighter gray style.
            if (string.Compare(lblItemAmount.Text, "0.00", StringComparison.Ordinal) == 0)
            {
                lblItemAmount.Style = DeviceStyles.GetStyle_ColorGray3_Light(AppConstants.Font18);
            }

            // The description is on the left with a 20 margin and the amount on the right with a
            // 20 margin, with 10 padding above and below.
            var slItemCell = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorWhite,
                Padding = new Thickness(0, 10, 0, 10),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = {
                    lblItemDescription,
                    lblItemAmount
                }
            };

            return slItemCell;
        }

    }
}
