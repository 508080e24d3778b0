/*
 * Shapes a directory payload: a picture key plus an array of employee summaries. Each employee
 * also exposes two read-only properties computed from its fields for display. These computed
 * properties have no setter, so deserialization never writes to them.
 */
using Newtonsoft.Json;
using System;

namespace BrideLor
{
    public class DirectoryModel
    {
        [JsonProperty("profilePictureKey")]
        public string ProfilePictureKey { get; set; }

        /// <summary>
        /// This stays null if the payload has no "employees" key, so callers iterating it must
        /// check for that.
        /// </summary>
        [JsonProperty("employees")]
        public CompanyEmployee[] Employees { get; set; }
    }

    public class CompanyEmployee
    {
        [JsonProperty("EmployeeId")]
        public string EmployeeId { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("profilePicture")]
        public string ProfilePicture { get; set; }

        [JsonProperty("jobTitle")]
        public string JobTitle { get; set; }

        [JsonProperty("workPhone")]
        public string WorkPhone { get; set; }

        [JsonProperty("workPhoneNumberExtension")]
        public string WorkPhoneNumberExtension { get; set; }

        [JsonProperty("workEmail")]
        public string WorkEmail { get; set; }

        /// <summary>
        /// Declared as int here, while EmployeeUid and the other models' ClientId are long.
        /// </summary>
        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("employeeUid")]
        public long EmployeeUid { get; set; }

        /// <summary>
        /// Trims each name part and joins the two with one space. A null part becomes empty. For
        /// example, FirstName "Ann " and LastName null give "Ann " with its trailing space kept.
        /// </summary>
        public string NameFormatted
        {
            get
            {
                return string.Format("{0} {1}", FirstName?.Trim(), LastName?.Trim());
            }
        }

        /// <summary>
        /// True for a null or empty JobTitle, and also for one made only of whitespace, such as "
        /// ". Any visible character makes it false.
        /// </summary>
        public Boolean IsJobTitlePlaceholderVisible
        {
            get
            {
                if (string.IsNullOrWhiteSpace(JobTitle))
                    return true;
                else
                    return false;
            }
        }
    }
}
