using System;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// An employee's emergency contact, as listed and as sent to the add and update calls. A new
    /// contact has an empty Id.
    /// </summary>
    public class EmergencyContactModel
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("relationship")]
        public string Relationship { get; set; }

        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// The list shows first and last name on one line when they are short together, else on
        /// two.
        /// </summary>
        [JsonIgnore]
        public bool IsSingleLine => (FirstName?.Length ?? 0) + (LastName?.Length ?? 0) <= 24;
    }
}
