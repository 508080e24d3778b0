/*
 * Shows one work day's time card. The constructor builds a view model for the date, fills the
 * fixed localized labels, shows an activity indicator and starts the load. When the view model
 * raises DataLoaded, LoadData moves to the UI thread and LoadTimeCardDetailsData fills the
 * schedule and actual-hours labels, then calls the section builders, which create their rows in
 * code from view-model data. Each builder clears its container before adding rows and makes the
 * container visible at the end. All builders read the shared _vm field.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.Helpers;
using BrideLor.ViewModels.Time;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeCardDetailsView : ContentPage, ITapLock
    {
        /// <summary>
        /// Resolved from DependencyService in the constructor. It is shown before a load starts and
        /// hidden at the end of the UI-thread work queued by LoadData.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator = null;
        /// <summary>
        /// Serves both as the BindingContext and as the data source for every builder, so the
        /// builders check it for null before reading from it.
        /// </summary>
        TimeCardDetailsViewModel _vm = null;
        public TapLockVars TapLockVars { get; set; }

        public TimeCardDetailsView(DateTime workDate, bool hasException)
        {
            // The work date goes to the view model as an en-US string from DateTimeHelper.
            // BindingContext is assigned before the XAML loads because LoadUIControls reads it for
            // the iOS title.
            this.BindingContext = _vm = new TimeCardDetailsViewModel(DateTimeHelper.Get_enUS_DateString(workDate), hasException);
            // Must run before LoadUIControls, which sets text on the named controls that this call
            // creates.
            InitializeComponent();
            LoadUIControls();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _activityIndicator.ShowActivityIndicator();
            // The handler is attached before LoadData is called, so a DataLoaded event raised
            // while that call is still running still reaches this page.
            _vm.DataLoaded += LoadData;
            _vm.LoadData();
        }

        /// <summary>
        /// Sets resource-based text on the fixed controls. On iOS only, it also sets the page title
        /// from ToolbarTitleValue, using this page's StyleId and the view model.
        /// </summary>
        void LoadUIControls()
        {
            lblGuide.Text = ResourceHandler.GetPropertyValue("lblTimeCardSummaryGuideHint");
            ReportAMissedPunch.Text = ResourceHandler.GetPropertyValue("ReportAMissedPunch");
            TimecardDetailsExceptionMessage.Text = ResourceHandler.GetPropertyValue("TimecardDetailsExceptionMessage");
            TimecardMissedPunch.Text = ResourceHandler.GetPropertyValue("TimecardMissedPunch");
            if (Device.RuntimePlatform == "iOS")
                this.FindByName<ContentPage>("vwTimeCardDetails").Title = ToolbarTitleValue.GetNewPageTitle(this.StyleId, BindingContext);
            SetupGuide();
        }

        /// <summary>
        /// Handles DataLoaded, which may be raised from a thread other than the UI thread. All
        /// control updates are therefore queued with BeginInvokeOnMainThread, and the outer catch
        /// covers a failure to queue that work.
        /// </summary>
        void LoadData(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        LoadTimeCardDetailsData();
                    }
                    catch
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                    }
                    // Sits outside the inner try/catch, so the indicator is hidden whether
                    // building the view succeeded or showed the error alert.
                    _activityIndicator.HideActivityIndicator();
                });
            }
            catch
            {
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
        }

        /// <summary>
        /// The parameters have defaults so code can call this without a sender or event args. The
        /// labels are rebuilt later by the DataLoaded handler, which also hides the indicator.
        /// </summary>
        public void RefreshButton_Clicked(Object sender = null, EventArgs args = null)
        {
            _activityIndicator.ShowActivityIndicator();
            _vm?.LoadData();
            _activityIndicator.HideActivityIndicator();
        }

        /// <summary>
        /// Rebuilds the whole view from _vm.TimeCardDetailsData. With no view model or no data it
        /// returns and leaves the controls as they are.
        /// </summary>
        void LoadTimeCardDetailsData()
        {
            if (_vm == null || _vm.TimeCardDetailsData == null)
                return;

            // The day name follows the app language. new CultureInfo throws if
            // BrideLorMainApp.Language is not a recognised culture name.
            lblTimeCardDetailDay.Text = new CultureInfo(BrideLorMainApp.Language)?.DateTimeFormat.GetDayName(_vm.TimeCardDetailsData.Date.DayOfWeek);
            // The format gives an abbreviated month name, a two-digit day and a four-digit year,
            // with the month name taken from the app-language culture.
            lblTimeCardDetailsDate.Text = _vm.TimeCardDetailsData.Date.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language));
            lblSchedule.Text = ResourceHandler.GetPropertyValue("tbSchedule").ToUpperInvariant();
            lblScheduleHours.Text = _vm.TimeCardDetailsData.ScheduledHoursFormatted;
            // This is a culture-sensitive string comparison against the literal "0.00". Only a
            // formatted value that matches "0.00" takes the not-scheduled branch; any other text
            // gets the start–end spans.
            if (string.Compare(lblScheduleHours.Text, "0.00", false) == 0)
            {
                lblScheduleHours.Style = DeviceStyles.GetStyle_TimeCard_ItemZeroAmount();
                lblNoScheduleData.Text = ResourceHandler.GetPropertyValue("PaycheckNotScheduled");
                lblNoScheduleData.IsVisible = true;
            }
            else
            {
                lblScheduleHours.Style = DeviceStyles.GetStyle_TimeCardDetails_LightLabel(AppConstants.Font16);
                // Each formatted time is split at its first space. The part before the space is
                // shown in the regular font and the rest in the light font, so "8:00 AM" shows
                // "8:00" regular and "AM" light. A value with no space has no element [1]; the
                // exception is caught by LoadData, which then shows the error alert.
                lblScheduleData.FormattedText = new FormattedString()
                {
                    Spans =
                    {
                        new Span()
                        {
                            Text = _vm.TimeCardDetailsData.ScheduleStartFormatted.Split(new[] { ' ' }, 2)[0],
                            FontFamily = DeviceStyles.GetDeviceFontFamily(),
                            FontSize = AppConstants.Font16
                        },
                        new Span()
                        {
                            Text = " "
                        },
                        new Span()
                        {
                            Text = _vm.TimeCardDetailsData.ScheduleStartFormatted.Split(new[] { ' ' }, 2)[1],
                            FontFamily = DeviceStyles.GetDeviceFontFamily_Light(),
                            FontSize = AppConstants.Font16
                        },
                        new Span()
                        {
                            Text = " - ",
                            FontFamily = DeviceStyles.GetDeviceFontFamily_Light()
                        },
                        new Span()
                        {
                            Text = _vm.TimeCardDetailsData.ScheduleEndFormatted.Split(new[] { ' ' }, 2)[0],
                            FontFamily = DeviceStyles.GetDeviceFontFamily(),
                            FontSize = AppConstants.Font16
                        },
                        new Span()
                        {
                            Text = " "
                        },
                        new Span()
                        {
                            Text = _vm.TimeCardDetailsData.ScheduleEndFormatted.Split(new[] { ' ' }, 2)[1],
                            FontFamily = DeviceStyles.GetDeviceFontFamily_Light(),
                            FontSize = AppConstants.Font16
                        }
                    }
                };
                lblScheduleData.IsVisible = true;
                // The total caption is set only in this branch, together with the schedule spans.
                lblScheduleTotal.Text = ResourceHandler.GetPropertyValue("lblTotal");
            }

            lblActual.Text = ResourceHandler.GetPropertyValue("lblActual").ToUpperInvariant();
            lblActualHours.Text = _vm.TimeCardDetailsData.PunchPairHoursFormatted;
            lblAsOf.Text = ResourceHandler.GetPropertyValue("lblAsOfLastOutPunch");
            // TimeSpan.Days truncates toward zero, so any gap under 24 hours in either direction
            // gives 0. For a date stored at midnight, this shows the as-of hint only when the card
            // is for today.
            if ((_vm.TimeCardDetailsData.Date - DateTime.Now.Date).Days == 0)
                lblAsOf.IsVisible = true;

            // Uses the same exact "0.00" text match as the scheduled hours to choose the
            // zero-amount style.
            if (string.Compare(lblActualHours.Text, "0.00", false) == 0)
                lblActualHours.Style = DeviceStyles.GetStyle_TimeCard_ItemZeroAmount();
            else
                lblActualHours.Style = DeviceStyles.GetStyle_TimeCardDetails_ActualHours();

            // Either shows the no-time-logged message or builds the punch grid, never both in one
            // pass.
            if (_vm.PunchesData == null || !_vm.PunchesData.Any())
            {
                lblNoTimeLogged.Text = ResourceHandler.GetPropertyValue("lblNoTimeLogged");
                lblNoTimeLogged.IsVisible = true;
            }
            else
                SetupPunches();

            // Each remaining section is built only when its list has at least one item.
            if (_vm.TimeCardDetailsData.NonPunchHours != null && _vm.TimeCardDetailsData.NonPunchHours.Count() > 0)
                SetupNonPunchHours();

            if (_vm.TimeCardDetailsData.HourGroups != null && _vm.TimeCardDetailsData.HourGroups.Count() > 0)
                SetupDepartmentAndEarningCodes();

            if (_vm.TimeCardDetailsData.OtherPay != null && _vm.TimeCardDetailsData.OtherPay.Count() > 0)
                SetupAdditionalPay();
        }

        /// <summary>
        /// Lays punches out in grid rows: IN punches go in column 0 and OUT punches in column 1. A
        /// new row starts for the first punch, for every IN, and for an OUT that follows another
        /// OUT. An IN followed by an OUT therefore shares one row. For example, IN, OUT, IN, OUT
        /// gives two rows, and IN, IN, OUT gives a row holding only an IN, then a row holding IN
        /// and OUT.
        /// </summary>
        void SetupPunches()
        {
            dgPunches.Children.Clear();
            // Replacing the row definitions together with clearing the children keeps rows from an
            // earlier load from building up on refresh.
            dgPunches.RowDefinitions = new RowDefinitionCollection();
            TimeCardDetails_Punch previousPunch = null;
            var addPunchRow = 0;
            foreach (var punch in _vm.PunchesData)
            {
                // Punches that are null or have a blank type are skipped entirely and do not
                // become previousPunch.
                if (punch != null && !string.IsNullOrWhiteSpace(punch.PunchType))
                {
                    // IndexOf returns the first equal element. A punch that compares equal to the
                    // first item therefore also counts as the first punch and opens a new row.
                    if (_vm.PunchesData.IndexOf(punch) == 0 || (punch.PunchType.ToUpperInvariant().Equals("IN") || (punch.PunchType.ToUpperInvariant().Equals("OUT") && previousPunch.PunchType.ToUpperInvariant().Equals("OUT"))))
                    {
                        dgPunches.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                        addPunchRow++;
                    }

                    if (punch.PunchType.ToUpperInvariant().Equals("IN"))
                    {
                        var punchIn = CreatePunchLayout("lblIN", punch);
                        // addPunchRow counts the rows added so far, so subtracting one gives the
                        // zero-based index of the newest row.
                        dgPunches.Children.Add(punchIn, 0, addPunchRow - 1);
                    }
                    else if (punch.PunchType.ToUpperInvariant().Equals("OUT"))
                    {
                        var punchOut = CreatePunchLayout("lblOUT", punch);
                        dgPunches.Children.Add(punchOut, 1, addPunchRow - 1);
                    }

                    // A type other than IN or OUT adds no cell but still becomes previousPunch,
                    // which affects whether the next OUT opens a new row.
                    previousPunch = punch;
                }
            }
            dgPunches.IsVisible = true;
        }

        /// <summary>
        /// Builds one grey punch cell: the punch icon, the localized label for the given resource
        /// key, and the time right-aligned.
        /// </summary>
        StackLayout CreatePunchLayout(string punchText, TimeCardDetails_Punch punch)
        {
            Image punchImage = new Image()
            {
                Source = punch.PunchImage,
                Margin = new Thickness(5, 10, 0, 10)
            };

            var punchTypeLabel = new Label()
            {
                Text = ResourceHandler.GetPropertyValue(punchText),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = DeviceStyles.GetStyle_TimeCardDetails_BookLabel(AppConstants.Font13)
            };

            // Shows the time on a 12-hour clock with two-digit hours and minutes plus the AM/PM
            // designator of the app-language culture.
            var punchTimeLabel = new Label()
            {
                Text = punch.PunchTime.ToString("hh:mm tt", new CultureInfo(BrideLorMainApp.Language)),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = DeviceStyles.GetStyle_TimeCardDetails_LightLabel(AppConstants.Font13),
                Margin = new Thickness(0, 0, 5, 0)
            };

            StackLayout punchHorizontalLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppConstants.ColorGray6,
                Children =
                {
                    punchImage,
                    punchTypeLabel,
                    punchTimeLabel
                }
            };

            return punchHorizontalLayout;
        }

        /// <summary>
        /// Adds one row per non-punch earning, with the code name filling the left and the amount
        /// aligned to the right. Every row, including the last, is followed by a white separator
        /// two units high.
        /// </summary>
        void SetupNonPunchHours()
        {
            lblOtherHours.Text = ResourceHandler.GetPropertyValue("lblOtherHours");
            // Clearing first keeps rows from an earlier load from repeating when the view is
            // refreshed.
            slOtherHoursData.Children.Clear();

            foreach (var earning in _vm.TimeCardDetailsData.NonPunchHours)
            {
                var earningCodeNameLabel = new Label()
                {
                    Text = earning.EarningCodeName,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Style = DeviceStyles.GetStyle_TimeCardDetails_LightLabel(AppConstants.Font13)
                };

                var earningAmountLabel = new Label
                {
                    Text = earning.AmountFormatted,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Style = DeviceStyles.GetStyle_TimeCardDetails_LightLabel(AppConstants.Font18),
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalTextAlignment = TextAlignment.End
                };

                var existingStackLayout = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(18, 10, 10, 10),
                    Children =
                    {
                        earningCodeNameLabel,
                        earningAmountLabel
                    }
                };

                var boxView = new BoxView
                {
                    BackgroundColor = AppConstants.ColorWhite,
                    HeightRequest = 2,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };

                slOtherHoursData.Children.Add(existingStackLayout);
                slOtherHoursData.Children.Add(boxView);
            }

            slOtherHours.IsVisible = true;
        }

        /// <summary>
        /// For each department and each of its labor codes, adds the department name, then the
        /// labor code names if any, then one row per earning. A department with several labor codes
        /// repeats its name once per code, and a department with no labor codes adds nothing.
        /// </summary>
        void SetupDepartmentAndEarningCodes()
        {
            lblDepartmentAndEarningCodes.Text = ResourceHandler.GetPropertyValue("lblDepartmentAndEarningCodes");
            lblDepartmentAndEarningCodes.Style = DeviceStyles.GetStyle_TimeCardDetails_LightLabel(AppConstants.Font14);
            slDepartmentAndEarningCodesData.Children.Clear();
            // Used to leave out the separator after the final department; Equals compares each
            // department against this item.
            var lastItem = _vm.TimeCardDetailsData.HourGroups.Last();

            foreach (var department in _vm.TimeCardDetailsData.HourGroups)
            {
                if (department.LaborCodes != null && department.LaborCodes.Any())
                {
                    foreach (var labor in department.LaborCodes)
                    {
                        var departmentNameLabel = new Label()
                        {
                            Text = department.DepartmentName,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            Margin = new Thickness(0, 10, 0, 0),
                            Style = DeviceStyles.GetStyle_TimeCardDetails_BookLabel(AppConstants.Font16)
                        };
                        slDepartmentAndEarningCodesData.Children.Add(departmentNameLabel);

                        if (!string.IsNullOrWhiteSpace(labor.LaborCodeNames))
                        {
                            var laborNameLabel = new Label()
                            {
                                Text = labor.LaborCodeNames,
                                HorizontalOptions = LayoutOptions.CenterAndExpand,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                Margin = new Thickness(0, 4, 0, 0),
                                Style = (Style)Application.Current.Resources["Gray3_Font14_Light"]
                            };
                            slDepartmentAndEarningCodesData.Children.Add(laborNameLabel);
                        }

                        if (labor.Earnings != null && labor.Earnings.Any())
                        {
                            foreach (var earning in labor.Earnings)
                            {
                                var earningCodeNameLabel = new Label()
                                {
                                    Text = earning.EarningCodeName,
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    Style = DeviceStyles.GetStyle_TimeCardDetails_LightLabel(AppConstants.Font13)
                                };

                                var earningHoursLabel = new Label
                                {
                                    Text = earning.AmountFormatted,
                                    HorizontalOptions = LayoutOptions.EndAndExpand,
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    Style = DeviceStyles.GetStyle_TimeCardDetails_LightLabel(AppConstants.Font20),
                                    HorizontalTextAlignment = TextAlignment.End,
                                    VerticalTextAlignment = TextAlignment.End
                                };

                                var earningStackLayout = new StackLayout()
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    VerticalOptions = LayoutOptions.FillAndExpand,
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    Padding = new Thickness(23, !string.IsNullOrWhiteSpace(labor.LaborCodeNames) ? 10 : 5, 0, 0),
                                    Children =
                                    {
                                        earningCodeNameLabel,
                                        earningHoursLabel
                                    }
                                };
                                slDepartmentAndEarningCodesData.Children.Add(earningStackLayout);
                            }

                            // A separator follows each labor code's earnings except in the last
                            // department. A last department with several labor codes therefore
                            // gets no separators between them. A labor code with no earnings adds
                            // no separator either.
                            if (!department.Equals(lastItem))
                            {
                                var boxView = new BoxView
                                {
                                    BackgroundColor = AppConstants.ColorGray5,
                                    HeightRequest = 1,
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    Margin = new Thickness(0, 15, 0, 0)
                                };
                                slDepartmentAndEarningCodesData.Children.Add(boxView);
                            }
                        }
                    }
                }
            }
            // Becomes visible whenever HourGroups has at least one item, even if no department
            // produced any rows.
            slDepartmentAndEarningCodes.IsVisible = true;
        }
    }
}
