using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// One scheduled shift; the times are the display strings the schedule service sends.
    /// </summary>
    public class ShiftDetail
    {
        [JsonProperty("startTime")]
        public string StartTime { get; set; }

        [JsonProperty("endTime")]
        public string EndTime { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("totalWorkHoursConverted")]
        public decimal TotalWorkHoursConverted { get; set; }

        /// <summary>
        /// Display text such as "8 hours", set by the time-off details view models.
        /// </summary>
        [JsonProperty("totalWorkHours")]
        public string TotalWorkHours { get; set; }

        [JsonIgnore]
        public bool IsImpactedByTimeOff { get; set; }
    }
}
