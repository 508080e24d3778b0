using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// A pay amount on a time card day that is not hours (a bonus, an allowance).
    /// </summary>
    public class OtherPay
    {
        [JsonProperty("earningCode")]
        public string EarningCode { get; set; }

        [JsonProperty("displayEarning")]
        public string DisplayEarning { get; set; }

        [JsonProperty("amount")]
        public decimal Amount { get; set; }

        public string AmountFormatted => Amount.ToString("#0.00");
    }
}
