using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// An employee's personal information; also the body of the personal-info update call.
    /// </summary>
    public class EmployeePersonalModel
    {
        [JsonProperty("name")]
        public EmployeeName Name { get; set; } = new EmployeeName();
    }
}
