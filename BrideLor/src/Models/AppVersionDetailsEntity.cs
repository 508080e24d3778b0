using System;
using System.Linq;
using Newtonsoft.Json;

namespace BrideLor.Models
{
    /// <summary>
    /// This object serves as a wrapper for JSON deserialization with server responses
    /// within the Mobile Metadata domain.
    /// </summary>
    public class AppVersionDetailsEntity
    {
        private const string DefaultLanguage = "en-us";

        /// <summary>
        /// The properties are get-only, so Newtonsoft fills this type through this constructor by
        /// matching parameter names to JSON keys. Renaming a parameter stops that key from binding.
        /// Only language is normalized; the other arguments, including nulls, are stored as passed.
        /// </summary>
        public AppVersionDetailsEntity(
            string language, 
            string appVersionId, 
            string version = "", 
            string platform = "", 
            string releaseNotes = "", 
            bool shouldPromptForUpdate = false, 
            bool isDeprecated = false, 
            DateTimeOffset releaseDate = default(DateTimeOffset),
            string lastUpdate = "")
        {
            // Null, empty or whitespace, for example " ", becomes en-us. Any other value, even
            // "EN", is kept unchanged.
            Language = string.IsNullOrWhiteSpace(language) ? DefaultLanguage : language;
            AppVersionId = appVersionId;
            Version = version;
            Platform = platform;
            ReleaseNotes = releaseNotes;
            ShouldPromptForUpdate = shouldPromptForUpdate;
            IsDeprecated = isDeprecated;
            // When left at its default argument, this is DateTimeOffset.MinValue.
            ReleaseDate = releaseDate;
            LastUpdate = lastUpdate;
        }
        
        /// <summary>
        /// Represents the language code from the server for the representitve content. (i.e. EN, SP...)
        /// </summary>
        public string Language { get; }

        /// <summary>
        /// Represents the Version Identifier from the server
        /// </summary>
        public string AppVersionId { get; }

        /// <summary>
        /// Represents the Version of the AppVersion provided by the server. (i.e. 1.0, 1.02...)
        /// </summary>
        public string Version { get; }

        /// <summary>
        /// Represents the Platform Type of the representative mobile data. (i.e. iOS/Android)
        /// </summary>
        public string Platform { get; }

        /// <summary>
        /// Represents the ReleaseNotes of the AppVersion provided by the server.
        /// </summary>
        public string ReleaseNotes { get; }

        /// <summary>
        /// Flag indicating whether it should or should not prompt the to update the mobile application.
        /// </summary>
        public bool ShouldPromptForUpdate { get; }

        /// <summary>
        /// Flag indicating whether a version has been deprecated on the server.
        /// </summary>
        public bool IsDeprecated { get; }
        
        /// <summary>
        /// The AppVersion release date from the server.
        /// </summary>
        public DateTimeOffset ReleaseDate { get; }

        /// <summary>
        /// The updated date of the appversion.
        /// </summary>
        public string LastUpdate { get; }
    }
}
