/*
 * Groups a nested BenefitSummaryModel with its benefit year bounds, kept as strings, a flag for
 * matching balances, and pending and processed counts.
 */
using System;

namespace BrideLor
{
    public class CurrentBenefitBalancesModel
    {
        public CurrentBenefitBalancesModel()
        {
        }

        public Boolean BalancesMatch { get; set; }

        public BenefitSummaryModel BenefitSummary { get; set; }

        public string BenefitYearEndDate { get; set; }

        public string BenefitYearStartDate { get; set; }

        public int PendingCount { get; set; }

        public int ProcessedCount { get; set; }
    }
}
