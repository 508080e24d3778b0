using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// One e-mail address of an employee.
    /// </summary>
    public class EmployeeEmail
    {
        [JsonProperty("email")]
        public string Email { get; set; }
    }
}
