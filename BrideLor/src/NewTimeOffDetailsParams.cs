/*
 * Carries a request id, an optional preformatted date string and an optional calendar event; the
 * details view model builds its date text from the event only when that string is blank.
 */
using BrideLor.Models.Calendar;

namespace BrideLor
{
    public class NewTimeOffDetailsParams
    {
        public string TimeOffRequestId { get; set; }
        public string TORDate { get; set; }
        public UserCalendarEventModel CalendarEvent { get; set; }

        public NewTimeOffDetailsParams(string timeOffRequestId, string tORDate, UserCalendarEventModel calendarEvent = null)
        {
            this.TimeOffRequestId = timeOffRequestId;
            this.TORDate = tORDate;
            this.CalendarEvent = calendarEvent;
        }
    }
}
