/*
 * Holds an employee's name parts, plus a separate legal first name and a full name, each mapped by
 * Json.NET to its camel-case key; nothing here builds FullName from the other parts.
 */
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// An employee's name as the profile keeps it.
    /// </summary>
    public class EmployeeName
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("middleName")]
        public string MiddleName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("legalFirstName")]
        public string LegalFirstName { get; set; }

        [JsonProperty("fullName")]
        public string FullName { get; set; }
    }
}
