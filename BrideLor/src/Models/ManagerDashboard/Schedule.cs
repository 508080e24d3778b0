/*
 * Holds one scheduled shift read from JSON and formats its start and end as 12-hour clock times in
 * the app's language.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// One scheduled shift on a time card day.
    /// </summary>
    public class Schedule
    {
        [JsonProperty("start")]
        public DateTime Start { get; set; }

        [JsonProperty("end")]
        public DateTime End { get; set; }

        [JsonProperty("totalHours")]
        public decimal TotalHours { get; set; }

        /// <summary>
        /// A new CultureInfo is built from BrideLorMainApp.Language on each read, so the AM/PM text
        /// follows the current language; 9:05 shows as "9:05 AM" in an English culture.
        /// </summary>
        public string DisplayStart => Start.ToString("h:mm tt", new CultureInfo(BrideLorMainApp.Language));

        public string DisplayEnd => End.ToString("h:mm tt", new CultureInfo(BrideLorMainApp.Language));
    }
}
