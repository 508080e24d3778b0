using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// Everything logged on one time card day: punches, hours, exceptions, missed-punch requests,
    /// the schedule and other pay. Also the day entries of a time sheet.
    /// </summary>
    public class TimeCardDay
    {
        /// <summary>
        /// The day as "MM/dd/yyyy".
        /// </summary>
        [JsonProperty("displayDate")]
        public string DisplayDate { get; set; }

        [JsonProperty("isLocked")]
        public bool IsLocked { get; set; }

        [JsonProperty("punchPairList")]
        public List<PunchPair> PunchPairList { get; set; }

        [JsonProperty("hourList")]
        public List<Hour> HourList { get; set; } = new List<Hour>();

        [JsonProperty("hourGroups")]
        public List<TimeCardHourGroup> HourGroups { get; set; }

        [JsonProperty("exceptionList")]
        public List<TimeCardExceptionOccurrence> ExceptionList { get; set; } = new List<TimeCardExceptionOccurrence>();

        [JsonProperty("unprocessedPunchList")]
        public List<PunchData> UnprocessedPunchList { get; set; }

        [JsonProperty("scheduleList")]
        public List<Schedule> ScheduleList { get; set; }

        [JsonProperty("otherPayList")]
        public List<OtherPay> OtherPayList { get; set; }

        public DateTime DateTimeValue =>
            DateTime.TryParseExact(DisplayDate, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : default(DateTime);
    }
}
