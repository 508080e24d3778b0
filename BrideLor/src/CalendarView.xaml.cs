/*
 * Shows the user's calendar as a month view and a grouped list, and sends taps on calendar events
 * to pay, time-off request or time-off detail pages. The page gets its CalendarViewModel from the
 * caller and binds to it. The view model's SelectedDate is shared state: ScrollToDate may move it
 * forward, and the tap handlers copy it into Util.Instance.CalendarSelectedDate. ScrollToDate and
 * SelectEventListItem together map a date to an entry in the grouped EventsList and scroll that
 * entry to the top. When Util.Instance.IsCalendarDirty is set, OnAppearing reloads the view model
 * and rebinds the list; list selections are cleared both on appearing and on disappearing.
 */
using System;
using System.Linq;
using Telerik.XamarinForms.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarView : ContentPage, ITapLock
    {
        /// <summary>
        /// Obtained from the DependencyService in the constructor; shown during a calendar reload
        /// and hidden when controls load and on back press.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;
        private readonly CalendarViewModel _svm;

        /// <summary>
        /// State for the ITapLock contract; each navigation handler here calls AcquireTapLock
        /// before pushing a page.
        /// </summary>
        public TapLockVars TapLockVars { get; set; }

        public CalendarView(CalendarViewModel calendarViewModel)
        {
            InitializeComponent();

            // Hide the navigation bar's back button.
            NavigationPage.SetHasBackButton(this, false);

            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            _svm = calendarViewModel;
            BindingContext = _svm;

            // Runs after _svm and BindingContext are set, because it reads BindingContext for the
            // iOS title and _svm to decide whether to scroll.
            LoadUIControls();
            // Cells of the day-details list are built by LoadDataTemplate, and the list starts
            // with no selection.
            lvDayDetails.ItemTemplate = new DataTemplate(LoadDataTemplate);
            lvDayDetails.SelectedItem = null;
        }

        private void LoadUIControls()
        {
            MonthTab.Text = ResourceHandler.GetControlValue("Month");
            ListTab.Text = ResourceHandler.GetControlValue("List");
            lblNoEvents.Text = ResourceHandler.GetPropertyValue("lblNoEvents");
            lblNoGroupedEvents.Text = ResourceHandler.GetPropertyValue("lblNoGroupedEvents");

            if (Device.RuntimePlatform == Device.iOS)
            {
                // Only on iOS is the page title computed, from StyleId and the bound view model.
                this.FindByName<ContentPage>("vwCalendar").Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }

            lblRequestTimeOff.Text = ResourceHandler.GetPropertyValue("RequestTimeOff");
            _activityIndicator.HideActivityIndicator();

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += RequestTimeOff;
            lblRequestTimeOff.GestureRecognizers.Add(tapGestureRecognizer);

            // When the list tab rather than the month is showing, the list is positioned at the
            // selected date straight away.
            if (_svm != null && !_svm.IsMonthShowing)
            {
                ScrollToDate();
            }
        }

        public async void RequestTimeOff(object sender, EventArgs args)
        {
            // Recorded before the session and tap-lock checks, so it changes even when no page
            // opens; a null SelectedDate becomes DateTime.MinValue.
            Util.Instance.CalendarSelectedDate = Convert.ToDateTime(_svm.SelectedDate);
            if (Util.Instance.HasValidSession() && this.AcquireTapLock())
            {
                // Users with HasPerformTime get the NewRequestTimeOff form, which defaults to
                // today when no date is selected; other users get CreateTimeOffRequest with the
                // possibly null date.
                if (Util.Instance.AppContext.HasPerformTime)
                {
                    var newRequestParams = new NewRequestTimeOffParams(_svm.SelectedDate ?? DateTime.Now, null, null, AppConstants.AppFeature.TimeOff);
                    await Navigation.PushModalAsync(new NewRequestTimeOff(newRequestParams));
                }
                else
                {
                    await Navigation.PushModalAsync(new CreateTimeOffRequest(true, _svm.SelectedDate));
                }
            }
        }

        public async void ShowDetails(object sender, ItemTappedEventArgs e)
        {
            if (Util.Instance.HasValidSession() && this.AcquireTapLock())
            {
                Util.Instance.CalendarSelectedDate = Convert.ToDateTime(_svm.SelectedDate);
                var item = (BrideLor.Models.Calendar.UserCalendarEventModel)e.Item;
                var timeOffListItemID = item.EventId?.ToString();

                // A payday opens the pay page only once its date has arrived, so a tap on a future
                // payday does nothing; event types other than these two are ignored.
                if (item.EventType == "Payday" && item.CalendarDate.Date <= DateTime.Now.Date)
                {
                    await Navigation.PushAsync(new PayView(Util.Instance.AppContext.PayContext.PayViewModelContext), false);
                }
                else if (item.EventType == "TimeOffRequest")
                {
                    // Network failures show the connection alert; any other exception, including
                    // one from reading the status code, shows the time-off alert.
                    try
                    {
                        // Pending requests open in the request form keyed by the event id; any
                        // other status opens the details view with the event model.
                        if (item.TimeOffStatusCode.ToUpper() == "PENDING")
                        {
                            var newRequestParams = new NewRequestTimeOffParams(DateTime.Now, timeOffListItemID, null, AppConstants.AppFeature.TimeOff);
                            await Navigation.PushModalAsync(new NewRequestTimeOff(newRequestParams));
                        }
                        else
                        {
                            NewTimeOffDetailsParams timeOffParams = new NewTimeOffDetailsParams(timeOffListItemID, string.Empty, item);
                            await Navigation.PushAsync(new NewTimeOffDetailsView(timeOffParams));
                        }
                    }
                    catch (AppNetworkError exc)
                    {
                        Logger.ReportException(exc);
                        AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
                    }
                    catch (Exception exc)
                    {
                        Logger.ReportException(exc);
                        AlertsHelper.DisplayAlertWithDictionaryData("TimeOffUnavailable", "TimeOffError", "AlertOk", null);
                    }
                }
            }
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            UnselectDayListItem();

            if (Util.Instance.IsCalendarDirty)
            {
                _activityIndicator.ShowActivityIndicator();
                // The indicator is shown before the awaited reload, and the list updates are then
                // marshalled onto the main thread.
                await _svm.ReloadData();
                
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Clearing ItemsSource first makes the list rebind even when the view model
                    // returns the same collection instance.
                    EventsList.ItemsSource = null;
                    EventsList.ItemsSource = _svm.GroupedEmpEventDetails;
                    EventsList.SelectedItem = _svm.SelectedDate;

                    if (!_svm.IsMonthShowing)
                    {
                        ScrollToDate();
                    }
                });
            }
        }

        private void ListTab_OnTapped(object sender, EventArgs e)
        {
            // Switching to the list tab positions the list at the selected date again.
            ScrollToDate();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            UnselectDayListItem();
        }

        /// <summary>
        /// Set the selected list item to NULL to return to original state.
        /// This resets the highlighted cell.
        /// </summary>
        private void UnselectDayListItem()
        {
            if (lvDayDetails?.SelectedItem != null)
            {
                lvDayDetails.ClearValue(ListView.SelectedItemProperty);
            }

            if (EventsList?.SelectedItem != null)
            {
                EventsList.ClearValue(ListView.SelectedItemProperty);
            }
        }

        private void DayDetails_ViewCellBindingContextChanged(object sender, EventArgs e)
        {
            var listViewCell = (ViewCell)sender;
            // Runs when a cell receives its item, so enablement follows the bound event; a context
            // that is not an event leaves the cell unchanged.
            if (listViewCell.BindingContext is BrideLor.Models.Calendar.UserCalendarEventModel item)
            {
                listViewCell.IsEnabled = ViewCellIsEnabled(item);
            }
        }

        private void CalendarList_ViewCellBindingContextChanged(object sender, EventArgs e)
        {
            var listViewCell = (ViewCell)sender;
            if (listViewCell.BindingContext is BrideLor.Models.Calendar.UserCalendarEventModel item)
            {
                listViewCell.IsEnabled = ViewCellIsEnabled(item);
            }
        }

        private bool ViewCellIsEnabled(BrideLor.Models.Calendar.UserCalendarEventModel item)
        {
            // Decides which cells respond to taps, in step with ShowDetails. Shifts and unknown
            // types are never enabled, paydays are enabled on or before today, and time-off
            // requests only when the user lacks the HasRTOTod permission.
            switch (item.EventType)
            {
                case "Shift":
                    return false;
                case "Payday":
                    return item.CalendarDate <= DateTime.Now.Date;
                case "TimeOffRequest":
                    return !Util.Instance.AccessPermissions.HasRTOTod;
                default:
                    return false;
            }
        }

        private void ScrollToDate()
        {
            // With no selected date or no events there is nothing to select.
            if (!_svm.SelectedDate.HasValue || _svm.EmpEventDetails == null || !_svm.EmpEventDetails.ToList().Any())
            {
                return;
            }

            EventsList.SelectedItem = null;

            // Loops until a selection is made. An exact date match is selected; otherwise
            // SelectedDate moves to the first event in list order dated on or after it, and the
            // loop retries. If there is no such event, the last event is selected. For example,
            // with SelectedDate 10 March and events on 8 and 12 March, the first pass moves
            // SelectedDate to 12 March and the second pass selects it.
            while (EventsList.SelectedItem == null)
            {
                var details = _svm.EmpEventDetails.ToList();
                var currentDate = details.Any() ? details.Where(i => i.CalendarDate == _svm.SelectedDate)
                    .FirstOrDefault() : null;

                if (currentDate != null)
                {
                    SelectEventListItem(currentDate);
                }
                else
                {
                    var nextDate = details.Where(l => l.CalendarDate >= _svm.SelectedDate).FirstOrDefault();
                    if (nextDate != null)
                    {
                        _svm.SelectedDate = nextDate.CalendarDate;
                    }
                    else
                    {
                        var item = _svm.EmpEventDetails.Last();
                        SelectEventListItem(item);
                    }
                }
            }

            // Brings the selected entry into view and then aligns it to the top of the list, both
            // without animation.
            EventsList.ScrollTo(EventsList.SelectedItem, ScrollToPosition.MakeVisible, false);
            EventsList.ScrollTo(EventsList.SelectedItem, ScrollToPosition.Start, false);
        }

        private void SelectEventListItem(BrideLor.Models.Calendar.UserCalendarEventModel item)
        {
            // Builds the month and year keys that identify the event's group in
            // GroupedEmpEventDetails.
            string selectedMonth = item.CalendarDate.ToString("MMMM",
                new System.Globalization.CultureInfo(BrideLorMainApp.Language)).ToUpper();
            string selectedYear = item.CalendarDate.Year.ToString();
            // Throws if no group has this month and year; the month name is formatted in the same
            // culture and upper case as the group's Month text.
            var selectedGroup = _svm.GroupedEmpEventDetails.Where(n => n.Month == selectedMonth && n.Year == selectedYear).ToList()[0];
            // Selects the first day entry whose day number is at least the event's day. For an
            // event on the 12th with entries 5, 14 and 20, the 14 entry is chosen; if no entry
            // qualifies, nothing is selected.
            foreach (var day in selectedGroup)
            {
                //Need to select a valid item so scroll to works
                if (day.ListDateDayNumber >= item.CalendarDate.Day)
                {
                    EventsList.SelectedItem = day;
                    return;
                }
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Hides any indicator still showing, then leaves back navigation to the base page.
            _activityIndicator.HideActivityIndicator();
            return base.OnBackButtonPressed();
        }
    }
}
