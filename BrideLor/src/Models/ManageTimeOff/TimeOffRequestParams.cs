/*
 * Parameters that identify a time-off request and its context, sent as JSON with camel-case names.
 * The two flags say whether the user has new accruals and has a schedule.
 */
using System;
using Newtonsoft.Json;

namespace BrideLor.Models.ManageTimeOff
{
    public class TimeOffRequestParams
    {
        [JsonProperty("timeOffRequestId")]
        public Guid TimeOffRequestId { get; set; }

        [JsonProperty("employeeId")]
        public Guid EmployeeId { get; set; }

        [JsonProperty("benefitCode")]
        public string BenefitCode { get; set; }

        [JsonProperty("benefitId")]
        public string BenefitId { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("isNewAccrualsUser")]
        public bool IsNewAccrualsUser { get; set; }

        [JsonProperty("hasSchedule")]
        public bool HasSchedule { get; set; }
    }
}
