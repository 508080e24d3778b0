/*
 * Deserializes one pay stub summary in which every field is nullable except IsVoidPending, so
 * missing keys come through as null rather than as defaults.
 */
using System;
using Newtonsoft.Json;

namespace BrideLor.Models
{
    public class PayStubModel
    {
        [JsonProperty("id")]
        public Guid? Id { get; set; }

        [JsonProperty("checkNumber")]
        public int? CheckNumber { get; set; }

        [JsonProperty("checkDate")]
        public DateTime? CheckDate { get; set; }

        [JsonProperty("checkType")]
        public string CheckType { get; set; }

        [JsonProperty("netAmount")]
        public decimal? NetAmount { get; set; }

        /// <summary>
        /// The JSON key is written empUID, with capitals unlike the camelCase keys around it.
        /// </summary>
        [JsonProperty("empUID")]
        public long? EmpUid { get; set; }

        [JsonProperty("grossAmount")]
        public decimal? GrossAmount { get; set; }

        [JsonProperty("processDate")]
        public DateTime? ProcessDate { get; set; }

        /// <summary>
        /// Not nullable, so a missing key reads as false.
        /// </summary>
        [JsonProperty("isVoidPending")]
        public bool IsVoidPending { get; set; }
        
        /// <summary>
        /// FromPayPeriod and ToPayPeriod bound the pay period, and either may be null on its own.
        /// </summary>
        [JsonProperty("fromPayPeriod")]
        public DateTime? FromPayPeriod { get; set; }
        
        [JsonProperty("toPayPeriod")]
        public DateTime? ToPayPeriod { get; set; }
    }
}
