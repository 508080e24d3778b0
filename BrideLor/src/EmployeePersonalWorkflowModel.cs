using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// The personal part of the profile and its pending change workflow, if any.
    /// </summary>
    public class EmployeePersonalWorkflowModel
    {
        [JsonProperty("employeePersonal")]
        public EmployeePersonalModel EmployeePersonal { get; set; }

        [JsonProperty("workflow")]
        public ProfileWorkflowInfo Workflow { get; set; } = new ProfileWorkflowInfo();
    }
}
