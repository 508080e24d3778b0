using System;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// The employee's own profile, with any pending change workflow on the personal and contact
    /// parts.
    /// </summary>
    public class EmployeeProfileWithWorkflowInfoModel
    {
        [JsonProperty("jobTitle")]
        public string JobTitle { get; set; }

        [JsonProperty("hireDate")]
        public DateTime? HireDate { get; set; }

        [JsonProperty("reHireDate")]
        public DateTime? ReHireDate { get; set; }

        [JsonProperty("profilePicture")]
        public string ProfilePicture { get; set; }

        [JsonProperty("employeePersonalWorkflowModel")]
        public EmployeePersonalWorkflowModel EmployeePersonalWorkflowModel { get; set; }

        [JsonProperty("employeeContactWorkflowModel")]
        public EmployeeContactWorkflowModel EmployeeContactWorkflowModel { get; set; }
    }
}
