using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// An employee's contact information: e-mails, phones and legal address. Also the body of the
    /// contact update call.
    /// </summary>
    public class EmployeeContactModel
    {
        [JsonProperty("homeEmail")]
        public EmployeeEmail HomeEmail { get; set; } = new EmployeeEmail();

        [JsonProperty("workEmail")]
        public EmployeeEmail WorkEmail { get; set; } = new EmployeeEmail();

        [JsonProperty("homePhone")]
        public EmployeePhone HomePhone { get; set; } = new EmployeePhone();

        /// <summary>
        /// A work extension follows the number after a '|'.
        /// </summary>
        [JsonProperty("workPhone")]
        public EmployeePhone WorkPhone { get; set; } = new EmployeePhone();

        [JsonProperty("homeMobile")]
        public EmployeePhone HomeMobile { get; set; } = new EmployeePhone();

        [JsonProperty("legalAddress")]
        public EmployeeAddress LegalAddress { get; set; }
    }
}
