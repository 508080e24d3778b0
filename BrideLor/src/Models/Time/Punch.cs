/*
 * A clock punch sent as JSON with camel-case names. It carries the employee, a text timestamp, the
 * activity, the status, an optional department and location, and labor associations. The
 * JsonIgnore fields are left out of the JSON: a numeric employee id, a client id, the actual
 * timestamp text and a local-conversion flag. The JSON employeeId comes from the string EmpId
 * instead.
 */
using System;
using Newtonsoft.Json;

namespace BrideLor.Models.Time
{
    public class Punch
    {
        [JsonProperty("employeeId")]
        public string EmpId
        { get; set; }

        [JsonProperty("dateTime")]
        public string DateTime
        { get; set; }

        [JsonProperty("note")]
        public string Note
        { get; set; }

        [JsonProperty("source")]
        public string Source
        { get; set; }

        [JsonProperty("activity")]
        public string Activity
        { get; set; }

        [JsonProperty("status")]
        public string Status
        { get; set; }

        [JsonProperty("departmentId")]
        public long? DepartmentId
        { get; set; }

        [JsonProperty("latitude")]
        public float? Latitude
        { get; set; }

        [JsonProperty("longitude")]
        public float? Longitude
        { get; set; }

        [JsonProperty("accuracy")]
        public decimal? Accuracy
        { get; set; }

        [JsonProperty("isTransfer")]
        public bool IsTransfer { get; set; }

        [JsonProperty("laborAssociations")]
        public LaborAssociation[] LaborAssociations { get; set; }

        [JsonIgnore]
        public bool IsConvertedToLocal { get; set; }

        [JsonIgnore]
        public string ActualDateTime { get; set; }

        [JsonIgnore]
        public long EmployeeId { get; set; }

        [JsonIgnore]
        public int ClientId { get; set; }
    }
}
