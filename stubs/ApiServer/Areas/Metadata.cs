// Stand-in for the app's metadata service (mobileMetadataService): app update and announcement check.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Compares the app version sent with the seeded latest and minimum versions, and returns the
    /// seeded announcements in the request's language that have not ended.
    /// </summary>
    public static class MetadataArea
    {
        public static void MapMetadata(this WebApplication app, Store store)
        {
            app.MapPost("/mobileMetadataService/api/v1/update", async (HttpRequest request) =>
            {
                var fields = await Requests.ReadFieldsAsync(request);
                var metadata = store.Seed.Metadata;
                var version = VersionNumber(fields.Field("AppVersion"));
                var language = string.IsNullOrWhiteSpace(fields.Field("Language")) ? "en-us" : fields.Field("Language");

                var announcements = metadata.Announcements
                    .Where(a => string.Equals(a.Language, language, StringComparison.OrdinalIgnoreCase) && a.DateEnd >= DateTimeOffset.UtcNow)
                    .ToList();

                return Results.Json(new MetadataReply
                {
                    UsersAppVersionDeprecated = version < VersionNumber(metadata.MinimumAppVersion),
                    PromptForNewVersionUpdate = VersionNumber(metadata.LatestAppVersion) > version,
                    LatestAppVersion = metadata.LatestAppVersion,
                    HasAnnouncements = announcements.Count > 0,
                    Announcements = announcements,
                    HasDictionaryUpdates = false,
                }, Store.Json);
            });
        }

        /// <summary>
        /// "5.4.1" gives 50401, as the app's AppVersionUtil reads versions; a "_build" suffix is ignored.
        /// </summary>
        static int VersionNumber(string version)
        {
            var parts = (version ?? "").Split('_')[0].Split('.');
            var number = 0;
            for (var i = 0; i < 3; i++)
            {
                int.TryParse(i < parts.Length ? parts[i] : "0", out var part);
                number = number * 100 + part;
            }
            return number;
        }
    }

    public partial class SeedData
    {
        public SeedMetadata Metadata { get; set; } = new SeedMetadata();
    }

    public class SeedMetadata
    {
        public string LatestAppVersion { get; set; } = "1.0";
        public string MinimumAppVersion { get; set; } = "1.0";
        public List<SeedAnnouncement> Announcements { get; set; } = new List<SeedAnnouncement>();
    }

    /// <summary>
    /// Seeded and replied as is, under the app's AnnouncementEntity constructor names.
    /// </summary>
    public class SeedAnnouncement
    {
        [JsonPropertyName("announcementId")]
        public string AnnouncementId { get; set; }

        [JsonPropertyName("language")]
        public string Language { get; set; } = "en-us";

        [JsonPropertyName("announcementTitle")]
        public string AnnouncementTitle { get; set; }

        [JsonPropertyName("announcementText")]
        public string AnnouncementText { get; set; }

        [JsonPropertyName("isBlocking")]
        public bool IsBlocking { get; set; }

        [JsonPropertyName("dateStart")]
        public DateTimeOffset DateStart { get; set; }

        [JsonPropertyName("dateEnd")]
        public DateTimeOffset DateEnd { get; set; }

        [JsonPropertyName("lastUpdate")]
        public string LastUpdate { get; set; }
    }

    public class MetadataReply
    {
        [JsonPropertyName("usersAppVersionDeprecated")]
        public bool UsersAppVersionDeprecated { get; set; }

        [JsonPropertyName("hasAnnouncements")]
        public bool HasAnnouncements { get; set; }

        [JsonPropertyName("promptForNewVersionUpdate")]
        public bool PromptForNewVersionUpdate { get; set; }

        [JsonPropertyName("hasDictionaryUpdates")]
        public bool HasDictionaryUpdates { get; set; }

        [JsonPropertyName("announcements")]
        public List<SeedAnnouncement> Announcements { get; set; }

        [JsonPropertyName("latestAppVersion")]
        public string LatestAppVersion { get; set; }
    }
}
