using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace BrideLor.Models.Calendar
{
    /// <summary>
    /// One calendar entry (shift, payday, time-off request or holiday) as the calendar service
    /// returns it; the display properties feed the calendar rows.
    /// </summary>
    public class UserCalendarEventModel
    {
        [JsonProperty("eventId")]
        public Guid? EventId { get; set; }

        [JsonProperty("eventType")]
        public string EventType { get; set; }

        [JsonProperty("eventDescription")]
        public string EventDescription { get; set; }

        [JsonProperty("calendarDate")]
        public DateTime CalendarDate { get; set; }

        [JsonProperty("startTime")]
        public DateTime StartTime { get; set; }

        [JsonProperty("endTime")]
        public DateTime EndTime { get; set; }

        [JsonProperty("timeOffStatusCode")]
        public string TimeOffStatusCode { get; set; }

        [JsonProperty("timeOffTotalHours")]
        public decimal TimeOffTotalHours { get; set; }

        [JsonProperty("totalWorkHours")]
        public decimal TotalWorkHours { get; set; }

        /// <summary>
        /// Set by the calendar view model on the first event of each date.
        /// </summary>
        [JsonIgnore]
        public bool IsListDateVisible { get; set; }

        private CultureInfo Culture => new CultureInfo(BrideLorMainApp.Language);

        public string EventTitle
        {
            get
            {
                switch (EventType)
                {
                    case "TimeOffRequest":
                        return "Time Off";
                    default:
                        return EventType;
                }
            }
        }

        /// <summary>
        /// The calendar list row's background, by event type.
        /// </summary>
        public Color ColorText
        {
            get
            {
                switch (EventType)
                {
                    case "Shift":
                        return AppConstants.ColorYellow1;
                    case "Payday":
                        return AppConstants.ColorGreen2;
                    case "TimeOffRequest":
                        return AppConstants.ColorGray3;
                    case "Holiday":
                        return AppConstants.ColorOrange1;
                    default:
                        return Color.Black;
                }
            }
        }

        /// <summary>
        /// The calendar list row's title and data line, as in "Time Off" and
        /// "Mon, Dec 21 · Paid Time Off · 8 hrs".
        /// </summary>
        public string Title => EventTitle;

        public string DataText => string.Join(" · ", new[] { CalendarDate.ToString("ddd, MMM d", Culture), EventDescription, EventHours }
            .Where(text => !string.IsNullOrEmpty(text)));

        public string EventHours
        {
            get
            {
                switch (EventType)
                {
                    case "Shift":
                        return $"{TotalWorkHours:0.##} hrs";
                    case "TimeOffRequest":
                        return HoursTakenFormatted;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// The event's time range, as in "8:00 AM – 4:00 PM".
        /// </summary>
        public string EventData => $"{StartTime:h:mm tt} – {EndTime:h:mm tt}";

        public string HoursTakenFormatted => $"{TimeOffTotalHours:0.##} hrs";

        public string StatusFormatted => TimeOffStatusCode;

        public int ListDateDayNumber => CalendarDate.Day;
    }
}
