using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// One day of a time-off request as the request details return it.
    /// </summary>
    public class TimeOffDay
    {
        [JsonProperty("date")]
        public DateTime Date { get; set; }

        [JsonProperty("startTime")]
        public DateTime? StartTime { get; set; }

        [JsonProperty("endTime")]
        public DateTime? EndTime { get; set; }

        [JsonProperty("hours")]
        public decimal Hours { get; set; }

        [JsonProperty("minutes")]
        public int Minutes { get; set; }

        [JsonProperty("isPartial")]
        public bool? IsPartial { get; set; }

        /// <summary>
        /// Filled in by the manager's details view model from the request's schedules.
        /// </summary>
        [JsonIgnore]
        public bool HasScheduleOnDay { get; set; }

        [JsonIgnore]
        public List<ShiftDetail> Shifts { get; set; }

        public string TimeOffDayName => Date.ToString("dddd", new CultureInfo(BrideLorMainApp.Language));

        public string TimeOffDateFormatted => Date.ToString("MMM dd", new CultureInfo(BrideLorMainApp.Language));

        public string TotalHoursFormatted => $"{Hours:0.##} hrs";

        public string TimeDisplay => StartTime.HasValue && EndTime.HasValue
            ? $"{StartTime.Value:h:mm tt} - {EndTime.Value:h:mm tt}"
            : string.Empty;
    }
}
