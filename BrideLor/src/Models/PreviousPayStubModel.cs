/*
 * Repeats PayStubModel field for field and JSON key for key, adding only FormattedDate, which has
 * no JSON mapping.
 */
using System;
using Newtonsoft.Json;

namespace BrideLor.Models
{
    public class PreviousPayStubModel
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

        [JsonProperty("empUID")]
        public long? EmpUid { get; set; }

        [JsonProperty("grossAmount")]
        public decimal? GrossAmount { get; set; }

        [JsonProperty("processDate")]
        public DateTime? ProcessDate { get; set; }

        [JsonProperty("isVoidPending")]
        public bool IsVoidPending { get; set; }

        [JsonProperty("fromPayPeriod")]
        public DateTime? FromPayPeriod { get; set; }

        [JsonProperty("toPayPeriod")]
        public DateTime? ToPayPeriod { get; set; }

        /// <summary>
        /// Not derived from CheckDate or ProcessDate anywhere in this class, so it stays null until
        /// set.
        /// </summary>
        public string FormattedDate { get; set; }

    }
}
