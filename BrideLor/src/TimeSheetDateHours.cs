using System;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// The hours worked on one date of a time sheet.
    /// </summary>
    public class TimeSheetDateHours
    {
        [JsonProperty("date")]
        public DateTime Date { get; set; }

        [JsonProperty("hours")]
        public double Hours { get; set; }
    }
}
