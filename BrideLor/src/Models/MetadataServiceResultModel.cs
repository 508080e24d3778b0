using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor.Models
{
	/// <summary>
	/// The flags are non-nullable and read false when they are missing from the response.
	/// </summary>
	public class MetadataServiceResultModel
	{
	    /// <summary>
	    /// True when the user's app version has been deprecated.
	    /// </summary>
	    [JsonProperty("usersAppVersionDeprecated")]
		public bool UsersAppVersionDeprecated { get; set; }

        /// <summary>
        /// True when there are user announcements the user should be prompted about.
        /// </summary>
        [JsonProperty("hasAnnouncements")]
	    public bool HasAnnouncements { get; set; }

        /// <summary>
        /// True when this is a new version of the app and the future version is available in the app store.  
        /// This tells the user that there is new version available and prompts them to update.
        /// </summary>
        [JsonProperty("promptForNewVersionUpdate")]
		public bool PromptForNewVersionUpdate { get; set; }

        /// <summary>
        /// True when there are Dictionary updates
        /// </summary>
        [JsonProperty("hasDictionaryUpdates")]
	    public bool HasDictionaryUpdates { get; set; }

        /// <summary>
        /// Newtonsoft builds each entry through the AnnouncementEntity constructor, because its
        /// properties have no setters. The list is null when the key is absent.
        /// </summary>
        [JsonProperty("announcements")]
	    public List<AnnouncementEntity> Announcements { get; set; }

        [JsonProperty("dictionaryUpdates")]
        public DictionaryResponse DictionaryUpdates { get; set; }

        /// <summary>
        /// The current deployed release version available in the platform stores from the service
        /// </summary>
        [JsonProperty("latestAppVersion")]
        public string LatestAppVersion { get; set; }
	}
}
