using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// What a manager reviews for one pay period of one employee before approving the time card.
    /// </summary>
    public class PayPeriodReviewData
    {
        [JsonProperty("startDate")]
        public DateTime StartDate { get; set; }

        [JsonProperty("endDate")]
        public DateTime EndDate { get; set; }

        [JsonProperty("approvalVerbiage")]
        public string ApprovalVerbiage { get; set; }

        [JsonProperty("isTimeCardApprovalEnabled")]
        public bool IsTimeCardApprovalEnabled { get; set; }

        [JsonProperty("timeCardNeedsApporval")]
        public bool TimeCardNeedsApporval { get; set; }

        [JsonProperty("numberOfCriticalExceptions")]
        public int NumberOfCriticalExceptions { get; set; }

        [JsonProperty("numberOfTimeOffRequests")]
        public int NumberOfTimeOffRequests { get; set; }

        [JsonProperty("exceptionDetails")]
        public List<TimeCardExceptionOccurrence> ExceptionDetails { get; set; }

        [JsonProperty("missedPunches")]
        public List<PunchData> MissedPunches { get; set; }

        [JsonProperty("timeCardApprovalHistory")]
        public List<TimeCardApprovalData> TimeCardApprovalHistory { get; set; }

        [JsonProperty("timeOffRequestSummaryForEmployee")]
        public List<TimeOffRequestSummary> TimeOffRequestSummaryForEmployee { get; set; }

        /// <summary>
        /// Set by the time card views after the manager approves, to show the approval text.
        /// </summary>
        [JsonProperty("timeCardPostApprovalResponse")]
        public TimeCardApprovalResponse TimeCardPostApprovalResponse { get; set; }
    }
}
