using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// The employee a manager page or a record page is about; passed between pages.
    /// </summary>
    public class EmployeeInfo
    {
        public EmployeeInfo()
        {
        }

        public EmployeeInfo(long employeeUid, string firstName, string lastName, string profilePicture)
        {
            EmployeeUid = employeeUid;
            FirstName = firstName;
            LastName = lastName;
            ProfilePicture = profilePicture;
        }

        [JsonProperty("employeeUid")]
        public long EmployeeUid { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("profilePicture")]
        public string ProfilePicture { get; set; }

        /// <summary>
        /// Falls back to the placeholder image, as MyTeamModel does.
        /// </summary>
        public string ProfilePictureFormatted => ProfilePicture != null ? ProfilePicture : "profile_placeholder";
    }
}
