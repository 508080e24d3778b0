using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// One phone number of an employee.
    /// </summary>
    public class EmployeePhone
    {
        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }
    }
}
