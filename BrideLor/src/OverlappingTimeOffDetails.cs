using System;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// How many other employees are off on one day of a request.
    /// </summary>
    public class OverlappingTimeOffDetails
    {
        [JsonProperty("date")]
        public DateTime Date { get; set; }

        [JsonProperty("count")]
        public int Count { get; set; }
    }
}
