// Stand-in for the app's push notification preferences API (mobileinfrastructureservice Registration) and its feedback API (mobileMetadataService submitfeedback).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Each user's choice per seeded message type (on until turned off), read in the requested
    /// language and changed one at a time or all at once; feedback ideas are stored as sent.
    /// </summary>
    public static class SettingsArea
    {
        const string Registration = "/mobileinfrastructureservice/api/Registration/v2_2";

        public static void MapSettings(this WebApplication app, Store store)
        {
            var messageTypes = JsonSerializer.Deserialize<List<SeedMessageType>>(
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.settings.json")), Store.Json);

            app.MapGet(Registration + "/GetNotificationPreferences", (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var language = string.IsNullOrWhiteSpace(request.Query("language")) ? "en-us" : request.Query("language").ToLowerInvariant();
                var spanish = language == "es-mx";
                lock (store.Sync)
                {
                    var turnedOff = store.TurnedOffFor(session.User.UserId);
                    return Results.Json(new PreferencesReply
                    {
                        UserId = session.User.UserId,
                        Language = language,
                        Notifications = messageTypes.Select(m => new PreferenceReply
                        {
                            Id = m.Id,
                            MessageKey = m.MessageKey,
                            Category = m.Category,
                            Text = spanish ? m.TextSp : m.Text,
                            HelpText = spanish ? m.HelpTextSp : m.HelpText,
                            AllowNotification = !turnedOff.Contains(m.MessageKey),
                        }).ToList(),
                    }, Store.Json);
                }
            });

            app.MapPost(Registration + "/UpdateNotificationPreferences", (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var userId = request.Query("userId");
                var turnOn = request.Query("turnOnNotifications");
                if (userId != session.User.UserId)
                {
                    return Requests.Message(403, "The preferences of another user cannot be changed.");
                }
                if (!bool.TryParse(turnOn, out var on))
                {
                    return Requests.BadRequest("invalid_request", "turnOnNotifications must be true or false.");
                }
                lock (store.Sync)
                {
                    var turnedOff = store.TurnedOffFor(userId);
                    turnedOff.Clear();
                    if (!on)
                    {
                        turnedOff.UnionWith(messageTypes.Select(m => m.MessageKey));
                    }
                }
                return Results.Json(true, Store.Json);
            });

            app.MapPost(Registration + "/UpdateNotificationPreferencesByMessageName", (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                if (request.Query("userId") != session.User.UserId)
                {
                    return Requests.Message(403, "The preferences of another user cannot be changed.");
                }
                var messageName = request.Query("messageName");
                if (!messageTypes.Any(m => m.MessageKey == messageName))
                {
                    return Requests.Message(404, "No message type is named " + messageName + ".");
                }
                if (!bool.TryParse(request.Query("turnNotificationOn"), out var on))
                {
                    return Requests.BadRequest("invalid_request", "turnNotificationOn must be true or false.");
                }
                lock (store.Sync)
                {
                    var turnedOff = store.TurnedOffFor(session.User.UserId);
                    if (on)
                    {
                        turnedOff.Remove(messageName);
                    }
                    else
                    {
                        turnedOff.Add(messageName);
                    }
                }
                return Results.Json(true, Store.Json);
            });

            app.MapPost("/mobileMetadataService/api/v1/submitfeedback", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var fields = await Requests.ReadFieldsAsync(request);
                var idea = string.IsNullOrEmpty(fields.Field("idea")) ? null : JsonSerializer.Deserialize<FeedbackIdea>(fields.Field("idea"), Store.Json);
                if (idea == null || string.IsNullOrWhiteSpace(idea.Name) || string.IsNullOrWhiteSpace(idea.Description))
                {
                    return Requests.BadRequest("invalid_request", "An idea needs a title and a description.");
                }
                idea.Username = session.User.Username;
                lock (store.Sync)
                {
                    store.Feedback.Add(idea);
                }
                Store.LastFeedback = idea;
                return Results.Ok();
            });
        }
    }

    public partial class Store
    {
        /// <summary>
        /// Message keys each user (by UserId) has turned off.
        /// </summary>
        public Dictionary<string, HashSet<string>> TurnedOffNotifications { get; } = new Dictionary<string, HashSet<string>>();

        public List<FeedbackIdea> Feedback { get; } = new List<FeedbackIdea>();

        /// <summary>
        /// The last feedback idea stored, for tests running the server in-process.
        /// </summary>
        public static FeedbackIdea LastFeedback { get; set; }

        /// <summary>
        /// The user's turned-off set, created empty on first use. Call under Sync.
        /// </summary>
        public HashSet<string> TurnedOffFor(string userId)
        {
            if (!TurnedOffNotifications.TryGetValue(userId, out var set))
            {
                set = new HashSet<string>();
                TurnedOffNotifications[userId] = set;
            }
            return set;
        }
    }

    /// <summary>
    /// A push message type: its key, the string-table key of its category and its texts.
    /// </summary>
    public class SeedMessageType
    {
        public int Id { get; set; }
        public string MessageKey { get; set; }
        public string Category { get; set; }
        public string Text { get; set; }
        public string TextSp { get; set; }
        public string HelpText { get; set; }
        public string HelpTextSp { get; set; }
    }

    public class PreferencesReply
    {
        [JsonPropertyName("userId")]
        public string UserId { get; set; }

        [JsonPropertyName("language")]
        public string Language { get; set; }

        [JsonPropertyName("notifications")]
        public List<PreferenceReply> Notifications { get; set; }
    }

    public class PreferenceReply
    {
        [JsonPropertyName("messageKey")]
        public string MessageKey { get; set; }

        [JsonPropertyName("allowNotification")]
        public bool AllowNotification { get; set; }

        [JsonPropertyName("category")]
        public string Category { get; set; }

        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("text")]
        public string Text { get; set; }

        [JsonPropertyName("helpText")]
        public string HelpText { get; set; }
    }

    /// <summary>
    /// A feedback idea as the app's FeedbackModel sends it, and who sent it.
    /// </summary>
    public class FeedbackIdea
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        [JsonPropertyName("created_by")]
        public string CreatedBy { get; set; }

        [JsonPropertyName("tags")]
        public string Tags { get; set; }

        public string Username { get; set; }
    }
}
