/*
 * Holds accrued, hours and amount figures as non-nullable decimals, so any missing key
 * deserializes to zero.
 */
using Newtonsoft.Json;

namespace BrideLor.Models
{
    public class PayDetailPtoSummary
    {

        [JsonProperty("accrued")]
        public decimal Accrued { get; set; }

        [JsonProperty("hours")]
        public decimal Hours { get; set; }

        [JsonProperty("amount")]
        public decimal Amount { get; set; }

    }
}
