using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// The hours of one period of the time card summary. Type 2 is this week, 3 this pay period,
    /// 4 the last pay period.
    /// </summary>
    public class PeriodDetails
    {
        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("start")]
        public DateTime Start { get; set; }

        [JsonProperty("end")]
        public DateTime End { get; set; }

        [JsonProperty("criticalExceptionCount")]
        public int CriticalExceptionCount { get; set; }

        [JsonProperty("hours")]
        public List<PeriodHours> Hours { get; set; }
    }
}
