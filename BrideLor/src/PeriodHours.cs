using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// One line of a summary period: Type 1 is skipped, 3 is the total, any other type is an
    /// earning line.
    /// </summary>
    public class PeriodHours
    {
        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("amount")]
        public decimal Amount { get; set; }

        [JsonProperty("earningDescription")]
        public string EarningDescription { get; set; }

        [JsonProperty("earningCode")]
        public string EarningCode { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
