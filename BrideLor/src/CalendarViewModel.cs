/*
 * Backs a calendar screen that shows either a month grid with coloured dots or a list of events
 * grouped by month. The constructor takes preloaded events, sets up the Telerik appointment
 * styling for each platform, and calls GroupAndShapeData. That method derives the dot
 * appointments, the month groups and the selected day's details from EmpEventDetails. ReloadData
 * fetches fresh events from the calendar service, records success or failure on Util.Instance, and
 * rebuilds the same derived collections. Commands bound from the view switch tabs, select days and
 * move between months, and DisplayDateChanged keeps SelectedDate and the chevrons in step with the
 * visible month.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using BrideLor.Helpers;
using System.Linq;
using System.Collections.ObjectModel;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Telerik.XamarinForms.Input;
using BrideLor.Models.Calendar;
using Xamarin.Forms;
using Humanizer;
using Telerik.XamarinForms.Common;
using Refit;

namespace BrideLor
{
    public class CalendarViewModel : ViewModelBase
    {
        ObservableCollection<CalendarEvent> _empEvents;
        ObservableCollection<UserCalendarEventModel> _dayDetails;
        ObservableCollection<UserCalendarEventModel> _empEventDetails;
        DateTime? _selectedDate;
        CalendarAppointmentsStyle _eventsStyle;
        string _selectedDay;
        string _selectedDateFooter;
        bool _hasEvents;
        DateTime _displayDateTime;
        bool _hasGroupedEvents;

        readonly IActivityIndicator _activityIndicator;
        CalendarCellStyle _dayStyle;

        bool _isMonthShowing;
        /// <summary>
        /// All day and month names formatted in this class use this culture, built from
        /// BrideLorMainApp.Language.
        /// </summary>
        private readonly CultureInfo _culture = new CultureInfo(BrideLorMainApp.Language);

        public string PageName => "Calendar";

        public ObservableCollection<CalendarEvent> EmpEvents
        {
            get { return _empEvents; }
            set { _empEvents = value; OnPropertyChanged(nameof(EmpEvents)); }
        }

        public ObservableCollection<UserCalendarEventModel> EmpEventDetails
        {
            get { return _empEventDetails; }
            set { _empEventDetails = value; OnPropertyChanged(nameof(EmpEventDetails)); }
        }

        /// <summary>
        /// This auto-property does not raise change notification, so GroupAndShapeData calls
        /// OnPropertyChanged itself after replacing the collection.
        /// </summary>
        public ObservableCollection<CalendarGrouping<string, UserCalendarEventModel>> GroupedEmpEventDetails { get; set; }

        /// <summary>
        /// True only when the client allows time-off requests, accruals are loaded and at least one
        /// balance exists.
        /// </summary>
        public bool HasRequestTimeOff => Util.Instance.AppContext.CanCreateTimeOffRequests
                                         && Util.Instance.TimeOffAccruals != null
                                         && Util.Instance.TimeOffAccruals.Balances.Any();

        UserCalendarEventModel _selectedEventListItem;
        public UserCalendarEventModel SelectedEventListItem
        {
            get => _selectedEventListItem;
            set
            {
                _selectedEventListItem = value;
                OnPropertyChanged(nameof(SelectedEventListItem));
            }
        }

        public bool HasEvents
        {
            get { return _hasEvents; }
            set { _hasEvents = value; OnPropertyChanged(nameof(HasEvents)); }
        }

        public bool HasGroupedEvents
        {
            get { return _hasGroupedEvents; }
            set { _hasGroupedEvents = value; OnPropertyChanged(nameof(HasGroupedEvents)); }
        }

        public ObservableCollection<UserCalendarEventModel> DayDetails
        {
            get { return _dayDetails; }
            set { _dayDetails = value; OnPropertyChanged(nameof(DayDetails)); }
        }

        public DateTime? SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                // The footer fields are written directly here, so SelectedDateFooterDay and
                // SelectedDateFooterDate raise no notification. A null date converts to
                // DateTime.MinValue before formatting.
                _selectedDate = value;

                _selectedDay = Convert.ToDateTime(_selectedDate).ToString("dddd", _culture);
                _selectedDateFooter = Convert.ToDateTime(_selectedDate).ToString("MMM dd", _culture);
                OnPropertyChanged(nameof(SelectedDate));
            }
        }

        public string PaydayDisclaimer => ResourceHandler.GetPropertyValue("lblPaydayDisclaimer");

        public string SelectedDateFooterDay
        {
            get { return _selectedDay; }
            set { _selectedDay = value; OnPropertyChanged(nameof(SelectedDateFooterDay)); }
        }

        public string SelectedDateFooterDate
        {
            get { return _selectedDateFooter; }
            set { _selectedDateFooter = value; OnPropertyChanged(nameof(SelectedDateFooterDate)); }
        }

        public CalendarAppointmentsStyle EventsStyle
        {
            get { return _eventsStyle; }
            set { _eventsStyle = value; OnPropertyChanged(nameof(EventsStyle)); }
        }

        public CalendarCellStyle DayStyle
        {
            get { return _dayStyle; }
            set { _dayStyle = value; OnPropertyChanged(nameof(DayStyle)); }
        }

        public DateTime DisplayDateTime
        {
            get { return _displayDateTime; }
            set { _displayDateTime = value; OnPropertyChanged(nameof(DisplayDateTime)); }
        }
        bool _showNextMonthChevron = true;
        bool _showPrevMonthChevron = true;

        /// <summary>
        /// Setting DisplayDateTime notifies only DisplayDateTime, so DisplayDateChanged raises the
        /// change for this label.
        /// </summary>
        public string VisibleMonth => _displayDateTime.ToString("MMMM", _culture).ToUpper();

        public string VisibleYear => _displayDateTime.ToString("yyyy", _culture);

        public bool IsMonthShowing
        {
            get { return _isMonthShowing; }
            set { _isMonthShowing = value; OnPropertyChanged(nameof(IsMonthShowing)); }
        }

        public bool ShowNextMonthChevron
        {
            get { return _showNextMonthChevron; }
            set
            {
                _showNextMonthChevron = value;
                OnPropertyChanged(nameof(ShowNextMonthChevron));
            }
        }

        public bool ShowPrevMonthChevron
        {
            get { return _showPrevMonthChevron; }
            set
            {
                _showPrevMonthChevron = value;
                OnPropertyChanged(nameof(ShowPrevMonthChevron));
            }
        }

        public Command CalendarSelectionChangedCommand { get; set; }

        public Command DisplayDateChangedCommand { get; set; }

        public Command NextMonthCommand { get; set; }

        public Command PreviousMonthCommand { get; set; }

        public Command SwapTabsCommand { get; set; }

        /// <summary>
        /// Navigation bounds are recomputed on each read as one year either side of today and are
        /// used to hide the chevrons.
        /// </summary>
        public DateTime MinNavigationDate => DateTime.Today.AddYears(-1);

        public DateTime MaxNavigationDate => DateTime.Today.AddYears(1);

        public bool IsCurrentDate { get; set; }
        /// <summary>
        /// Combines the localized subtitle with today's weekday, abbreviated month and ordinal day.
        /// For example, the 3rd of a month reads as the subtitle followed by the weekday, the month
        /// abbreviation and "3rd".
        /// </summary>
        public string TodaysDateHumanized => $"{ResourceHandler.GetPropertyValue("CalendarTodaySubtitle")} {DateTime.Today.ToString("dddd", _culture)}, {DateTime.Today.ToString("MMM", _culture)} {DateTime.Today.Day.Ordinalize()}";

        public CalendarViewModel(List<UserCalendarEventModel> events)
        {
            // The indicator may be null, which is why ReloadData hides it through a
            // null-conditional call.
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // This placeholder is replaced by a plain ObservableCollection when GroupAndShapeData
            // runs at the end of the constructor.
            EmpEvents = new ObservableRangeCollection<CalendarEvent>();

            CalendarSelectionChangedCommand = new Command(CalendarSelectionChanged);
            DisplayDateChangedCommand = new Command(DisplayDateChanged);
            SwapTabsCommand = new Command<string>(SwapTabs);
            // Restores the tab last chosen; SwapTabs writes each choice back to Settings.
            IsMonthShowing = Settings.LastCalendarTab;
            DisplayDateTime = DateTime.Now;
            NextMonthCommand = new Command(() =>
            {
                DisplayDateTime = _displayDateTime.AddMonths(1);
            });

            PreviousMonthCommand = new Command(() =>
            {
                DisplayDateTime = _displayDateTime.AddMonths(-1);
            });

            // Draws each appointment as a 5 by 5 dot, centred horizontally in its day cell.
            EventsStyle = new CalendarAppointmentsStyle()
            {
                DisplayMode = AppointmentDisplayMode.SimplifiedShapes,
                ShapeType = CalendarAppointmentShapeType.Dot,
                ShapesOrientation = Orientation.Horizontal,
                ShapesHorizontalLocation = HorizontalLocation.Center,
                ShapeSize = new Size(5, 5)
            };

            // Android moves the dots to the bottom of the cell, and iOS sets the day cell font
            // size to 13 instead.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    EventsStyle.ShapesVerticalLocation = VerticalLocation.Bottom;
                    break;
                case Device.iOS:
                    DayStyle = new CalendarCellStyle()
                    {
                        FontSize = 13
                    };
                    break;
            }

            // The events list must not be null, because the ObservableCollection constructor
            // rejects a null collection.
            EmpEventDetails = new ObservableCollection<UserCalendarEventModel>(events);
            GroupAndShapeData();
        }

        /// <summary>
        /// Only "Month" or "List" change the tab. Any other string leaves IsMonthShowing as it is
        /// but still saves it. A non-string argument fails the cast.
        /// </summary>
        void SwapTabs(object obj)
        {
            var selection = (string)obj;
            if (selection == "Month")
            {
                IsMonthShowing = true;
            }
            else if (selection == "List")
            {
                IsMonthShowing = false;
            }

            Settings.LastCalendarTab = IsMonthShowing;
        }

        void DisplayDateChanged(object obj)
        {
            // Ignores any parameter that is not Telerik's value-changed args. Both values are then
            // cast to DateTime.
            if (!(obj is ValueChangedEventArgs<object> args))
            {
                return;
            }

            var newValue = (DateTime)args.NewValue;
            var oldValue = (DateTime)args.PreviousValue;

            // When the month number changes, the selection moves to now if the new month is the
            // current one, and otherwise to the 1st of that month. For example, moving forward
            // from the current month selects the 1st of the next month.
            if (newValue.Month != oldValue.Month)
            {
                if (newValue.Year == DateTime.Now.Year && newValue.Month == DateTime.Now.Month)
                {
                    SelectedDate = DateTime.Now;
                }
                else
                {
                    SelectedDate = new DateTime(newValue.Year, newValue.Month, 1);
                }

                OnPropertyChanged(nameof(VisibleMonth));

                // Each chevron is hidden only when the shown month equals the month of the
                // matching navigation bound, one year ahead or one year back.
                ShowNextMonthChevron = newValue.Year != MaxNavigationDate.Year || newValue.Month != MaxNavigationDate.Month;
                ShowPrevMonthChevron = newValue.Year != MinNavigationDate.Year || newValue.Month != MinNavigationDate.Month;

            }

            // The year label is refreshed only when the year itself changes, such as when moving
            // between December and January.
            if (newValue.Year != oldValue.Year)
            {
                OnPropertyChanged(nameof(VisibleYear));
            }
        }

        void CalendarSelectionChanged(object obj)
        {
            // Matches events on their short date strings, so the time of day is ignored. A null
            // SelectedDate yields null, which matches no event and leaves an empty day.
            var eventsInSelectedDay = EmpEventDetails
                .Where(ev => ev.CalendarDate.ToShortDateString() == SelectedDate?.ToShortDateString()).ToList();

            HasEvents = eventsInSelectedDay.Any();
            // These go through the properties, unlike the SelectedDate setter, so the footer
            // labels get change notifications.
            SelectedDateFooterDay = Convert.ToDateTime(SelectedDate).ToString("dddd", _culture);
            SelectedDateFooterDate = Convert.ToDateTime(SelectedDate).ToString("MMM dd", _culture);
            DayDetails = new ObservableCollection<UserCalendarEventModel>(eventsInSelectedDay);
        }
        /// <summary>
        /// On success the failure and dirty flags are cleared, the details are replaced, shift
        /// events are cached in MySchedule, and everything derived is rebuilt. A missing
        /// EmployeeUid throws and ends up in the general catch.
        /// </summary>
        public async Task ReloadData()
        {
            try
            {
                var clientId = Util.Instance.SelectedClient.ClientId;
                var empUid = Util.Instance.SelectedClient.EmployeeUid.Value;
                var service = ServiceFactory.CreateCalendarService();
                var events = await service.GetUserCalendarEvents(clientId, empUid);
                Util.Instance.IsScheduleFetchFailed = false;
                Util.Instance.IsCalendarDirty = false;
                EmpEventDetails = new ObservableCollection<UserCalendarEventModel>(events);
                Util.Instance.MySchedule = _empEventDetails?.Where(e => e.EventType == "Shift")
                    .ToList();
                GroupAndShapeData();
            }
            catch (AppNetworkError ex)
            {
                Util.Instance.IsScheduleFetchFailed = true;
                Logger.ReportException(ex);

                // Only network errors show an alert. API and other exceptions only set the failure
                // flag and are logged.
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (ApiException ex)
            {
                Util.Instance.IsScheduleFetchFailed = true;
                Logger.ReportException(ex);
            }
            catch (Exception ex)
            {
                Util.Instance.IsScheduleFetchFailed = true;
                Logger.ReportException(ex);
            }
            finally
            {
                // Runs on every outcome, so the indicator is hidden whether or not the fetch
                // succeeded.
                _activityIndicator?.HideActivityIndicator();
            }

        }

        /// <summary>
        /// Rebuilds all derived state from EmpEventDetails, so it must run after that collection is
        /// replaced.
        /// </summary>
        void GroupAndShapeData()
        {
            var eventsForDots = new List<CalendarEvent>();
            eventsForDots = ColorAndFilterEventsForDots();

            EmpEvents = new ObservableCollection<CalendarEvent>(eventsForDots);
            // Each rebuild resets the selection to the date part of the shared
            // CalendarSelectedDate.
            SelectedDate = Util.Instance.CalendarSelectedDate.Date;

            // Takes the first event for each exact CalendarDate value and flags it, so the list
            // shows each date header once. For example, three events on the same date give one
            // flagged item.
            var daysWithEvents = EmpEventDetails.GroupBy(@event => @event.CalendarDate).Select(g => g.First())
                .ToList();
            foreach (var day in daysWithEvents)
            {
                EmpEventDetails.First(e => e.CalendarDate == day.CalendarDate).IsListDateVisible = true;
            }

            // Sorts by date and groups by a "MMMM yyyy" key in the app culture. The key is split
            // at the space into an upper-cased month name and a year.
            var eventGroups = EmpEventDetails.OrderBy(e => e.CalendarDate)
                .GroupBy(@event => Convert.ToDateTime(@event.CalendarDate).ToString("MMMM yyyy", _culture))
                .Select(eventGroup => new CalendarGrouping<string, UserCalendarEventModel>(eventGroup.Key, eventGroup)
                {
                    Month = eventGroup.Key.Split(' ')[0].ToUpper(),
                    Year = eventGroup.Key.Split(' ')[1]
                });

            GroupedEmpEventDetails = new ObservableCollection<CalendarGrouping<string, UserCalendarEventModel>>(eventGroups);
            OnPropertyChanged(nameof(GroupedEmpEventDetails));

            // Uses the same short-date match as CalendarSelectionChanged, applied to the date just
            // restored.
            var eventsInSelectedDay = EmpEventDetails.Where(ev => ev.CalendarDate.ToShortDateString() == SelectedDate?.ToShortDateString()).ToList();

            // Maps each event type to a dot colour, and unknown types get black. Entries are
            // de-duplicated by exact date and type, so two Shift events on one date give a single
            // yellow dot, while a Shift and a Payday give two dots.
            List<CalendarEvent> ColorAndFilterEventsForDots()
            {
                var list = new List<CalendarEvent>();
                foreach (var ev in EmpEventDetails)
                {
                    Color color;

                    switch (ev.EventType)
                    {
                        case "Shift":
                            color = AppConstants.ColorYellow1;
                            break;
                        case "Payday":
                            color = AppConstants.ColorGreen2;
                            break;
                        case "TimeOffRequest":
                            color = AppConstants.ColorGray3;
                            break;
                        case "Holiday":
                            color = AppConstants.ColorOrange1;
                            break;
                        default:
                            color = Color.Black;
                            break;
                    }

                    // Each appointment spans a single instant, with the start and end both set to
                    // the event date, and is not all-day.
                    var @event = new CalendarEvent
                    {
                        Title = ev.EventType,
                        StartDate = ev.CalendarDate,
                        EndDate = ev.CalendarDate,
                        Detail = ev.EventDescription,
                        Color = color,
                        IsAllDay = false
                    };


                    if (list.Any(r => r.StartDate == ev.CalendarDate && r.Title == ev.EventType) == false)
                    {
                        list.Add(@event);
                    }
                }
                return list;
            }

            // Both flags are false when there are no events, which lets the view show its empty
            // states.
            HasGroupedEvents = GroupedEmpEventDetails.Any();
            HasEvents = eventsInSelectedDay.Any();
            DayDetails = new ObservableCollection<UserCalendarEventModel>(eventsInSelectedDay);
        }
        /// <summary>
        /// Implements Telerik's IAppointment. The calendar reads these properties to place and
        /// colour each dot.
        /// </summary>
        public class CalendarEvent : IAppointment
        {
            public DateTime StartDate { get; set; }
            public DateTime EndDate { get; set; }
            public string Title { get; set; }
            public Color Color { get; set; }
            public bool IsAllDay { get; set; }
            public string Detail { get; set; }
        }

    }
}
