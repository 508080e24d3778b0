/*
 * Carries tag values (CompanyId, ClientId, EmployeeUid, UserId, Platform, EmpGuid, Language,
 * AppVersion) as strings. Each one is written under the JSON key in its JsonProperty attribute,
 * and DeviceRegistration nests the object under "tags".
 */
using Newtonsoft.Json;

namespace BrideLor
{
    public  class Tag
    {
        [JsonProperty(PropertyName = "companyId")]
        public string CompanyId { get; set; }

        [JsonProperty(PropertyName = "clientId")]
        public string ClientId { get; set; }

        [JsonProperty(PropertyName = "employeeUid")]
        public string EmployeeUid { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "platform")]
        public string Platform { get; set; }

        [JsonProperty(PropertyName = "empGuid")]
        public string EmpGuid { get; set; }

        [JsonProperty(PropertyName = "language")]
        public string Language { get; set; }

        /// <summary>
        /// This key is all lowercase, unlike the camel-case keys above. Renaming it changes the
        /// JSON that is written and read.
        /// </summary>
        [JsonProperty(PropertyName = "appversion")]
        public string AppVersion { get; set; }
    }
}
