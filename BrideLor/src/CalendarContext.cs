using System.Collections.Generic;
using System.Threading.Tasks;
using BrideLor.Models.Calendar;

namespace BrideLor
{
    /// <summary>
    /// Calendar context class
    /// </summary>
    public class CalendarContext
    {
        /// <summary>
        /// Null until InitializeCalendarContent has run, so CalendarViewModel returns null before
        /// then.
        /// </summary>
        private CalendarViewModel _calendarViewModel;
        /// <summary>
        /// Gets the calendar view model.
        /// </summary>
        /// <value>The calendar view model.</value>
        public CalendarViewModel CalendarViewModel
        {
            get { return _calendarViewModel; }
        }

        #region Constuctor
        /// <summary>
        /// Initializes a new instance of the <see cref="T:BrideLor.CalendarContext"/> class.
        /// </summary>
        public CalendarContext()
        {

        }
        #endregion
        #region Calendar Handling
        /// <summary>
        /// Initializes the calendar content.
        /// </summary>
        /// <returns>The calendar content.</returns>
        /// <param name="events">Events.</param>
        public async Task InitializeCalendarContent(List<UserCalendarEventModel> events = null)
        {
            // Runs synchronously despite async. A null list goes straight to CalendarViewModel,
            // and each call replaces the previous view model.
            _calendarViewModel = new CalendarViewModel(events);
        }
        #endregion
    }
}
