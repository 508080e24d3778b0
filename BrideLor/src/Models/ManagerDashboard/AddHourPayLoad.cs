/*
 * Holds the body of the manager's add-hours request, which Newtonsoft.Json writes out under the
 * camel-case JsonProperty names.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// Body of the manager's add-hours call: an amount of hours for one day and earning code.
    /// </summary>
    public class AddHourPayLoad
    {
        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("employeeUid")]
        public long EmployeeUid { get; set; }

        [JsonProperty("departmentUid")]
        public long DepartmentUid { get; set; }

        /// <summary>
        /// Text, unlike the long EmployeeUid and DepartmentUid beside it.
        /// </summary>
        [JsonProperty("earningCodeUid")]
        public string EarningCodeUid { get; set; }

        [JsonProperty("displayDate")]
        public DateTime DisplayDate { get; set; }

        [JsonProperty("startDateTime")]
        public DateTime StartDateTime { get; set; }

        [JsonProperty("endDateTime")]
        public DateTime EndDateTime { get; set; }

        [JsonProperty("canBeProcessed")]
        public bool CanBeProcessed { get; set; }

        [JsonProperty("isEdited")]
        public bool IsEdited { get; set; }

        /// <summary>
        /// Total holds the hours as a decimal and TotalString holds them as text; this class never
        /// derives one from the other, so the two can disagree if only one is set.
        /// </summary>
        [JsonProperty("total")]
        public decimal Total { get; set; }

        [JsonProperty("totalString")]
        public string TotalString { get; set; }

        /// <summary>
        /// Has no default, so it stays null unless the caller assigns a list.
        /// </summary>
        [JsonProperty("laborHourAssociations")]
        public List<LaborHourAssociation> LaborHourAssociations { get; set; }
    }
}
