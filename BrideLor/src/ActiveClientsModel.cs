/*
 * Holds one client entry read from JSON, mapping the keys clientId, name and employeeUid onto
 * properties.
 */
using Newtonsoft.Json;

namespace BrideLor
{
    public class ActiveClientsModel
    {
        public ActiveClientsModel()
        {
        }

        [JsonProperty("clientId")]
        public long ClientId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("employeeUid")]
        public object EmployeeUid { get; set; }
    }
}
