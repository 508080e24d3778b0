/*
 * Recognition record read from JSON, with computed members for display. A badge id is parsed from
 * the Badge URL, and the creation time becomes a relative date label. The message is quoted once
 * the record has an id. Delete permission is checked against the shared
 * Util.Instance.RecognitionUserProfile.
 */
using Newtonsoft.Json;
using BrideLor.Helpers;
using System;
using System.Globalization;
using System.Linq;
using static Xamarin.Essentials.Platform;

namespace BrideLor.Models.Recognition
{
    public class RecognitionModel
    {
        private string _message;

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("badge")]
        public string Badge { get; set; }

        /// <summary>
        /// Splits the badge URL on '/' and takes the second-to-last segment. For example,
        /// ".../badges/12/" gives a final empty segment, so element 1 of the reversed segments is
        /// "12", which gives 12. The URL needs that trailing slash, or a non-numeric segment
        /// reaches Convert.ToInt32 and it throws.
        /// </summary>
        public int BadgeId => Convert.ToInt32(Badge.Split('/').Reverse().ElementAt(1));

        public string BadgeImageUrl { get; set; }

        public string BadgeName { get; set; }

        [JsonProperty("creator")]
        public UserProfile Creator { get; set; }

        [JsonProperty("recipient")]
        public UserProfile Recipient { get; set; }

        [JsonProperty("created")]
        public DateTime Created { get; set; }

        public string DateDisplay
        {
            get
            {
                // Compares local calendar dates, not elapsed time. A difference of 0 gives the
                // trimmed Today label and 1 gives Yesterday. Anything else, including a future
                // date, gives a month-name date formatted in the app's language culture.
                var daysDifference = (DateTime.UtcNow.ToLocalTime().Date - Created.ToLocalTime().Date).Days;
                if (daysDifference == 0) return ResourceHandler.GetPropertyValue("lblToday").Trim();
                if (daysDifference == 1) return ResourceHandler.GetPropertyValue("lblYesterday");
                return Created.ToLocalTime().ToString("MMMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language));
            }
        }

        [JsonProperty("recognition_url")]
        public string RecognitionUrl { get; set; }

        [JsonProperty("message")]
        public string Message
        {
            // Id 0 returns the raw text, and any other id wraps it in double quotes. Json.NET
            // serializes through this getter, so a record with a non-zero id would be written out
            // with the quotes included.
            get => Id == 0 ? _message : $"\"{_message}\"";
            set => _message = value;
        }

        [JsonProperty("quiet")]
        public bool Quiet { get; set; }

        [JsonProperty("facebook_shared_datetime")]
        public string FacebookSharedDatetime { get; set; }

        [JsonProperty("twitter_shared_datetime")]
        public string TwitterSharedDatetime { get; set; }

        [JsonProperty("linkedin_shared_datetime")]
        public string LinkedinSharedDatetime { get; set; }

        public bool CanBeDeleted
        {
            get
            {
                if (Util.Instance.RecognitionUserProfile.IsAdmin) return true;
                // Admins can always delete. Other users can delete only as creator or recipient,
                // which requires Creator and Recipient to be non-null here.
                if (Util.Instance.RecognitionUserProfile.Id == Creator.Id || Util.Instance.RecognitionUserProfile.Id == Recipient.Id) return true;
                return false;
            }
        }

        [JsonProperty("metadata")]
        public Metadata Metadata { get; set; }
    }

    /// <summary>
    /// Reply and like counts attached to a recognition.
    /// </summary>
    public class Metadata
    {
        [JsonProperty("replies")]
        public int Replies { get; set; }

        [JsonProperty("likes")]
        public int Likes { get; set; }
    }
}
