using System;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// One comment on a time-off request; Source is "Employee" or "Reviewer".
    /// </summary>
    public class TimeOffComment
    {
        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("source")]
        public string Source { get; set; }

        [JsonProperty("timeStamp")]
        public DateTime TimeStamp { get; set; }
    }
}
