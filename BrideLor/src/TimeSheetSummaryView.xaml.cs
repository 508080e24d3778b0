/*
 * Shows logged hours for the current and previous pay periods, with a row per allocation and, when
 * a period has hours, a row per earning code. The constructor binds the view model, subscribes to
 * its DataLoaded event, styles the fixed labels and draws rows from whatever data the view model
 * already holds. Each DataLoaded event rebuilds all four item stacks on the main thread. The
 * _navigationFromHomeTile flag makes the first OnAppearing after construction skip a reload, while
 * each later appearance resubscribes and asks the view model to load again. Tapping a period's
 * view link, or the blank-state link, pushes a PayPeriodTimeSheetView.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Linq;
using System.Collections.Generic;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeSheetSummaryView : ContentPage, ITapLock
    {
        #region Constants
        private const int ItemRowHeight = 45;
        /// <summary>
        /// Height of the BoxView divider added after every allocation row and every earning row.
        /// </summary>
        private const int ItemRowDividerHeight = 1;
        /// <summary>
        /// Height requested for the blank-state StackLayout shown when a period has no allocation
        /// items.
        /// </summary>
        private const int NoItemRowHeight = 75;
        #endregion

        #region Instance Variables

        /// <summary>
        /// Resolved once in the constructor. It is shown before each load and hidden in the finally
        /// block of LoadTimeSheetSummaryData.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;
        private TimeSheetSummaryViewModel _timeSheetSummaryViewModel;
        /// <summary>
        /// Holds the AllocationTotal returned by LoadPeriodItems. It decides whether the earnings
        /// section is built, and its value is shown in the period's total label.
        /// </summary>
        private double _currentPayperiodTotalHours;
        private double _previousPayperiodTotalHours;
        /// <summary>
        /// True from construction until the first OnDisappearing. While it is true, OnAppearing
        /// does nothing, because the constructor has already subscribed and drawn the rows.
        /// </summary>
        private bool _navigationFromHomeTile;

        /// <summary>
        /// Required by ITapLock. The AcquireTapLock calls in the tap handlers act on this page
        /// through that interface.
        /// </summary>
        public TapLockVars TapLockVars { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for our timesheet summary view class.
        /// </summary>
        public TimeSheetSummaryView(TimeSheetSummaryViewModel timeSheetSummaryViewModel)
        {
            // Must run first, because the named controls used by LoadUIControls are created here.
            this.InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);

            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            // The indicator stays visible until LoadTimeSheetSummaryData, reached through
            // LoadUIControls at the end of this constructor, hides it in its finally block.
            _activityIndicator.ShowActivityIndicator();

            _navigationFromHomeTile = true;

            _timeSheetSummaryViewModel = timeSheetSummaryViewModel;

            BindingContext = timeSheetSummaryViewModel;

            // Subscribing here means a later DataLoaded rebuilds the rows. LoadUIControls then
            // draws the data the view model already has.
            _timeSheetSummaryViewModel.DataLoaded += LoadData;
            LoadUIControls();
        }
        #endregion

        #region Overridden Methods

        protected override void OnAppearing()
        {
            // base.OnAppearing is called only inside this branch, so the first appearance after
            // construction skips it along with the reload.
            if (!_navigationFromHomeTile)
            {
                base.OnAppearing();

                _activityIndicator.ShowActivityIndicator();
                // Resubscribes because OnDisappearing detached the handler. The LoadData call asks
                // the view model to fetch, and its DataLoaded event then rebuilds the rows.
                _timeSheetSummaryViewModel.DataLoaded += LoadData;
                _timeSheetSummaryViewModel.LoadData();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // From now on, returning to this page (for example from a pushed
            // PayPeriodTimeSheetView) triggers a reload in OnAppearing.
            _navigationFromHomeTile = false;
            // Detached so the rows are not rebuilt while the page is hidden. OnAppearing adds the
            // handler back.
            _timeSheetSummaryViewModel.DataLoaded -= LoadData;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Event triggered by the user when a refresh is requested
        /// </summary>
        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
            _activityIndicator.ShowActivityIndicator();
            // The null-conditional makes a missing view model skip loading. The indicator is then
            // hidden right after the call returns, and the DataLoaded handler hides it again after
            // it rebuilds.
            _timeSheetSummaryViewModel?.LoadData();

            _activityIndicator.HideActivityIndicator();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Initialize all the UI controls 
        /// </summary>
        private void LoadUIControls()
        {
            // Both totals start at zero so the first draw does not use stale values.
            _currentPayperiodTotalHours = 0;
            _previousPayperiodTotalHours = 0;

            lblTotalInCurrentPeriod.Style = DeviceStyles.GetStyle_ColorGray13_Book(AppConstants.Font14);
            lblTotalInPreviousPeriod.Style = DeviceStyles.GetStyle_ColorGray13_Book(AppConstants.Font14);
            lblTotalInCurrentPeriodAmount.Style = DeviceStyles.GetStyle_DarkFontColor_Book(AppConstants.Font18);
            lblTotalInPreviousPeriodAmount.Style = DeviceStyles.GetStyle_DarkFontColor_Book(AppConstants.Font18);
            lblViewCurrentTimeSheet.Style = DeviceStyles.GetStyle_TimeCardSummary_ViewTimeCardButton();
            lblViewPreviousTimeSheet.Style = DeviceStyles.GetStyle_TimeCardSummary_ViewTimeCardButton();

            // The texts come from resource keys. Both total labels share "lblTotalLoggedHours" and
            // both view links share "btnViewTimeSheet".
            lblCurrentPayPeriod.Text = ResourceHandler.GetPropertyValue("lblCurrentPayPeriod");
            lblPreviousPayPeriod.Text = ResourceHandler.GetPropertyValue("lblPreviousPayPeriod");
            lblTotalInCurrentPeriod.Text = ResourceHandler.GetPropertyValue("lblTotalLoggedHours");
            lblTotalInPreviousPeriod.Text = ResourceHandler.GetPropertyValue("lblTotalLoggedHours");
            lblViewCurrentTimeSheet.Text = ResourceHandler.GetPropertyValue("btnViewTimeSheet");
            lblViewPreviousTimeSheet.Text = ResourceHandler.GetPropertyValue("btnViewTimeSheet");

            // iOS only. The title is computed from StyleId and BindingContext, which the
            // constructor sets before calling this method.
            if (Device.RuntimePlatform == Device.iOS)
            {
                (this.FindByName<ContentPage>("vwTimeSheetSummary")).Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
            // The tap recognizer is attached once here. LoadTimeSheetSummaryData then draws the
            // view model's current data.
            SetupPayPeriodTimeSheet();
            LoadTimeSheetSummaryData();
        }
        /// <summary>
        /// Reload the summary on the main thread when the view model reports that its data is loaded.
        /// </summary>
        private void LoadData(object sender, EventArgs e)
        {
            // Queued to the main thread because the rebuild changes layout children, whichever
            // thread raises DataLoaded.
            Device.BeginInvokeOnMainThread(() =>
            {
                LoadTimeSheetSummaryData();
            });
        }

        /// <summary>
        /// Add the Navigation events to take us to the pay period view when user
        /// events past or current time sheet.
        /// </summary>
        private void SetupPayPeriodTimeSheet()
        {
            // One recognizer is shared by both view-link StackLayouts, and the handler tells them
            // apart by its sender.
            var timeSheetTapGestureRecognizer = new TapGestureRecognizer();

            timeSheetTapGestureRecognizer.Tapped += async (s, e) =>
            {
                var parentStack = (StackLayout)s;
                bool isCurrentPayPeriod = true;

                // Any sender other than slViewPreviousTimeSheet is treated as the current period.
                if (parentStack.Equals(slViewPreviousTimeSheet))
                {
                    isCurrentPayPeriod = false;
                    Logger.TrackEvent("User Viewed Previous PayPeriod Timesheet");
                }
                else
                {
                    Logger.TrackEvent("User Viewed Current PayPeriod Timesheet");
                }

                // Ignores a previous-period tap when there is no previous summary, since its
                // EndDate is read below.
                if (!isCurrentPayPeriod && _timeSheetSummaryViewModel.TimeSheetSummaries.PreviousTimeSheetSummary == null)
                {
                    return;
                }

                // The session is checked first. Because && short-circuits, the tap lock is only
                // acquired when the session is valid.
                if (Util.Instance.HasValidSession() && this.AcquireTapLock())
                {
                    if (BrideLorMainApp.IsNetworkReachable)
                    {
                        // The current period opens with today's date as its end date, and the
                        // previous period uses the EndDate of its summary.
                        var endDate = isCurrentPayPeriod ? DateTime.Now.Date : _timeSheetSummaryViewModel.TimeSheetSummaries.PreviousTimeSheetSummary.EndDate;
                        await Navigation.PushAsync(new PayPeriodTimeSheetView(isCurrentPayPeriod, endDate), false);
                    }
                    else
                    {
                        BrideLorMainApp.DisplayNetworkError();
                    }
                }
            };

            // Adding the same recognizer to both layouts lets either tap reach the handler above.
            slViewCurrentTimeSheet.GestureRecognizers.Add(timeSheetTapGestureRecognizer);
            slViewPreviousTimeSheet.GestureRecognizers.Add(timeSheetTapGestureRecognizer);
        }

        /// <summary>
        /// Load the timesheet summary data as returned from our view model
        /// </summary>
        public void LoadTimeSheetSummaryData()
        {
            try
            {
                //Clear out empty view and any old items from our view
                if (slCurrentPeriodItems.Children.Count > 0)
                {
                    slCurrentPeriodItems.Children.Clear();
                }
                if (slPreviousPeriodItems.Children.Count > 0)
                {
                    slPreviousPeriodItems.Children.Clear();
                }
                if (slPreviousEarningCodes.Children.Count > 0)
                {
                    slPreviousEarningCodes.Children.Clear();
                }
                if (slCurrentEarningCodes.Children.Count > 0)
                {
                    slCurrentEarningCodes.Children.Clear();
                }
                // The rebuild is queued on the main thread. The order inside matters: each
                // Load...PeriodItems call sets its period total before the following check reads
                // it.
                Device.BeginInvokeOnMainThread(() =>
                {
                    LoadCurrentPeriodItems();
                    // The earnings section is only built when the period has hours. With an
                    // AllocationTotal of 0, only allocation rows or the blank state appear, with
                    // no Earnings header.
                    if (_currentPayperiodTotalHours > 0)
                    {
                        LoadEarningCodes(slCurrentEarningCodes, _timeSheetSummaryViewModel.TimeSheetSummaries.CurrentTimeSheetSummary);
                    }

                    LoadPreviousPeriodItems();
                    if (_previousPayperiodTotalHours > 0)
                    {
                        LoadEarningCodes(slPreviousEarningCodes, _timeSheetSummaryViewModel.TimeSheetSummaries.PreviousTimeSheetSummary);
                    }

                    // Both amounts are formatted by Util.Instance.TruncateToTwoDecimals after the
                    // item loads have set the totals.
                    lblTotalInCurrentPeriodAmount.Text = Util.Instance.TruncateToTwoDecimals(_currentPayperiodTotalHours);
                    lblTotalInPreviousPeriodAmount.Text = Util.Instance.TruncateToTwoDecimals(_previousPayperiodTotalHours);
                });
            }
            catch
            {
                // The three arguments are dictionary keys for the alert's title, message and
                // button. The finally block hides the indicator whether or not this alert is
                // shown.
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            finally
            {
                //Turning off activity indicator upon finishing load
                _activityIndicator.HideActivityIndicator();
            }
        }

        /// <summary>
        /// Load the data for the current pay period
        /// </summary>
        private void LoadCurrentPeriodItems()
        {
            // Without a view model, nothing is added and the total keeps its previous value.
            if (_timeSheetSummaryViewModel == null)
            {
                return;
            }
            // The returned AllocationTotal becomes the current-period total, which gates the
            // earnings section and fills the total label.
            _currentPayperiodTotalHours = LoadPeriodItems(slCurrentPeriodItems, _timeSheetSummaryViewModel.TimeSheetSummaries.CurrentTimeSheetSummary);

        }


        /// <summary>
        /// Load the data for the previous pay period
        /// </summary>
        private void LoadPreviousPeriodItems()
        {
            if (_timeSheetSummaryViewModel == null)
            {
                return;
            }
            _previousPayperiodTotalHours = LoadPeriodItems(slPreviousPeriodItems, _timeSheetSummaryViewModel.TimeSheetSummaries.PreviousTimeSheetSummary);
        }

        /// <summary>
        /// Loading the UI items for each period
        /// </summary>
        /// <param name="slItems">The stack layout that will contain the labels quantities for the timesheets</param>
        /// <param name="timeSheetSummary">The object the timesheet is using to get data</param>
        /// <returns>AllocationTotal for this Timesheet</returns>
        public double LoadPeriodItems(StackLayout slItems, TimeSheetSummary timeSheetSummary)
        {
            // A null summary or a null allocation list adds nothing, not even the blank state, and
            // gives a total of 0.
            if (timeSheetSummary == null || timeSheetSummary.DepartmentHourEarnings == null)
            {
                return 0;
            }

            // Set once the first allocation row is added. If it stays false, the blank state is
            // shown instead.
            bool isAnyItemAdded = false;
            // The header only appears when the list is non-empty. With 3 allocations, the format
            // "{0} ({1})" gives the localized label followed by " (3)".
            if (timeSheetSummary.DepartmentHourEarnings.Count > 0)
            {
                IList<View> items = slItems.Children;

                Label viewTitle = new Label
                {
                    Text = string.Format("{0} ({1})", ResourceHandler.GetControlValue("lblAllocations"), timeSheetSummary.DepartmentHourEarnings.Count),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(14, 18, 0, 5),

                    Style = DeviceStyles.GetStyle_ColorGray13_Book(AppConstants.Font14)
                };

                items.Add(viewTitle);
            }

            // Each allocation adds a grid row and a divider, so n allocations add 2n children
            // after the header.
            foreach (DepartmentHourEarning departmentHourEarning in timeSheetSummary.DepartmentHourEarnings)
            {
                string itemName = departmentHourEarning.DepartmentLabel;
                // Trimmed labor codes are passed to CreateItemLayout. A null value stays null
                // through ?., and the row then shows the department label alone.
                string itemLaborCodes = departmentHourEarning.LaborCodes?.Trim();

                Grid grid = CreateItemLayout(itemName, itemLaborCodes, departmentHourEarning.TotalHourEarnings);
                slItems.Children.Add(grid);
                if (!isAnyItemAdded)
                {
                    isAnyItemAdded = true;
                }

                //Add divider
                BoxView dividerView = new BoxView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = ItemRowDividerHeight,
                    Color = AppConstants.ColorGray6
                };

                slItems.Children.Add(dividerView);
            }

            //Add a blank state when no items are logged against the allocation
            if (!isAnyItemAdded)
            {
                CreateBlankItemLayout(slItems);
            }

            // The summary's AllocationTotal is returned as given, not a sum of the rows just
            // drawn.
            return timeSheetSummary.AllocationTotal;
        }

        /// <summary>
        /// Loading the UI items for each period
        /// </summary>
        /// <param name="slItems">The stack layout that will contain the labels quantities for the timesheets</param>
        /// <param name="timeSheetSummary">The object the timesheet is using to get data</param>
        public void LoadEarningCodes(StackLayout slItems, TimeSheetSummary timeSheetSummary)
        {
            // There is no null check here: the summary and its AllocationEarningTotal list must be
            // non-null. Callers only invoke this method when the period's total is above zero.
            IList<View> items = slItems.Children;

            Label viewTitle = new Label
            {
                Text = ResourceHandler.GetControlValue("lblEarnings"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(14, 18, 0, 5),

                Style = DeviceStyles.GetStyle_ColorGray13_Book(AppConstants.Font14)
            };

            items.Add(viewTitle);

            foreach (AllocationEarningTotal earnings in timeSheetSummary.AllocationEarningTotal)
            {
                string itemName = earnings.EarningCode;

                // An empty string is passed as the labor codes, so each earning row shows only the
                // earning code and its total.
                Grid grid = CreateItemLayout(itemName, string.Empty, earnings.Total);
                slItems.Children.Add(grid);

                //Add divider
                BoxView dividerView = new BoxView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = ItemRowDividerHeight,
                    Color = AppConstants.ColorGray6
                };

                slItems.Children.Add(dividerView);
            }
        }

        /// <summary>
        /// Add a layout when the user has no entries logged against the allocation
        /// </summary>
        /// <param name="slItems">StackLayout we need to add the blank control to</param>
        private void CreateBlankItemLayout(StackLayout slItems)
        {
            // The message and the link below are stacked in the blank layout. Both use the same
            // top margin and centered alignment.
            var lblBlankItemMsg = new Label
            {
                Text = ResourceHandler.GetControlValue("lblNoHoursLogged"),
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 10, 0, 0),
                VerticalTextAlignment = TextAlignment.Center,
                Style = DeviceStyles.GetStyle_TimeCardSummary_NoItemDescription()
            };

            var lblStartLogging = new Label
            {
                Text = ResourceHandler.GetControlValue("lblStartLogging"),
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 10, 0, 0),
                VerticalTextAlignment = TextAlignment.Center,
                Style = DeviceStyles.GetStyle_MFAPromptBlueBookLabel()
            };
            // Tapping the link opens the current pay period ending today. It needs the tap lock
            // and a reachable network, but unlike the period view links it does not check the
            // session.
            lblStartLogging.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => {
                    if (this.AcquireTapLock())
                    {
                        if (BrideLorMainApp.IsNetworkReachable)
                        {
                            await Navigation.PushAsync(new PayPeriodTimeSheetView(true, DateTime.Now.Date), false);
                        }
                        else
                        {
                            BrideLorMainApp.DisplayNetworkError();
                        }
                    }
                })
            });

            // A white, centered stack with the fixed NoItemRowHeight, holding the message above
            // the link.
            var blankItem = new StackLayout
            {
                BackgroundColor = AppConstants.ColorWhite,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = NoItemRowHeight,
                Children = { lblBlankItemMsg, lblStartLogging }
            };

            slItems.Children.Add(blankItem);
        }

        /// <summary>
        /// Create a grid layout that will contains the name of the item and its corresponding quantity for the timesheet
        /// </summary>
        /// <param name="itemDescription">Timesheet item name</param>
        /// <param name="hrs">Timesheet item quantity</param>
        /// <returns>Grid layout that will contains the label data for the timesheet</returns>
        private Grid CreateItemLayout(string itemDescription, string itemLaborCodes, double hrs)
        {
            // Row definitions start empty, and the 10-unit vertical margin spaces rows apart, with
            // the divider added between them by the callers.
            Grid gdItem = new Grid()
            {
                RowDefinitions = new RowDefinitionCollection(),
                ColumnDefinitions = new ColumnDefinitionCollection(),
                Margin = new Thickness(15, 10, 15, 10)
            };
            // Star widths of 0.7 and 0.3 give the description 70% of the row width and the value
            // 30%.
            gdItem.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(0.7, GridUnitType.Star)
            });

            gdItem.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(0.3, GridUnitType.Star)
            });

            Label lblItemDescription = new Label
            {
                Text = itemDescription,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Style = DeviceStyles.GetStyle_DarkFontColor_Light(AppConstants.Font15)
            };


            // When labor codes are present, they are stacked under the description in column 0.
            // Otherwise the description label sits in that cell alone.
            if (!string.IsNullOrWhiteSpace(itemLaborCodes))
            {
                var lblItemLaborCodes = new Label
                {
                    Text = itemLaborCodes,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    Style = DeviceStyles.GetStyle_PunchClockFontColor_Light(AppConstants.Font13),
                    LineBreakMode = LineBreakMode.WordWrap
                };

                var viewStackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    BackgroundColor = AppConstants.ColorWhite,
                    HorizontalOptions = LayoutOptions.Fill
                };

                viewStackLayout.Children.Add(lblItemDescription);
                viewStackLayout.Children.Add(lblItemLaborCodes);

                gdItem.Children.Add(viewStackLayout, 0, 0);
            }
            else
            {
                gdItem.Children.Add(lblItemDescription, 0, 0);
            }

            Label lblItemValue = new Label
            {
                Text = Util.Instance.TruncateToTwoDecimals(hrs),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = DeviceStyles.GetStyle_TimeCardSummary_ItemNonZeroAmount()
            };

            // When the formatted text is exactly "0.00", the non-zero style is replaced with a
            // gray light style. Any other text keeps the non-zero style.
            if (lblItemValue.Text.CompareTo("0.00").Equals(0))
            {
                lblItemValue.Style = DeviceStyles.GetStyle_ColorGray3_Light(AppConstants.Font18);
            }

            // The value goes in column 1 of row 0, next to the description cell.
            gdItem.Children.Add(lblItemValue, 1, 0);

            return gdItem;
        }

        #endregion
    }
}
