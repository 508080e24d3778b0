using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor.Models.Benefits
{
    /// <summary>
    /// An employee's benefit elections with the total deductions per pay period.
    /// </summary>
    public class BenefitsSummary
    {
        [JsonProperty("benefitList")]
        public List<BenefitsModel> BenefitList { get; set; }

        [JsonProperty("employeeTotalCurrentDeductionAmount")]
        public double EmployeeTotalCurrentDeductionAmount { get; set; }

        [JsonProperty("employeeTotalUpcomingDeductionAmount")]
        public double EmployeeTotalUpcomingDeductionAmount { get; set; }
    }
}
