/*
 * Deserializes one pay statement's breakdown: a nullable check date and net figures, summary
 * objects for regular and total pay, lists of other earnings and accruals, and string-keyed
 * dictionaries of deductions, taxes and partial deposits, each with a total.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor.Models
{
    public class PayDetail
    {
        [JsonProperty("checkDate")]
        public DateTime? CheckDate { get; set; }

        [JsonProperty("netWages")]
        public decimal? NetWages { get; set; }

        [JsonProperty("netPay")]
        public decimal? NetPay { get; set; }

        [JsonProperty("regularPay")]
        public PayDetailSummary RegularPay { get; set; }

        [JsonProperty("totalPay")]
        public PayDetailSummary TotalPay { get; set; }

        /// <summary>
        /// Unlike the nullable net figures above, this total is not nullable, so an absent key
        /// reads as zero rather than null.
        /// </summary>
        [JsonProperty("totalEarningsAmount")]
        public decimal TotalEarningsAmount { get; set; }

        [JsonProperty("otherEarnings")]
        public List<PayDetailSummary> OtherEarnings { get; set; }

        [JsonProperty("accruals")]
        public List<PayDetailSummary> Accruals { get; set; }

        [JsonProperty("totalDeductionsAmount")]
        public decimal TotalDeductionsAmount { get; set; }

        /// <summary>
        /// Keys are labels taken as-is from the payload, and nothing here checks that the values
        /// add up to TotalDeductionsAmount.
        /// </summary>
        [JsonProperty("deductions")]
        public Dictionary<string, decimal> Deductions { get; set; }

        [JsonProperty("totalTaxesAmount")]
        public decimal TotalTaxesAmount { get; set; }

        [JsonProperty("taxes")]
        public Dictionary<string, decimal> Taxes { get; set; }

        [JsonProperty("partialDeposits")]
        public Dictionary<string, decimal> PartialDeposits { get; set; }
    }
}
