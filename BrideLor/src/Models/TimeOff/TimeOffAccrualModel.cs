using Newtonsoft.Json;

namespace BrideLor.Models.TimeOff
{
    /// <summary>
    /// An employee's time-off balances, one entry per time-off policy.
    /// </summary>
    public class TimeOffAccrualModel
    {
        [JsonProperty("balances")]
        public TimeOffAccrualDetails[] Balances { get; set; }
    }
}
