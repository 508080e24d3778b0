using System;
using System.Linq;
using Newtonsoft.Json;

namespace BrideLor.Models
{
    /// <summary>
    /// This object serves as a wrapper for JSON deserialization with server responses
    /// within the Mobile Metadata domain.
    /// </summary>
    public class AnnouncementEntity
    {
        private const string DefaultLanguage = "en-us";

        /// <summary>
        /// The properties are get-only, so Newtonsoft fills this type through this constructor by
        /// matching parameter names to JSON keys. Renaming a parameter stops that key from binding.
        /// Only language is normalized; the other arguments are stored as passed.
        /// </summary>
        public AnnouncementEntity(
            string language, 
            string announcementId,
            string announcementTitle = "", 
            string announcementText = "", 
            bool isBlocking = false,
            DateTimeOffset dateStart = default(DateTimeOffset), 
            DateTimeOffset dateEnd = default(DateTimeOffset),
            string lastUpdate = "")
        {
            // Null, empty or whitespace becomes en-us. Any other value is kept as given.
            Language = string.IsNullOrWhiteSpace(language) ? DefaultLanguage : language;
            // Both dates default to DateTimeOffset.MinValue. The constructor does not check that
            // DateEnd falls after DateStart.
            DateStart = dateStart;
            DateEnd = dateEnd;
            AnnouncementId = announcementId;
            AnnouncementTitle = announcementTitle;
            AnnouncementText = announcementText;
            IsBlocking = isBlocking;
            LastUpdate = lastUpdate;
        }
        /// <summary>
        /// Represents the language code from the server for the representitve content. (i.e. en-us, sp...)
        /// </summary>
        public string Language { get;  }

        /// <summary>
        /// Represents the Announcement Identifier from the server
        /// </summary>
        public string AnnouncementId { get; }

        /// <summary>
        /// The message title represents the unique Announcement title sent by the server.
        /// </summary>
        public string AnnouncementTitle { get; }

        /// <summary>
        /// The message content represents the unique Announcement content sent by the server.
        /// </summary>
        public string AnnouncementText { get; }

        /// <summary>
        /// Represents if an announcement has been targeted to block the user's access to the mobile application.
        /// </summary>
        public bool IsBlocking { get;  }

        /// <summary>
        /// Represents the start date of the Announcement and when to start exposing it to the mobile user.
        /// </summary>
        public DateTimeOffset DateStart { get;  }

        /// <summary>
        /// Represents the end date of the Announcement and when to end exposing it to the mobile user.
        /// </summary>
        public DateTimeOffset DateEnd { get; }

        /// <summary>
        /// The updated date of the announcement.
        /// </summary>
        public string LastUpdate { get; }
    }
}
