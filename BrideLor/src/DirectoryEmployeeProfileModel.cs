/*
 * Plain Newtonsoft.Json data holder for one employee's directory profile, with no logic of its
 * own. Each attribute binds a property to a camelCase JSON key. Json.NET fills each property from
 * its matching key, and any key missing from the payload leaves that property at its default.
 */
using Newtonsoft.Json;

namespace BrideLor
{
    public class DirectoryEmployeeProfileModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Along with EmployeeUid and CompanyId, this is a long value type, so an absent key gives
        /// 0 rather than null, and a 0 cannot be told apart from a real zero.
        /// </summary>
        [JsonProperty("clientId")]
        public long ClientId { get; set; }

        [JsonProperty("employeeUid")]
        public long EmployeeUid { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Kept as a string, like Id, so whatever identifier text the payload carries is held
        /// unchanged rather than parsed as a number.
        /// </summary>
        [JsonProperty("managerId")]
        public string ManagerId { get; set; }

        [JsonProperty("workPhone")]
        public string WorkPhone { get; set; }

        [JsonProperty("workPhoneNumberExtension")]
        public string WorkPhoneNumberExtension { get; set; }

        [JsonProperty("workEmail")]
        public string WorkEmail { get; set; }

        [JsonProperty("employmentStatus")]
        public string EmploymentStatus { get; set; }

        [JsonProperty("jobTitle")]
        public string JobTitle { get; set; }

        [JsonProperty("departmentCode")]
        public string DepartmentCode { get; set; }

        [JsonProperty("departmentDescription")]
        public string DepartmentDescription { get; set; }

        [JsonProperty("profilePicture")]
        public string ProfilePicture { get; set; }

        [JsonProperty("workLocation")]
        public string WorkLocation { get; set; }

        /// <summary>
        /// CompanyId is declared separately from ClientId, and both are filled only from their own
        /// keys.
        /// </summary>
        [JsonProperty("companyId")]
        public long CompanyId { get; set; }

        [JsonProperty("workFaxNumber")]
        public string WorkFaxNumber { get; set; }

        [JsonProperty("performProfileUrl")]
        public string PerformProfileUrl { get; set; }

        [JsonProperty("managerName")]
        public string ManagerName { get; set; }
    }
}
