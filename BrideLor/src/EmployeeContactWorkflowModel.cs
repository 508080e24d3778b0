using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// The contact part of the profile and its pending change workflow, if any.
    /// </summary>
    public class EmployeeContactWorkflowModel
    {
        [JsonProperty("employeeContact")]
        public EmployeeContactModel EmployeeContact { get; set; }

        [JsonProperty("workflow")]
        public ProfileWorkflowInfo Workflow { get; set; } = new ProfileWorkflowInfo();
    }
}
