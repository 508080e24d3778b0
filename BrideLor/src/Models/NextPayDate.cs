/*
 * Deserializes a pay period's start and end dates and its check date; none are nullable, so a
 * missing key leaves DateTime.MinValue.
 */
using System;
using Newtonsoft.Json;

namespace BrideLor.Models
{
    public class NextPayDate
    {        
        [JsonProperty("periodStartDate")]
        public DateTime PeriodStartDate { get; set; }

        [JsonProperty("periodEndDate")]
        public DateTime PeriodEndDate { get; set; }

        [JsonProperty("checkDate")]
        public DateTime CheckDate { get; set; }
    }
}
