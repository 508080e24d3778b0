using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// An employee's hours for this week, this pay period and the last pay period.
    /// </summary>
    public class TimeCardSummary
    {
        [JsonProperty("periods")]
        public List<PeriodDetails> Periods { get; set; }
    }
}
