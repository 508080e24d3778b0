/*
 * Holds one benefit election, read with Newtonsoft.Json from camel-case keys, plus display fields
 * that carry no JsonProperty attribute. BenefitsViewModel sorts records by IsCurrentElection and
 * IsWaivedBenefit. It then fills the display fields, choosing between EmployeeDeductionAmount and
 * EmployeePercent according to ContributionType.
 */
namespace BrideLor
{
    using System;
    using Newtonsoft.Json;

    public class BenefitsModel
    {
        [JsonProperty("benefitElectionId")]
        public string BenefitElectionID { get; set; }

        [JsonProperty("isWaivedBenefit")]
        public bool IsWaivedBenefit { get; set; }

        [JsonProperty("isCurrentElection")]
        public bool IsCurrentElection { get; set; }

        /// <summary>
        /// Nullable. When a record is listed as a dollar amount, null is shown as "($0.00)".
        /// </summary>
        [JsonProperty("employeeDeductionAmount")]
        public double? EmployeeDeductionAmount { get; set; }

        [JsonProperty("effectiveDate")]
        public DateTime EffectiveDate { get; set; }

        [JsonProperty("deductionEffectiveDate")]
        public DateTime? DeductionEffectiveDate { get; set; }

        [JsonProperty("planType")]
        public string PlanType { get; set; }

        [JsonProperty("planName")]
        public string PlanName { get; set; }

        [JsonProperty("benefitType")]
        public string BenefitType { get; set; }

        [JsonProperty("planSubType")]
        public string PlanSubType { get; set; }

        /// <summary>
        /// This field and the next three are written by BenefitsViewModel.CreateBenefitsCollection
        /// for non-waived records. Waived records keep whatever values they already had.
        /// </summary>
        public string FormattedEmployeeDeductionAmount { get; set; }

        public bool ChevronVisibility { get; set; }

        public string FormattedEffectiveDate { get; set; }

        public bool EffectiveDateVisibility { get; set; }

        [JsonProperty("contributionType")]
        public string ContributionType { get; set; }

        /// <summary>
        /// Shown as a percentage only when it has a value and ContributionType contains
        /// "percentage" in any letter case.
        /// </summary>
        [JsonProperty("employeePercent")]
        public double? EmployeePercent { get; set; }

        [JsonProperty("isPendingEOI")]
        public bool IsPendingEOI { get; set; }
    }
}
