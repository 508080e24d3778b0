/*
 * Holds one hours entry of a time card as Newtonsoft maps it from the camelCase keys of the JSON.
 * Display fields carry server-made text beside the raw values, and the allocation and labor
 * associations link the entry to its allocation data.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// An amount of hours on a time card day under one earning code and department (not a punch).
    /// Sent back as is when a manager edits or deletes it.
    /// </summary>
    public class Hour
    {
        [JsonProperty("hourId")]
        public string HourId { get; set; }

        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("employeeUid")]
        public long EmployeeUid { get; set; }

        /// <summary>
        /// Nullable, so an entry with no department keeps null rather than 0.
        /// </summary>
        [JsonProperty("departmentUid")]
        public long? DepartmentUid { get; set; }

        [JsonProperty("earningCodeUid")]
        public string EarningCodeUid { get; set; }

        /// <summary>
        /// Non-nullable: a missing key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("displayDate")]
        public DateTime DisplayDate { get; set; }

        [JsonProperty("startDateTime")]
        public DateTime StartDateTime { get; set; }

        [JsonProperty("endDateTime")]
        public DateTime EndDateTime { get; set; }

        [JsonProperty("displayDepartment")]
        public string DisplayDepartment { get; set; }

        [JsonProperty("displayEarning")]
        public string DisplayEarning { get; set; }

        /// <summary>
        /// The numeric amount; TotalString is the server's text for it.
        /// </summary>
        [JsonProperty("total")]
        public decimal Total { get; set; }

        [JsonProperty("totalString")]
        public string TotalString { get; set; }

        [JsonProperty("displayHhMm")]
        public bool DisplayHhMm { get; set; }

        [JsonProperty("canBeProcessed")]
        public bool CanBeProcessed { get; set; }

        [JsonProperty("isEdited")]
        public bool IsEdited { get; set; }

        [JsonProperty("status")]
        public byte Status { get; set; }

        [JsonProperty("deductionPolicyId")]
        public Guid? DeductionPolicyId { get; set; }

        [JsonProperty("deductionString")]
        public string DeductionString { get; set; }

        /// <summary>
        /// A day total sent with each entry, separate from this entry's own Total.
        /// </summary>
        [JsonProperty("allocationDayTotal")]
        public decimal AllocationDayTotal { get; set; }

        [JsonProperty("allocationHourAssociation")]
        public AllocationHourAssociation AllocationHourAssociation { get; set; }

        /// <summary>
        /// Starts empty, so an omitted key still gives a list; an explicit JSON null replaces it
        /// with null under Newtonsoft's default settings.
        /// </summary>
        [JsonProperty("laborHourAssociations")]
        public List<LaborHourAssociation> LaborHourAssociations { get; set; } = new List<LaborHourAssociation>();
    }
}
