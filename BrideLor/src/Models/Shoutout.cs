/*
 * Shoutout record read from JSON, plus display helpers. It upper-cases the tag name, quotes
 * comments once the record has an id and gives a relative date label and a sender line. It also
 * works out delete permission from the shoutout type or admin access, and picks a tag image by
 * matching TagId against AppConstants.ShoutoutTags. The date, sender, permission and image members
 * are computed on each read.
 */
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using BrideLor.Helpers;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;
using static Xamarin.Essentials.Platform;

namespace BrideLor.Models
{
    public class Shoutout
    {
        private string _comments;

        [JsonProperty("id")]
        public Guid Id { get; set; }
        [JsonProperty("companyId")]
        public int CompanyId { get; set; }
        [JsonProperty("clientId")]
        public int ClientId { get; set; }
        [JsonProperty("employeeId")]
        public Guid EmployeeId { get; set; }
        [JsonProperty("employeeName")]
        public string EmployeeName { get; set; }
        [JsonProperty("tagId")]
        public int TagId { get; set; }
        [JsonProperty("tagCode")]
        public string TagCode { get; set; }
        /// <summary>
        /// Starts as an empty string so the upper-casing getter does not meet null before a value
        /// is set. Setting null later would make the getter throw.
        /// </summary>
        string _tagName = string.Empty;
        public string TagName
        {
            get { return _tagName.ToUpper(); }
            set { _tagName = value; }              
        }
        [JsonProperty("tagImageUrl")]
        public string TagImageUrl { get; set; }
        [JsonProperty("comments")]
        public string Comments
        {
            // Guid.Empty marks a record with no id yet, which returns the raw text; any other id
            // wraps it in double quotes. Json.NET serializes through this getter, so a saved
            // record is written out quoted.
            get { return Id == Guid.Empty ? _comments : $"\"{_comments}\""; }
            set { _comments = value; }
        }
        [JsonProperty("hasProfilePicture")]
        public bool HasProfilePicture { get; set; }
        [JsonProperty("shoutoutType")]
        public string ShoutoutType { get; set; }
        [JsonProperty("isDeleted")]
        public bool IsDeleted { get; set; }
        [JsonProperty("createdDate")]
        public DateTime CreatedDate { get; set; }
        [JsonProperty("createdByUserId")]
        public Guid CreatedByUserId { get; set; }
        [JsonProperty("createdByUser")]
        public string CreatedByUser { get; set; }
        [JsonProperty("updatedDate")]
        public DateTime? UpdatedDate { get; set; }
        [JsonProperty("updatedByUserId")]
        public Guid? UpdatedByUserId { get; set; }
        [JsonProperty("updatedByUser")]
        public string UpdatedByUser { get; set; }
        [JsonProperty("profilePictureUrl")]
        public string ProfilePictureUrl { get; set; }
        public string DateDisplay
        {
            get
            {                
                // Compares local calendar dates: 0 days gives the trimmed Today label and 1 gives
                // Yesterday. Anything else, including a future date, gives a month-name date in
                // the app's language culture.
                var daysDifference = (DateTime.UtcNow.ToLocalTime().Date - CreatedDate.ToLocalTime().Date).Days;                
                if (daysDifference == 0) return ResourceHandler.GetPropertyValue("lblToday").Trim();
                if (daysDifference == 1) return ResourceHandler.GetPropertyValue("lblYesterday");
                return CreatedDate.ToLocalTime().ToString("MMMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language));
            }
        }
        public string SenderName
        {
            // Prefixes "- " to the creator's name. A null CreatedByUser gives just "- ".
            get { return "- " + CreatedByUser; }
        }
        public bool CanBeDeleted
        {
            get
            {
                // A missing type never allows deletion, even for admins.
                if (string.IsNullOrEmpty(ShoutoutType)) return false;
                // "sent" or "received" in any letter case, such as "Received", allows deletion.
                // Any other type falls back to the shared shoutout admin permission.
                return ShoutoutType.ToLower() == "sent" || ShoutoutType.ToLower() == "received" ? true : Util.Instance.AccessPermissions.HasShoutoutsAdminAccess;
            }
        }

        public ImageSource TagImageFile
        {
            // Looks up the tag whose Id equals TagId and uses its lower-cased name as the image
            // key. With no match the chain yields null and "awesome" is used instead. A matched
            // tag with a null Name throws.
            get => (ImageSource)ImageResourceExtension.GetGenericImageSource(AppConstants.ShoutoutTags.Where(e => e.Id == TagId).FirstOrDefault()?.Name.ToLower() ?? "awesome");
        }
    }
}
