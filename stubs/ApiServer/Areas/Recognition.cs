// Stand-in for the app's company news API (mobilecompanyservice articles) and recognition API (mobilerecognitionservice: token, profiles, badges, recognitions).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Serves seed.recognition.json. Company news: the client's articles published by today and not
    /// yet expired, newest first, and one article in full. Recognition: a signed-in employee gets a
    /// recognition token (sent back in the sgToken header) naming their recognition profile; with
    /// it they read the badges, search colleagues of their client, read the feed in offset pages
    /// (everybody, received by a profile, or in a profile's department), give recognitions and
    /// delete those they gave or received (admins any).
    /// </summary>
    public static class RecognitionArea
    {
        const string News = "/mobilecompanyservice/api/v1/articles/clients/{clientId}";
        const string Rec = "/mobilerecognitionservice/api/v1";
        const int MaxMessageLength = 300;
        static readonly Regex ResourceId = new Regex(@"^/api/v/2\.0/(\w+)/(\d+)/$");

        public static void MapRecognition(this WebApplication app, Store store)
        {
            var seed = JsonSerializer.Deserialize<RecognitionSeed>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.recognition.json")), Store.Json);
            store.Recognition = seed;
            foreach (var profile in seed.AccessProfiles)
            {
                if (store.Seed.AccessProfiles.TryGetValue(profile.Key, out var flags))
                {
                    foreach (var flag in profile.Value)
                    {
                        flags[flag.Key] = flag.Value;
                    }
                }
            }
            var now = DateTime.UtcNow;
            foreach (var recognition in seed.Recognitions)
            {
                recognition.Created = now.AddDays(-recognition.CreatedDaysAgo);
            }

            app.MapGet(News + "/articlelist", (HttpRequest request, int clientId) =>
            {
                if (!MayReadNews(store, request, clientId))
                {
                    return Requests.Unauthorized();
                }
                var articles = Published(seed, clientId).Select(a => a.Reply(false)).ToList();
                return Results.Json(articles, Store.Json);
            });

            app.MapGet(News + "/articledetails/{articleId}", (HttpRequest request, int clientId, Guid articleId) =>
            {
                if (!MayReadNews(store, request, clientId))
                {
                    return Requests.Unauthorized();
                }
                var article = Published(seed, clientId).FirstOrDefault(a => a.ArticleId == articleId);
                return article == null ? Requests.Message(404, "No such article.") : Results.Json(article.Reply(true), Store.Json);
            });

            app.MapGet(Rec + "/token/client/{clientId}/employee/{employeeUid}/getauthtoken", (HttpRequest request, int clientId, long employeeUid) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                if (session.ClientId != clientId || session.EmployeeUid != employeeUid || !HasRecognition(store, session))
                {
                    return Requests.Message(403, "The user has no recognition access.");
                }
                var profile = seed.ProfileOf(clientId, employeeUid);
                if (profile == null)
                {
                    return Requests.Message(404, "The employee has no recognition profile.");
                }
                var token = new RecognitionToken
                {
                    Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(20)).ToLowerInvariant(),
                    Session = session,
                    Profile = profile,
                    Expires = DateTime.UtcNow.AddSeconds(seed.TokenLifetimeSeconds),
                };
                lock (store.Sync)
                {
                    seed.Tokens[token.Token] = token;
                }
                return Results.Json(new RecognitionTokenReply
                {
                    Token = token.Token,
                    Expires = token.Expires.ToString("o"),
                    ExpiresIn = seed.TokenLifetimeSeconds,
                    Scopes = "read write",
                }, Store.Json);
            });

            app.MapGet(Rec + "/employees/employeeprofile/{clientId}/{employeeUid}", (HttpRequest request, int clientId, long employeeUid) =>
            {
                var token = FindToken(store, request);
                if (token == null)
                {
                    return Requests.Unauthorized();
                }
                var profile = seed.ProfileOf(clientId, employeeUid);
                if (profile == null || profile.Network != token.Profile.Network)
                {
                    return Requests.Message(404, "No such profile.");
                }
                return Results.Json(profile.Reply(), Store.Json);
            });

            app.MapGet(Rec + "/badges/getbadges", (HttpRequest request) =>
            {
                if (FindToken(store, request) == null)
                {
                    return Requests.Unauthorized();
                }
                var badges = seed.Badges.Select(b => b.Reply()).ToList();
                return Results.Json(new RecognitionPageReply<RecognitionBadgeReply> { Count = badges.Count, Results = badges }, Store.Json);
            });

            app.MapGet(Rec + "/employees/searchemployees", (HttpRequest request) =>
            {
                var token = FindToken(store, request);
                if (token == null)
                {
                    return Requests.Unauthorized();
                }
                var term = request.Query("search").Trim();
                int.TryParse(request.Query("exclude"), out var exclude);
                var found = term.Length < 2 ? new List<RecognitionProfileReply>() : seed.Profiles
                    .Where(p => p.Network == token.Profile.Network && !p.Deactivated && p.Id != exclude && p.Matches(term))
                    .OrderBy(p => p.LastName).ThenBy(p => p.FirstName)
                    .Select(p => p.Reply())
                    .ToList();
                return Results.Json(new RecognitionPageReply<RecognitionProfileReply> { Count = found.Count, Results = found }, Store.Json);
            });

            app.MapGet(Rec + "/recognitions/getrecognitions", (HttpRequest request) =>
            {
                var token = FindToken(store, request);
                if (token == null)
                {
                    return Requests.Unauthorized();
                }
                var limit = int.TryParse(request.Query("limit"), out var l) && l > 0 ? l : 50;
                var offset = int.TryParse(request.Query("offset"), out var o) && o > 0 ? o : 0;
                int? recipient = int.TryParse(request.Query("recipient"), out var r) ? r : null;
                int? context = int.TryParse(request.Query("user_context"), out var c) ? c : null;
                lock (store.Sync)
                {
                    var feed = seed.Recognitions.Where(x => seed.Profile(x.Recipient)?.Network == token.Profile.Network);
                    if (recipient != null)
                    {
                        feed = feed.Where(x => x.Recipient == recipient);
                    }
                    if (context != null)
                    {
                        var department = seed.Profile(context.Value)?.Department;
                        feed = feed.Where(x => seed.Profile(x.Recipient)?.Department == department);
                    }
                    var all = feed.OrderByDescending(x => x.Created).ThenByDescending(x => x.Id).ToList();
                    var page = all.Skip(offset).Take(limit).Select(x => x.Reply(seed)).ToList();
                    var next = offset + limit < all.Count ? offset + limit : (int?)null;
                    return Results.Json(new RecognitionPageReply<RecognitionReply>
                    {
                        Count = all.Count,
                        Next = next == null ? null : $"{request.BaseUrl()}{request.Path}?limit={limit}&offset={next}",
                        Previous = offset > 0 ? $"{request.BaseUrl()}{request.Path}?limit={limit}&offset={Math.Max(0, offset - limit)}" : null,
                        Offset = next?.ToString(),
                        Results = page,
                    }, Store.Json);
                }
            });

            app.MapPost(Rec + "/recognitions/createrecognition", async (HttpRequest request) =>
            {
                var token = FindToken(store, request);
                if (token == null)
                {
                    return Requests.Unauthorized();
                }
                var fields = await Requests.ReadFieldsAsync(request);
                var message = fields.Field("message")?.Trim();
                var badge = seed.Badges.FirstOrDefault(b => b.Id == IdOf(fields.Field("badge"), "recognitionbadges"));
                var recipient = seed.Profile(IdOf(fields.Field("recipient"), "userprofiles"));
                if (string.IsNullOrEmpty(message) || message.Length > MaxMessageLength)
                {
                    return Requests.BadRequest("invalid_message", $"A message of 1 to {MaxMessageLength} characters is required.");
                }
                if (recipient == null || recipient.Deactivated || recipient.Network != token.Profile.Network || recipient.Id == token.Profile.Id)
                {
                    return Requests.BadRequest("invalid_recipient", "The recipient must be an active colleague other than yourself.");
                }
                if (badge == null || !badge.Active || (badge.Departments.Count > 0 && !badge.Departments.Contains(recipient.Department)))
                {
                    return Requests.BadRequest("invalid_badge", "The badge is not available for this recipient.");
                }
                lock (store.Sync)
                {
                    var recognition = new SeedRecognition
                    {
                        Id = seed.Recognitions.Select(x => x.Id).DefaultIfEmpty(9000).Max() + 1,
                        Creator = token.Profile.Id,
                        Recipient = recipient.Id,
                        Badge = badge.Id,
                        Message = message,
                        Created = DateTime.UtcNow,
                    };
                    seed.Recognitions.Add(recognition);
                    return Results.Json(recognition.Reply(seed), Store.Json);
                }
            });

            app.MapDelete(Rec + "/recognitions/deleterecognition/{recognitionId}", (HttpRequest request, int recognitionId) =>
            {
                var token = FindToken(store, request);
                if (token == null)
                {
                    return Requests.Unauthorized();
                }
                lock (store.Sync)
                {
                    var recognition = seed.Recognitions.FirstOrDefault(x => x.Id == recognitionId && seed.Profile(x.Recipient)?.Network == token.Profile.Network);
                    if (recognition == null)
                    {
                        return Requests.Message(404, "No such recognition.");
                    }
                    var me = token.Profile;
                    if (!me.IsAdmin && recognition.Creator != me.Id && recognition.Recipient != me.Id)
                    {
                        return Requests.Message(403, "Only the giver, the recipient or an admin may delete a recognition.");
                    }
                    seed.Recognitions.Remove(recognition);
                    return Results.NoContent();
                }
            });
        }

        static bool MayReadNews(Store store, HttpRequest request, int clientId)
        {
            var session = store.FindSession(request);
            if (session == null || session.ClientId != clientId)
            {
                return false;
            }
            var access = store.AccessOf(session.User, clientId);
            return access != null && access.TryGetValue("HasViewCompanyCommunications", out var allowed) && allowed;
        }

        static bool HasRecognition(Store store, Session session)
        {
            var access = store.AccessOf(session.User, session.ClientId) ?? new Dictionary<string, bool>();
            return new[] { "HasRecognitionAdminAccess", "HasRecognitionManagerAccess", "HasRecognitionEmployeeAccess" }
                .Any(f => access.TryGetValue(f, out var allowed) && allowed);
        }

        /// <summary>
        /// The live recognition token of the request's sgToken header, issued under the request's
        /// own (live) session; else null.
        /// </summary>
        static RecognitionToken FindToken(Store store, HttpRequest request)
        {
            var session = store.FindSession(request);
            var header = request.Headers["sgToken"].ToString();
            if (session == null || string.IsNullOrEmpty(header))
            {
                return null;
            }
            lock (store.Sync)
            {
                return store.Recognition.Tokens.TryGetValue(header, out var token) && token.Expires > DateTime.UtcNow
                       && token.Session.User == session.User && token.Session.ClientId == session.ClientId ? token : null;
            }
        }

        static IEnumerable<SeedArticle> Published(RecognitionSeed seed, int clientId)
        {
            return seed.Articles.Where(a => a.ClientId == clientId && a.PublishedDaysAgo >= 0 && (a.ExpiresInDays == null || a.ExpiresInDays > 0))
                                .OrderBy(a => a.PublishedDaysAgo);
        }

        /// <summary>
        /// The id in a resource path the app sends ("/api/v/2.0/userprofiles/401/"), or 0.
        /// </summary>
        static int IdOf(string path, string kind)
        {
            var match = ResourceId.Match(path ?? "");
            return match.Success && match.Groups[1].Value == kind ? int.Parse(match.Groups[2].Value) : 0;
        }
    }

    public partial class Store
    {
        public RecognitionSeed Recognition { get; set; }
    }

    public class RecognitionSeed
    {
        public Dictionary<string, Dictionary<string, bool>> AccessProfiles { get; set; } = new Dictionary<string, Dictionary<string, bool>>();
        public int TokenLifetimeSeconds { get; set; } = 1200;
        public List<SeedArticle> Articles { get; set; } = new List<SeedArticle>();
        public List<SeedRecognitionProfile> Profiles { get; set; } = new List<SeedRecognitionProfile>();
        public List<SeedRecognitionBadge> Badges { get; set; } = new List<SeedRecognitionBadge>();
        public List<SeedRecognition> Recognitions { get; set; } = new List<SeedRecognition>();

        [JsonIgnore]
        public Dictionary<string, RecognitionToken> Tokens { get; } = new Dictionary<string, RecognitionToken>();

        public SeedRecognitionProfile Profile(int id)
        {
            return Profiles.FirstOrDefault(p => p.Id == id);
        }

        public SeedRecognitionProfile ProfileOf(int clientId, long employeeUid)
        {
            return Profiles.FirstOrDefault(p => p.ClientId == clientId && p.EmployeeUid == employeeUid);
        }
    }

    public class RecognitionToken
    {
        public string Token { get; set; }
        public Session Session { get; set; }
        public SeedRecognitionProfile Profile { get; set; }
        public DateTime Expires { get; set; }
    }

    public class SeedArticle
    {
        public int ClientId { get; set; }
        public Guid ArticleId { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }

        /// <summary>
        /// Negative: not published yet.
        /// </summary>
        public int PublishedDaysAgo { get; set; }

        /// <summary>
        /// Days left before the article comes down (0 or less: expired); null: never.
        /// </summary>
        public int? ExpiresInDays { get; set; }

        public List<string> Attachments { get; set; } = new List<string>();

        public ArticleReply Reply(bool full)
        {
            return new ArticleReply
            {
                ArticleId = ArticleId,
                Title = Title,
                Body = full ? Body : null,
                PublishDates = new ArticleDatesReply
                {
                    StartDate = DateTime.Today.AddDays(-PublishedDaysAgo),
                    EndDate = ExpiresInDays == null ? null : DateTime.Today.AddDays(ExpiresInDays.Value),
                },
                Attachments = full ? Attachments.Select(f => new ArticleAttachmentReply { FileName = f }).ToList() : null,
            };
        }
    }

    public class SeedRecognitionProfile
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Department { get; set; }
        public string Position { get; set; }
        public bool IsManager { get; set; }
        public bool IsAdmin { get; set; }
        public bool Deactivated { get; set; }

        public string Network => "client-" + ClientId;

        public bool Matches(string term)
        {
            return (FirstName + " " + LastName).Contains(term, StringComparison.OrdinalIgnoreCase)
                || (LastName + " " + FirstName).Contains(term, StringComparison.OrdinalIgnoreCase);
        }

        public RecognitionProfileReply Reply()
        {
            var username = (FirstName + "." + LastName).ToLowerInvariant();
            return new RecognitionProfileReply
            {
                Url = $"/api/v/2.0/userprofiles/{Id}/",
                Id = Id,
                User = new RecognitionUserReply { Id = Id, Username = username, FirstName = FirstName, LastName = LastName, Email = username + "@example.com", IsActive = !Deactivated },
                Network = Network,
                Activated = !Deactivated,
                IsManager = IsManager,
                IsAdmin = IsAdmin,
                Username = username,
                Position = Position,
                EmployeeId = EmployeeUid.ToString(),
            };
        }
    }

    public class SeedRecognitionBadge
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Active { get; set; }
        public List<string> Departments { get; set; } = new List<string>();

        public RecognitionBadgeReply Reply()
        {
            return new RecognitionBadgeReply { Url = $"/api/v/2.0/recognitionbadges/{Id}/", Id = Id, Name = Name, Description = Description, Active = Active, Departments = Departments };
        }
    }

    public class SeedRecognition
    {
        public int Id { get; set; }
        public int Creator { get; set; }
        public int Recipient { get; set; }
        public int Badge { get; set; }
        public string Message { get; set; }
        public int CreatedDaysAgo { get; set; }

        [JsonIgnore]
        public DateTime Created { get; set; }

        public RecognitionReply Reply(RecognitionSeed seed)
        {
            return new RecognitionReply
            {
                Url = $"/api/v/2.0/recognitions/{Id}/",
                Id = Id,
                Badge = $"/api/v/2.0/recognitionbadges/{Badge}/",
                Creator = seed.Profile(Creator)?.Reply(),
                Recipient = seed.Profile(Recipient)?.Reply(),
                Created = Created,
                Message = Message,
                Metadata = new RecognitionMetadataReply(),
            };
        }
    }

    public class ArticleReply
    {
        [JsonPropertyName("articleId")] public Guid ArticleId { get; set; }
        [JsonPropertyName("title")] public string Title { get; set; }
        [JsonPropertyName("body")] public string Body { get; set; }
        [JsonPropertyName("imageUrl")] public string ImageUrl { get; set; }
        [JsonPropertyName("publishDates")] public ArticleDatesReply PublishDates { get; set; }
        [JsonPropertyName("attachments")] public List<ArticleAttachmentReply> Attachments { get; set; }
    }

    public class ArticleDatesReply
    {
        [JsonPropertyName("startDate")] public DateTime StartDate { get; set; }
        [JsonPropertyName("endDate")] public DateTime? EndDate { get; set; }
    }

    public class ArticleAttachmentReply
    {
        [JsonPropertyName("fileName")] public string FileName { get; set; }
    }

    public class RecognitionTokenReply
    {
        [JsonPropertyName("token")] public string Token { get; set; }
        [JsonPropertyName("expires")] public string Expires { get; set; }
        [JsonPropertyName("expires_in")] public int ExpiresIn { get; set; }
        [JsonPropertyName("scopes")] public string Scopes { get; set; }
    }

    public class RecognitionPageReply<T>
    {
        [JsonPropertyName("count")] public int Count { get; set; }
        [JsonPropertyName("next")] public string Next { get; set; }
        [JsonPropertyName("previous")] public string Previous { get; set; }
        [JsonPropertyName("offset")] public string Offset { get; set; }
        [JsonPropertyName("results")] public List<T> Results { get; set; }
    }

    public class RecognitionProfileReply
    {
        [JsonPropertyName("url")] public string Url { get; set; }
        [JsonPropertyName("id")] public int Id { get; set; }
        [JsonPropertyName("user")] public RecognitionUserReply User { get; set; }
        [JsonPropertyName("network")] public string Network { get; set; }
        [JsonPropertyName("profile_image_url")] public string ProfileImageUrl { get; set; }
        [JsonPropertyName("activated")] public bool Activated { get; set; }
        [JsonPropertyName("is_manager")] public bool IsManager { get; set; }
        [JsonPropertyName("is_admin")] public bool IsAdmin { get; set; }
        [JsonPropertyName("username")] public string Username { get; set; }
        [JsonPropertyName("position")] public string Position { get; set; }
        [JsonPropertyName("employee_id")] public string EmployeeId { get; set; }
    }

    public class RecognitionUserReply
    {
        [JsonPropertyName("id")] public int Id { get; set; }
        [JsonPropertyName("username")] public string Username { get; set; }
        [JsonPropertyName("first_name")] public string FirstName { get; set; }
        [JsonPropertyName("last_name")] public string LastName { get; set; }
        [JsonPropertyName("email")] public string Email { get; set; }
        [JsonPropertyName("is_active")] public bool IsActive { get; set; }
    }

    public class RecognitionBadgeReply
    {
        [JsonPropertyName("url")] public string Url { get; set; }
        [JsonPropertyName("id")] public int Id { get; set; }
        [JsonPropertyName("departments")] public List<string> Departments { get; set; }
        [JsonPropertyName("badge_image_url")] public string BadgeImageUrl { get; set; }
        [JsonPropertyName("name")] public string Name { get; set; }
        [JsonPropertyName("description")] public string Description { get; set; }
        [JsonPropertyName("active")] public bool Active { get; set; }
    }

    public class RecognitionReply
    {
        [JsonPropertyName("url")] public string Url { get; set; }
        [JsonPropertyName("id")] public int Id { get; set; }
        [JsonPropertyName("badge")] public string Badge { get; set; }
        [JsonPropertyName("creator")] public RecognitionProfileReply Creator { get; set; }
        [JsonPropertyName("recipient")] public RecognitionProfileReply Recipient { get; set; }
        [JsonPropertyName("created")] public DateTime Created { get; set; }
        [JsonPropertyName("message")] public string Message { get; set; }
        [JsonPropertyName("quiet")] public bool Quiet { get; set; }
        [JsonPropertyName("metadata")] public RecognitionMetadataReply Metadata { get; set; }
    }

    public class RecognitionMetadataReply
    {
        [JsonPropertyName("replies")] public int Replies { get; set; }
        [JsonPropertyName("likes")] public int Likes { get; set; }
    }
}
