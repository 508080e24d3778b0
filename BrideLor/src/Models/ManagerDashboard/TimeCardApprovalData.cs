using System;
using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// One approval of a pay period's time card, for the approval history list.
    /// </summary>
    public class TimeCardApprovalData
    {
        [JsonProperty("userName")]
        public string UserName { get; set; }

        [JsonProperty("dateApproved")]
        public DateTime DateApproved { get; set; }

        /// <summary>
        /// Same wording as TimeCardApprovalDetails.FormattedApprovedString.
        /// </summary>
        public string FormattedApprovalText => $"{ResourceHandler.GetControlValue("lblApprovedBy")} {UserName} {Helpers.DateTimeHelper.Get_ApprovalDateStringInCurrentCulture(DateApproved)} {ResourceHandler.GetControlValue("lblAt")} {Helpers.DateTimeHelper.Get_TimeStringInCurrentCulture(DateApproved)} ET";
    }
}
