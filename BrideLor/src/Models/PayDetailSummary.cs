/*
 * Describes one pay line by code, with nullable rate, hours and amount, so an absent figure stays
 * null rather than zero.
 */
using Newtonsoft.Json;

namespace BrideLor.Models
{
    public class PayDetailSummary
    {

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("rate")]
        public decimal? Rate { get; set; }

        [JsonProperty("hours")]
        public decimal? Hours { get; set; }

        [JsonProperty("amount")]
        public decimal? Amount { get; set; }



    }
}
