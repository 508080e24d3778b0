/*
 * Shows one pay period's time sheet as a list of day rows, each with day name, date, worked hours
 * and a chevron, followed by a count of distinct allocation groups and a total of hours. The
 * constructor makes the view model the binding context, sets localized texts and subscribes to the
 * view model's approval events. OnAppearing subscribes to DataLoaded and asks the view model to
 * load, and LoadData then builds the rows on the main thread. On the first load the day rows are
 * created; later loads update them in place through RefreshViews unless the view model reports the
 * sheet as locked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.ViewModels.TimeSheet;
using BrideLor.Helpers;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PayPeriodTimeSheetView : ContentPage
    {
        /// <summary>
        /// Resolved through DependencyService at the end of the constructor; shown before a load
        /// and hidden at the end of the main-thread work in LoadData.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;
        private PayPeriodTimeSheetViewModel _payPeriodTimeSheetViewModel;
        /// <summary>
        /// Height, in device units, of every divider made by CreateDivider.
        /// </summary>
        private const int ItemRowDividerHeight = 1;
        /// <summary>
        /// Allocation group ids gathered by CountAllocations, duplicates included; LoadData
        /// replaces the list on each load and counts its distinct entries.
        /// </summary>
        private List<string> allocations;
        /// <summary>
        /// Running sum of hours, reset to zero in LoadData, increased by CreateDayHoursLayout or
        /// RefreshViews, then shown in the total summary row.
        /// </summary>
        private double payPeriodTotal;
        /// <summary>
        /// Checked by DisplayConfirmationPopup before it opens the approval popup;
        /// HandlePostTimeSheetApproval sets it to false.
        /// </summary>
        private bool isApprovalButtonEnabled;
        /// <summary>
        /// Only when true does CreateDayHoursLayout compare a row's date with ProcessingDate to
        /// mark today's row.
        /// </summary>
        private bool _currentPayPeriod;
        private const double TimeCardApprovalDetailsRowHeight_iOS = 40;
        private const double TimeCardApprovalDetailsRowHeight_Android = 50;

        public PayPeriodTimeSheetView(bool currentPayPeriod, DateTime processingDate)
        {
            // Named controls are null until InitializeComponent runs, so every access to them
            // comes after it.
            BindingContext = _payPeriodTimeSheetViewModel = new PayPeriodTimeSheetViewModel();
            InitializeComponent();

            vwPayPeriodTimeSheet.StyleId = currentPayPeriod ? "CurrentPayPeriodTimeSheet" : "PreviousPayPeriodTimeSheet";
            lblPayPeriod.Text = currentPayPeriod ? ResourceHandler.GetPropertyValue("lblCurrentPayPeriod") : ResourceHandler.GetPropertyValue("lblPreviousPayPeriod");
            _currentPayPeriod = currentPayPeriod;
            // Runs before CurrentPayPeriod and ProcessingDate are set on the view model, so the
            // iOS title lookup sees the view model without those values.
            LoadUIControls();
            _payPeriodTimeSheetViewModel.CurrentPayPeriod = currentPayPeriod;
            _payPeriodTimeSheetViewModel.ProcessingDate = processingDate;
            _payPeriodTimeSheetViewModel.HandleGetTimeSheetApproval += HandleGetTimeSheetApproval;
            _payPeriodTimeSheetViewModel.HandlePostTimeSheetApproval += HandlePostTimeSheetApproval;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
        }

        /// <summary>
        /// Fills the period info label, the approval button, the approval popup texts and the
        /// locked message from localized resources; only on iOS is the page title set, from
        /// ToolbarTitleValue using this page's StyleId and binding context.
        /// </summary>
        private void LoadUIControls()
        {
            if (Device.RuntimePlatform == "iOS")
            {
                vwPayPeriodTimeSheet.Title = ToolbarTitleValue.GetNewPageTitle(this.StyleId, BindingContext);
            }
            lblApproveTimeSheetInfo.Text = ResourceHandler.GetPropertyValue("lblApproveTimeSheetInfo");
            btnTimeSheetApproval.Text = ResourceHandler.GetPropertyValue("btnTimeSheetApproval");
            lblApprovalPopupTitle.Text = ResourceHandler.GetPropertyValue("lblApproveTimeSheet");
            btnCancelApproval.Text = ResourceHandler.GetPropertyValue("lblCancel");
            btnConfirmApproval.Text = ResourceHandler.GetPropertyValue("lblApprove");
            lblTimeSheetLocked.Text = ResourceHandler.GetPropertyValue("TimeSheetLocked");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A locked sheet whose summary rows already exist is left as it is: no indicator, no
            // subscription and no reload.
            if(_payPeriodTimeSheetViewModel.IsLocked && slPayPeriodItems.Children.Count > 0)
            {
                return;
            }            
            _activityIndicator.ShowActivityIndicator();

            // Both flags are cleared before the load, so the IsLocked check in LoadData sees the
            // value set during this load.
            _payPeriodTimeSheetViewModel.IsLocked = false;
            _payPeriodTimeSheetViewModel.HasPayPeriodData = false;

            // Subscribed before LoadData is called so a DataLoaded raised during the load is
            // handled; OnDisappearing removes it, which keeps one handler per appearance.
            _payPeriodTimeSheetViewModel.DataLoaded += LoadData;

            _payPeriodTimeSheetViewModel.LoadData();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Removing a handler that was never added, as after the early return in OnAppearing,
            // does nothing.
            _payPeriodTimeSheetViewModel.DataLoaded -= LoadData;
        }

        /// <summary>
        /// Default arguments let this be called from code without a sender; the rows only update if
        /// DataLoaded is subscribed, which happens in OnAppearing.
        /// </summary>
        public void RefreshButton_Clicked(Object sender=null, EventArgs args=null)
        {
            _activityIndicator.ShowActivityIndicator();

            _payPeriodTimeSheetViewModel?.LoadData();

            _activityIndicator.HideActivityIndicator();
        }

        private void LoadData(object sender, EventArgs e)
        {
            // All view changes go through the main thread because the handler touches controls.
            Device.BeginInvokeOnMainThread(() =>
            {
                payPeriodTotal = 0.00;
                _payPeriodTimeSheetViewModel.RefreshObj.IsNoRecordsTextVisible = false;

                allocations = new List<string>();

                // slPayPeriodItems holds only the summary rows added below, while day rows go into
                // slPayPeriodDailyHours, so an empty slPayPeriodItems marks the first load.
                if (slPayPeriodItems.Children.Count == 0)
                {
                    LoadPayPeriodData();
                }
                else
                {
                    if (!_payPeriodTimeSheetViewModel.IsLocked)
                    {
                        // Old summary rows are removed before new ones are appended below; the day
                        // rows are not rebuilt but updated by RefreshViews.
                        slPayPeriodItems.Children.Clear();
                        RefreshViews();
                    }
                }
                _payPeriodTimeSheetViewModel.HasPayPeriodData = true;

                // Counts distinct group ids, so ids A, A and B give 2.
                var counter = allocations.Select(a => a).Distinct().Count();
                
					// The count row passes 0 hours, so its value label reads "0.00", styled as a
					// light gray label because overallTotal is false.
					slPayPeriodItems.Children.Add(CreateSummaryLayout
                                                 (counter + " " + ResourceHandler.GetPropertyValue("lblTotalAllocations"), 0));
                    slPayPeriodItems.Children.Add(CreateDivider(false));

                    // overallTotal true right-aligns both labels and keeps the zero or non-zero
                    // amount style.
                    slPayPeriodItems.Children.Add(CreateSummaryLayout(ResourceHandler.GetPropertyValue("lblTotalHours"), payPeriodTotal, true));
                    _activityIndicator.HideActivityIndicator();
            });
        }

        /// <summary>
        /// Updates the existing day rows in place: each row gets the hours of the date in the same
        /// position, its hours label text and style are reset, the total grows, and the allocations
        /// are gathered again.
        /// </summary>
        private void RefreshViews()
        {
            var itemList = slPayPeriodDailyHours.Children.ToList();
            // The hours of the dates inside the period, the ones LoadPayPeriodData builds rows for.
            var payPeriodData = _payPeriodTimeSheetViewModel.PayPeriodData;
            var dateHours = payPeriodData.DateHours.Where(d => d.Date >= payPeriodData.PayPeriodStartDate && d.Date <= payPeriodData.PayPeriodEndDate).ToList();

            for (var i = 0; i < itemList.Count; i++)
            {
                var hours = 0.0;
                if (i < dateHours.Count)
                {
                    hours = (dateHours[i].Hours);
                }
                // LoadData has reset the total, so the sum covers this refresh only; rows with 8
                // and 7.5 hours plus one row with no matching date give 15.5.
                payPeriodTotal = payPeriodTotal + hours;

                // Row i is paired with the i-th date inside the period by position, so the day
                // rows built earlier must be Grids in the same order. A row with no such date
                // shows zero hours.
                var gridItem = (Grid)itemList[i];
                var childItems = gridItem.Children.ToList();

                foreach (View item in childItems)
                {
                    // In rows from CreateDayHoursLayout only the hours label has a ClassId, so
                    // only it is cast; any other view with a ClassId would fail the cast.
                    if (!String.IsNullOrEmpty(item.ClassId))
                    {
                        var lblItem = (Label)item;
                        lblItem.Text = Util.Instance.TruncateToTwoDecimals(hours);

                        if (hours > 0)
                            lblItem.Style = DeviceStyles.GetStyle_TimeCard_ItemNonZeroAmount();
                        else
                            lblItem.Style = DeviceStyles.GetStyle_TimeCard_ItemZeroAmount();
                    }
                }
            }

            // Rebuilds the list from TimeCardDays for the new data.
            allocations.Clear();
            CountAllocations();
        }

        /// <summary>
        /// Builds the day rows on the first load. It returns with no rows when the view model or
        /// TimeCardDays is null. Without any DateHours it makes one zero-hour row per TimeCardDays
        /// entry; otherwise one row per DateHours entry whose date lies within the period start and
        /// end, both inclusive, so a 14-day period with entries before and after it gives 14 rows.
        /// </summary>
        public void LoadPayPeriodData()
        {
            // Counts rows actually created and feeds the AutomationId Day1, Day2 and so on.
            var dayNum = 0;            
            
            if (_payPeriodTimeSheetViewModel == null || _payPeriodTimeSheetViewModel.PayPeriodData.TimeCardDays == null) { return; }

            CountAllocations();

            if (_payPeriodTimeSheetViewModel.PayPeriodData.DateHours == null || !_payPeriodTimeSheetViewModel.PayPeriodData.DateHours.Any())
            {
                foreach (var day in _payPeriodTimeSheetViewModel.PayPeriodData.TimeCardDays)
                {
                    dayNum++;
                    var dayHours = CreateDayHoursLayout(day.DateTimeValue, dayNum, 0.00);
                    slPayPeriodDailyHours.Children.Add(dayHours);
                }
            }
            else
            {
                foreach (var date in _payPeriodTimeSheetViewModel.PayPeriodData.DateHours)
                {
                    if (date.Date >= _payPeriodTimeSheetViewModel.PayPeriodData.PayPeriodStartDate && date.Date <= _payPeriodTimeSheetViewModel.PayPeriodData.PayPeriodEndDate)
                    {
                        dayNum++;
                        var dayHours = CreateDayHoursLayout(date.Date, dayNum, date.Hours);
                        slPayPeriodDailyHours.Children.Add(dayHours);
                    }
                }
            }
        }

        /// <summary>
        /// Walks every hour of every time card day and appends its AllocationGroupId when an
        /// association exists and the id is not the string form of Guid.Empty; duplicates are kept
        /// for LoadData to remove.
        /// </summary>
        private void CountAllocations()
        {
            foreach (var item in _payPeriodTimeSheetViewModel.PayPeriodData.TimeCardDays)
            {
                foreach (var hour in item.HourList)
                {
                    if (hour.AllocationHourAssociation != null)
                    {
                        if (!hour.AllocationHourAssociation.AllocationGroupId.Equals(Guid.Empty.ToString()))
                        {
                            allocations.Add(hour.AllocationHourAssociation.AllocationGroupId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one day row as a side effect also adding its hours to payPeriodTotal. Three auto
        /// rows hold day name, date and divider; four columns hold a 2-wide marker bar, the texts,
        /// 70 units of hours and 30 units of chevron.
        /// </summary>
        private Grid CreateDayHoursLayout(DateTime date, int dayNum, double hours)
        {
            payPeriodTotal = payPeriodTotal + hours;

            var dayHoursGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            dayHoursGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto});
            dayHoursGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            dayHoursGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });


            dayHoursGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 2 });
            dayHoursGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            dayHoursGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 70 });
            dayHoursGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 30 });

            var greenBar = new BoxView { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.FillAndExpand };
            // Starts at 1 so no previous-period row is marked today; for the current period it is
            // the day difference from ProcessingDate, 0 on the same calendar day and 1 on the
            // next.
            var todayDiff = 1;
            if(_currentPayPeriod)
            {
	            todayDiff = (date.Date - _payPeriodTimeSheetViewModel.ProcessingDate.Date).Days;
            }
            greenBar.BackgroundColor = todayDiff == 0 ? AppConstants.ColorBlue2 : AppConstants.ColorWhite;
            dayHoursGrid.Children.Add(greenBar, 0, 0);
            Grid.SetRowSpan(greenBar, 2);

            var dayText = new Label
            {
                AutomationId = String.Format("Day{0}", dayNum),
                Text = date.ToString("ddd", new CultureInfo(BrideLor.BrideLorMainApp.Language)),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = DeviceStyles.GetStyle_TimeCard_Day(),
                Margin = new Thickness(20, 14, 0, 0)
            };
            dayHoursGrid.Children.Add(dayText, 1, 0);

            var dateText = new Label
            {
                AutomationId = "Date",
                Text = date.Date.ToString("MMM dd, yyyy", new CultureInfo(BrideLor.BrideLorMainApp.Language)),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = (Style)Application.Current.Resources["Gray3_Font14_Light"],
                Margin = new Thickness(20, 5, 0, 14),
            };
            if (todayDiff == 0)
            {
                // Appends " -" and the localized today label to the day name.
                dayText.Text += String.Format("{0}{1}", " -", ResourceHandler.GetPropertyValue("lblToday"));
            }
            dayHoursGrid.Children.Add(dateText, 1, 1);

            var hourAmt = new Label
            {
                AutomationId = "Hours",
                Text = Util.Instance.TruncateToTwoDecimals(hours),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 10, 0),
                ClassId = "WorkedHours",
                Style = DeviceStyles.GetStyle_TimeCard_ItemNonZeroAmount()
            };

            // The zero style is chosen from the formatted text, so any hours whose text is exactly
            // "0.00" get it.
            if (String.Compare(hourAmt.Text, "0.00", StringComparison.Ordinal) == 0)
            {
                hourAmt.Style = DeviceStyles.GetStyle_TimeCard_ItemZeroAmount();
            }

            dayHoursGrid.Children.Add(hourAmt, 2, 0);
            // Hours and chevron span the day and date rows and are centered beside them.
            Grid.SetRowSpan(hourAmt, 2);

            var greaterThan = new SvgCachedImage
            {
                Source = ImageResourceExtension.GetGenericImageSource("chevron_right"),
                Margin = new Thickness(0, 0, 15, 0),
                HeightRequest = 15,
                WidthRequest = 9,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            dayHoursGrid.Children.Add(greaterThan, 3, 0);
            Grid.SetRowSpan(greaterThan, 2);

            var dayDivider = CreateDivider();
            // The divider fills the third row across all four columns.
            dayHoursGrid.Children.Add(dayDivider, 0, 2);
            Grid.SetColumnSpan(dayDivider, 4);

            var tapGuestureRecognizer = new TapGestureRecognizer();
            // Each handler captures its own date, so a tap opens the details page for that row's
            // date with the whole period data, only while the session is valid, and without
            // animation.
            tapGuestureRecognizer.Tapped += async (sender, e) =>
            {
                if (Util.Instance.HasValidSession(false))
                {
                    BrideLor.Logger.TrackEvent("User Viewed Time Sheet Day Details");
                    await this.Navigation.PushAsync(new TimeSheetDetailsView(_payPeriodTimeSheetViewModel.PayPeriodData, date), false);
                }
            };
            dayHoursGrid.GestureRecognizers.Add(tapGuestureRecognizer);
            return dayHoursGrid;
        }

        /// <summary>
        /// Builds a horizontal summary row of a text label and an hours label; hours not above zero
        /// show "0.00". A non-total row then overrides the amount style with a gray light label
        /// style.
        /// </summary>
        private StackLayout CreateSummaryLayout(string text1, double hrs, bool overallTotal = false)
        {
            var summaryStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(20.0, 14.0, 35.0, 14.0)
            };

            var lbl1 = new Label { Text = text1 , VerticalOptions = LayoutOptions.Center, Style = DeviceStyles.GetStyle_TimeCard_Day() };
            lbl1.FontSize = AppConstants.Font14;
            
            var hourAmt = "0.00";
            if(hrs > 0.0)
            {
                hourAmt = Util.Instance.TruncateToTwoDecimals(hrs);
            }

            var lbl2 = new Label { 
                Text = hourAmt,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Style = DeviceStyles.GetStyle_TimeCard_ItemNonZeroAmount()
            };

            if (String.Compare(lbl2.Text, "0.00", StringComparison.Ordinal) == 0)
            {
                lbl2.Style = DeviceStyles.GetStyle_TimeCard_ItemZeroAmount();
            }

            if (overallTotal)
            {
                lbl1.HorizontalOptions = LayoutOptions.EndAndExpand;
                lbl1.Margin = new Thickness(0, 0, 10, 0);
                lbl2.HorizontalOptions = LayoutOptions.End;

            }
            else
            {
                lbl2.Style = DeviceStyles.GetStyle_TimeCardDetails_LightLabel(20.00);
                lbl2.TextColor = AppConstants.ColorGray3;
            }
            summaryStackLayout.Children.Add(lbl1);
            summaryStackLayout.Children.Add(lbl2);

            return summaryStackLayout;
        }

        /// <summary>
        /// Light gray by default; the darker gray variant sits under the allocation count row.
        /// </summary>
        private BoxView CreateDivider(bool isLightGray = true)
        {
            var itemRowDivider = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = ItemRowDividerHeight,
                Color = isLightGray ? AppConstants.ColorGray5 : Color.Gray
            };
            return itemRowDivider;
        }

        /// <summary>
        /// Opens the approval popup through PopupVisible on the view model only while approval is
        /// enabled.
        /// </summary>
        private void DisplayConfirmationPopup(object sender, EventArgs e)
        {
            if(isApprovalButtonEnabled)
            {
                _payPeriodTimeSheetViewModel.PopupVisible = true;
            }
        }

        private void HandleCancel(object sender, EventArgs e)
        {
            _payPeriodTimeSheetViewModel.PopupVisible = false;
        }

        /// <summary>
        /// Subscribed to the view model in the constructor; it disables approval by restyling the
        /// button, clearing the flag and removing the button's command so taps run nothing.
        /// </summary>
        public void HandlePostTimeSheetApproval(object sender, EventArgs args = null)
        {
            if(btnTimeSheetApproval != null)
            {
                btnTimeSheetApproval.Style = DeviceStyles.GetStyle_DisabledButton(AppConstants.Font14, 50);
                isApprovalButtonEnabled = false;
                btnTimeSheetApproval.Command = null;
            }
        }
    }
}
