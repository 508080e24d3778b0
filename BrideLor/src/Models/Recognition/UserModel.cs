/*
 * Recognition user profile as read from JSON, with the account details nested in User. UserProfile
 * adds three computed members for display: a full name, the name with a dash prefix and a
 * picture-present flag. The remaining members map JSON fields one to one. Several of them are kept
 * as raw strings or integers rather than parsed types, so callers get the values exactly as
 * received.
 */
using Newtonsoft.Json;
using System;

namespace BrideLor.Models.Recognition
{
    public class UserProfile
    {
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("user")]
        public User User { get; set; }

        /// <summary>
        /// Requires User and both name parts to be non-null. Each part is trimmed and the parts are
        /// joined with one space, so " Ana " and "Lee " give "Ana Lee".
        /// </summary>
        public string Name => User.FirstName.Trim() + " " + User.LastName.Trim();

        /// <summary>
        /// Prefixes "- " to Name, giving "- Ana Lee", so it carries the same non-null requirements.
        /// </summary>
        public string FormattedName => "- " + Name;

        [JsonProperty("network")]
        public string Network { get; set; }

        [JsonProperty("reports_to")]
        public string ReportsTo { get; set; }

        [JsonProperty("profile_image_url")]
        public string ProfileImageUrl { get; set; }

        public bool HasProfilePicture
        {
            // Checks only ProfileImageUrl, not ProfileImg. A whitespace-only URL still counts as
            // present.
            get => !string.IsNullOrEmpty(ProfileImageUrl);
        }

        [JsonProperty("activated")]
        public bool Activated { get; set; }

        [JsonProperty("is_manager")]
        public bool IsManager { get; set; }

        [JsonProperty("manager_manually_set")]
        public bool ManagerManuallySet { get; set; }

        [JsonProperty("is_admin")]
        public bool IsAdmin { get; set; }

        /// <summary>
        /// Kept as an integer rather than a flag, so whatever number the JSON holds is passed
        /// through unchanged.
        /// </summary>
        [JsonProperty("admin_content_visibility")]
        public int AdminContentVisibility { get; set; }

        [JsonProperty("can_change_admin_content_visibility")]
        public bool CanChangeAdminContentVisibility { get; set; }

        [JsonProperty("is_beta_user")]
        public bool IsBetaUser { get; set; }

        /// <summary>
        /// Both executive fields are integers, not booleans, and are stored exactly as received.
        /// </summary>
        [JsonProperty("automated_is_executive")]
        public int AutomatedIsExecutive { get; set; }

        [JsonProperty("manual_is_executive")]
        public int ManualIsExecutive { get; set; }

        [JsonProperty("is_renewal_stakeholder")]
        public bool IsRenewalStakeholder { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("profile_img")]
        public string ProfileImg { get; set; }

        [JsonProperty("yammer_image_template")]
        public string YammerImageTemplate { get; set; }

        [JsonProperty("position")]
        public string Position { get; set; }

        [JsonProperty("phone_number")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Integer state, stored as received with no mapping to named values.
        /// </summary>
        [JsonProperty("activation_state")]
        public int ActivationState { get; set; }

        /// <summary>
        /// Timestamps on this profile stay strings and are not parsed into DateTime, unlike
        /// DateJoined on User.
        /// </summary>
        [JsonProperty("last_page_load_time")]
        public string LastPageLoadTime { get; set; }

        [JsonProperty("deactivated_timestamp")]
        public string DeactivatedTimestamp { get; set; }

        [JsonProperty("twitter_profile")]
        public string TwitterProfile { get; set; }

        [JsonProperty("linkedin_profile")]
        public string LinkedinProfile { get; set; }

        [JsonProperty("facebook_profile")]
        public string FacebookProfile { get; set; }

        [JsonProperty("yammer_profile")]
        public string YammerProfile { get; set; }

        [JsonProperty("employee_id")]
        public string EmployeeId { get; set; }

        [JsonProperty("timezone")]
        public string Timezone { get; set; }

        [JsonProperty("about")]
        public string About { get; set; }

        [JsonProperty("is_being_deleted")]
        public bool IsBeingDeleted { get; set; }

        [JsonProperty("hris_id")]
        public string HrisId { get; set; }

        [JsonProperty("email_bounced")]
        public bool EmailBounced { get; set; }

        /// <summary>
        /// Hire date is a plain string, so any date parsing is left to callers.
        /// </summary>
        [JsonProperty("hire_date")]
        public string HireDate { get; set; }

        [JsonProperty("is_left_nav_active")]
        public bool IsLeftNavActive { get; set; }

        /// <summary>
        /// Integer rather than a flag, so any numeric value from the JSON is kept as is.
        /// </summary>
        [JsonProperty("dark_mode")]
        public int DarkMode { get; set; }
    }

    /// <summary>
    /// Account record nested inside a profile. Its first and last names feed UserProfile.Name.
    /// </summary>
    public class User
    {
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("is_active")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Parsed into a DateTime by Json.NET, unlike the string timestamps on UserProfile.
        /// </summary>
        [JsonProperty("date_joined")]
        public DateTime DateJoined { get; set; }
    }
}
