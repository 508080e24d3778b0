// Stand-in for the app's sign-in API (mobileinfrastructureservice): password, fingerprint, MFA and SSO sign-in, token refresh, client switch.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Sign-in always answers 200 with an AuthResult (IsSuccess, or ErrorResponse with a
    /// MeaningfulErrorCodes value; RequiredMFA with the MFA details as JSON text), which is what
    /// the app's LoginViewModel reads. Access tokens are handed out rotated (Store.Encrypt).
    /// </summary>
    public static class AuthArea
    {
        const string Infra = "/mobileinfrastructureservice/api";

        public static void MapAuth(this WebApplication app, Store store)
        {
            Store.Current = store;

            app.MapGet(Infra + "/v3/GetSSOIdentityProvider", (HttpRequest request) =>
            {
                var user = store.FindUser(request.Query("username"));
                if (user == null || !user.Sso)
                {
                    return Results.Json(new SsoProviderReply { IsSingleSignOn = false }, Store.Json);
                }
                return Results.Json(new SsoProviderReply
                {
                    IsSingleSignOn = true,
                    Url = request.BaseUrl() + "/sso/login?username=" + WebUtility.UrlEncode(user.Username),
                    Callbacks = new[] { "/sso/callback" },
                }, Store.Json);
            });

            app.MapPost(Infra + "/v2_2/Authenticate", async (HttpRequest request) =>
            {
                var fields = await Requests.ReadFieldsAsync(request);
                if (fields.Field("grant_type") != "password")
                {
                    return Requests.BadRequest("unsupported_grant_type", "The grant type is not supported.");
                }
                var preferredClientId = fields.IntField("clientId");

                // isPasswordAuthenticate=false is the fingerprint sign-in: the stored refresh token
                // stands for the password, and no second factor is asked.
                if (bool.TryParse(request.Query("isPasswordAuthenticate"), out var isPassword) && !isPassword)
                {
                    var grant = store.FindGrant(fields.Field("refresh_token"));
                    var username = fields.Field("username");
                    if (grant == null || (!string.IsNullOrEmpty(username) && store.FindUser(username) != grant.User))
                    {
                        return Refused("LoginInfoInvalid");
                    }
                    return SignIn(store, request, grant.User, preferredClientId);
                }

                var user = store.FindUser(fields.Field("username"));
                var password = fields.Field("password");
                if (string.IsNullOrWhiteSpace(fields.Field("username")) || string.IsNullOrEmpty(password))
                {
                    return Refused("LoginInfoBlank");
                }
                if (user == null || user.Password != password)
                {
                    return Refused("LoginInfoInvalid");
                }
                if (user.Sso)
                {
                    return Refused("SsoLoginRequired");
                }
                if (user.Mfa != null)
                {
                    // A device that passed the second factor sends that session id back and is
                    // not asked again.
                    var remembered = store.FindMfaSession(fields.Field("sessionId"));
                    if (remembered == null || !remembered.Verified || remembered.User != user)
                    {
                        if (!string.IsNullOrEmpty(user.SignInError))
                        {
                            return Refused(user.SignInError);
                        }
                        return MfaRequired(store.CreateMfaSession(user, preferredClientId));
                    }
                }
                return SignIn(store, request, user, preferredClientId);
            });

            app.MapPost(Infra + "/v2_2/MFA/SendChallenge", (HttpRequest request) =>
            {
                var mfa = store.FindMfaSession(request.Query("sessionId"));
                if (mfa == null || mfa.Verified)
                {
                    return Requests.BadRequest("invalid_request", "The MFA session is not valid.");
                }
                var choice = request.Query("choice");
                int.TryParse(request.Query("phoneNumberId"), out var phoneNumberId);
                var phone = mfa.User.Mfa.Phones.FirstOrDefault(p => p.PhoneNumberId == phoneNumberId);
                string target = null;
                if (string.Equals(choice, "Email", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(mfa.User.Mfa.Email))
                {
                    target = mfa.User.Mfa.Email;
                }
                else if ((string.Equals(choice, "SMS", StringComparison.OrdinalIgnoreCase) && phone != null && phone.EnableText)
                    || (string.Equals(choice, "VOICE", StringComparison.OrdinalIgnoreCase) && phone != null && phone.EnableVoice))
                {
                    target = phone.PhoneNumber;
                }
                if (target == null)
                {
                    return Requests.BadRequest("invalid_request", "The delivery method is not available.");
                }

                // This endpoint does not deliver the code: it draws six digits, writes them to the
                // server's console and keeps them in Store.LastMfaCode, so the chosen email or
                // phone only appears in the log line. A real send-challenge service would deliver
                // the code to that address or number.
                var code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
                lock (store.Sync)
                {
                    mfa.Code = code;
                }
                Store.LastMfaCode = code;
                Console.WriteLine($"MFA code for {mfa.User.Username} ({choice} to {target}): {code}");
                return Results.Json(true, Store.Json);
            });

            // The code comes in the form body, never in the URL.
            app.MapPost(Infra + "/v2_2/MFA/Challenge", async (HttpRequest request) =>
            {
                var fields = await Requests.ReadFieldsAsync(request);
                var mfa = store.FindMfaSession(request.Query("sessionId"));
                if (mfa == null || mfa.Verified)
                {
                    return Requests.BadRequest("invalid_grant", "The MFA session is not valid.");
                }
                lock (store.Sync)
                {
                    // No authenticator-app secrets are seeded, so only a sent code can match.
                    var challengeCode = fields.Field("challengeCode");
                    if (mfa.Code == null || mfa.Code != challengeCode)
                    {
                        // No error code: the app shows its own "invalid code" message.
                        return Results.Json(new AuthResultReply
                        {
                            ErrorResponse = new AuthErrorReply { Error = "invalid_grant", ErrorDescription = "The code is not valid." },
                        }, Store.Json);
                    }
                    mfa.Code = null;
                    mfa.Verified = true;
                }
                return SignIn(store, request, mfa.User, mfa.PreferredClientId);
            });

            app.MapPost(Infra + "/v2_2/RefreshToken", async (HttpRequest request) =>
            {
                var fields = await Requests.ReadFieldsAsync(request);
                if (fields.Field("grant_type") != "refresh_token")
                {
                    return Requests.BadRequest("unsupported_grant_type", "The grant type is not supported.");
                }
                var grant = store.FindGrant(fields.Field("refresh_token"));
                if (grant == null)
                {
                    return Requests.BadRequest("invalid_grant", "The refresh token is invalid or has expired.");
                }
                var clientId = fields.IntField("clientId");
                if (grant.User.Clients.Any(m => m.ClientId == clientId))
                {
                    grant.ClientId = clientId;
                }
                Interlocked.Increment(ref store.Refreshes);
                return Results.Json(Token(store.CreateSession(grant), true), Store.Json);
            });

            // Finishes an SSO sign-in: the Bearer is the SSO page's access token, the refresh token
            // must be the one issued with it.
            app.MapPost(Infra + "/v2_2/GetAuthorizedUserInfo", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var fields = await Requests.ReadFieldsAsync(request);
                var grant = store.FindGrant(fields.Field("refreshToken"));
                if (grant == null || grant != session.Grant)
                {
                    return Refused("LoginInfoInvalid");
                }
                grant.ClientId = store.ChooseClient(grant.User, fields.IntField("clientId"));
                return Results.Json(Success(store, request, store.CreateSession(grant)), Store.Json);
            });

            app.MapPost(Infra + "/v2_2/ExchangeAccessToken", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                var fields = await Requests.ReadFieldsAsync(request);
                var grant = store.FindGrant(fields.Field("RefreshToken"));
                if (grant == null || grant.User != session.User)
                {
                    return Requests.BadRequest("invalid_grant", "The refresh token is invalid or has expired.");
                }
                var targetClientId = fields.IntField("TargetClientId");
                if (store.AccessOf(session.User, targetClientId) == null)
                {
                    return Requests.BadRequest("invalid_request", "The user has no access to client " + targetClientId + ".");
                }
                var newGrant = store.CreateGrant(session.User, targetClientId);
                return Results.Json(Success(store, request, store.CreateSession(newGrant)), Store.Json);
            });

            // The manager's flags toward one employee of that client: each asked flag the manager
            // holds; for someone outside his team (whom managing employees reaches), only that one.
            app.MapPost(Infra + "/v2_2/HasEmployeeAccess", async (HttpRequest request) =>
            {
                var session = store.FindSession(request);
                if (session == null)
                {
                    return Requests.Unauthorized();
                }
                int.TryParse(request.Query("clientId"), out var clientId);
                long.TryParse(request.Query("employeeUId"), out var employeeUid);
                var access = store.AccessOf(session.User, clientId);
                if (access == null)
                {
                    return Requests.Message(403, "The user has no access to this client.");
                }
                if (!store.People.Directory.Any(e => e.ClientId == clientId && e.EmployeeUid == employeeUid))
                {
                    return Requests.Message(404, "The employee was not found.");
                }
                var team = store.Manages(session, employeeUid);
                if (!team && !access.GetValueOrDefault("HasManageEmployees"))
                {
                    return Requests.Message(403, "The employee is not in your team.");
                }
                var asked = await Requests.ReadFieldsAsync(request);
                bool Grants(string askedFlag, string heldFlag) => asked.Field(askedFlag) == "true" && access.GetValueOrDefault(heldFlag) && (team || heldFlag == "HasManageEmployees");
                return Results.Json(new Dictionary<string, bool>
                {
                    ["HasApproveTimeOff"] = Grants("HasApproveTimeOff", "HasApproveTimeOff"),
                    ["HasManageMyTeam"] = Grants("HasManageMyTeam", "HasManageMyTeam"),
                    ["HasManageEmployees"] = Grants("HasManageEmployees", "HasManageEmployees"),
                    ["HasApproveTimeCard"] = Grants("HasApproveTimeCard", "HasApproveTimeCard"),
                    ["HasManageImmunization"] = Grants("HasManageImmunization", "HasEditEmployeeImmunization"),
                }, Store.Json);
            });

            // The SSO identity provider, opened by the app's web view. It knows its users (the
            // device's sign-in with it is kept), so it signs the named SSO user in and redirects to
            // its callback page with a one-time ticket; that page's body is
            // "<string>{token reply}</string>", which LoginViewModel.SSOLoginUser reads.
            app.MapGet("/sso/login", (HttpRequest request) =>
            {
                var user = store.FindUser(request.Query("username"));
                if (user == null || !user.Sso)
                {
                    return Results.Content("<html><body><h1>Single sign-on</h1><p>There is no single sign-on account for this user.</p></body></html>", "text/html");
                }
                var ticket = Guid.NewGuid().ToString("N");
                lock (store.Sync)
                {
                    store.SsoTickets[ticket] = store.CreateSession(store.CreateGrant(user, store.ChooseClient(user, 0)));
                }
                return Results.Redirect("/sso/callback?ticket=" + ticket);
            });

            app.MapGet("/sso/callback", (HttpRequest request) =>
            {
                Session session;
                lock (store.Sync)
                {
                    if (!store.SsoTickets.Remove(request.Query("ticket") ?? "", out session))
                    {
                        return Results.Content("<html><body><p>The sign-in has expired. Please try again.</p></body></html>", "text/html");
                    }
                }
                // The SSO reply carries the token as is; the app rotates it itself (TokenEncrypt).
                return Results.Content("<string>" + JsonSerializer.Serialize(Token(session, false), Store.Json) + "</string>", "text/html");
            });
        }

        static IResult SignIn(Store store, HttpRequest request, SeedUser user, int preferredClientId)
        {
            if (!string.IsNullOrEmpty(user.SignInError))
            {
                return Refused(user.SignInError);
            }
            var grant = store.CreateGrant(user, store.ChooseClient(user, preferredClientId));
            return Results.Json(Success(store, request, store.CreateSession(grant)), Store.Json);
        }

        static IResult Refused(string errorCode)
        {
            return Results.Json(new AuthResultReply
            {
                ErrorResponse = new AuthErrorReply { Error = "invalid_grant", ErrorDescription = Describe(errorCode), ErrorCode = errorCode },
            }, Store.Json);
        }

        static string Describe(string errorCode)
        {
            switch (errorCode)
            {
                case "LoginInfoBlank": return "The user name and password are required.";
                case "LoginInfoInvalid": return "The user name or password is incorrect.";
                case "PasswordExpired": return "The password has expired.";
                case "AccountLocked": return "The account is locked.";
                case "AccountDisabled": return "The account is disabled.";
                case "SsoLoginRequired": return "This user signs in through single sign-on.";
                default: return "The sign-in was refused.";
            }
        }

        static IResult MfaRequired(MfaSession mfa)
        {
            var details = new MfaDetailsReply
            {
                MfaProcess = "Challenge",
                SessionId = mfa.SessionId,
                EmailAddress = MaskEmail(mfa.User.Mfa.Email),
                HasGoogleAuthEnabled = false,
                PhoneNumbers = mfa.User.Mfa.Phones.Select(p => new PhoneReply
                {
                    PhoneNumberId = p.PhoneNumberId,
                    PhoneNumber = MaskPhone(p.PhoneNumber),
                    EnableText = p.EnableText,
                    EnableVoice = p.EnableVoice,
                }).ToList(),
            };
            return Results.Json(new AuthResultReply
            {
                RequiredMFA = true,
                ErrorResponse = new AuthErrorReply
                {
                    Error = "mfa_required",
                    ErrorDescription = JsonSerializer.Serialize(details, Store.Json),
                    ErrorCode = "MfaRequired",
                },
            }, Store.Json);
        }

        static string MaskEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return null;
            }
            var at = email.IndexOf('@');
            return at <= 1 ? email : email.Substring(0, 1) + new string('*', at - 1) + email.Substring(at);
        }

        static string MaskPhone(string phone)
        {
            var digits = new string(phone.Where(char.IsDigit).ToArray());
            return digits.Length <= 4 ? phone : "(***) ***-" + digits.Substring(digits.Length - 4);
        }

        /// <summary>
        /// The signed-in reply for a session: its token, the user, all the user's clients, and the
        /// current client's privileges first (the app takes ClientPrivileges[0]).
        /// </summary>
        public static AuthResultReply Success(Store store, HttpRequest request, Session session)
        {
            var user = session.User;
            var clients = user.Clients
                .Select(m => new { Membership = m, Client = store.FindClient(m.ClientId) })
                .Where(x => x.Client != null)
                .Select(x => new ActiveClientReply { ClientId = x.Client.ClientId, CompanyId = x.Client.CompanyId, ClientName = x.Client.ClientName, EmployeeUid = x.Membership.EmployeeUid })
                .ToList();
            var privileges = clients
                .Where(c => c.ClientId == session.ClientId)
                .Select(c => new ClientPrivilegeReply { Client = c, AuthorizedAccess = store.AccessOf(user, c.ClientId) })
                .ToList();

            return new AuthResultReply
            {
                IsSuccess = true,
                AccessToken = Token(session, true),
                CurrentClientId = session.ClientId,
                UserInfo = new UserInfoReply
                {
                    UserId = user.UserId,
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    EmailAddress = user.Email,
                    Username = user.Username,
                    TimeOut = store.Seed.TokenLifetimeSeconds / 60,
                    ActiveEmployee = "true",
                },
                ClientPrivileges = privileges,
                ActiveClients = clients,
                PictureKey = store.Seed.PictureKey,
                PictureUrl = request.BaseUrl() + "/photos/",
            };
        }

        /// <summary>
        /// The token reply (the app's AuthTokenResponse); rotated is the form the app keeps.
        /// </summary>
        public static TokenReply Token(Session session, bool rotated)
        {
            var user = session.User;
            return new TokenReply
            {
                AccessToken = rotated ? Store.Encrypt(session.AccessToken) : session.AccessToken,
                TokenType = "bearer",
                ExpiresIn = (int)(session.Expires - session.Issued).TotalSeconds,
                RefreshToken = session.Grant.RefreshToken,
                Issued = session.Issued.ToString("R"),
                Expires = session.Expires.ToString("R"),
                IdentityState = user.PasswordExpiresInDays.HasValue ? "PasswordWillBeExpiring" : null,
                DaysTillPasswordExpiry = user.PasswordExpiresInDays,
            };
        }
    }

    public partial class Store
    {
        /// <summary>
        /// The store of the server started last, for tests running it in-process (they flip seed
        /// switches, such as the metadata versions, through it).
        /// </summary>
        public static Store Current { get; set; }

        /// <summary>
        /// Access tokens issued by RefreshToken so far.
        /// </summary>
        public int Refreshes;

        /// <summary>
        /// SSO sign-ins waiting for the app's web view to fetch the callback page.
        /// </summary>
        public readonly Dictionary<string, Session> SsoTickets = new Dictionary<string, Session>();
    }

    public class SsoProviderReply
    {
        [JsonPropertyName("isSingleSignOn")]
        public bool IsSingleSignOn { get; set; }

        [JsonPropertyName("url")]
        public string Url { get; set; }

        [JsonPropertyName("callbacks")]
        public string[] Callbacks { get; set; }
    }

    public class AuthResultReply
    {
        [JsonPropertyName("isSuccess")]
        public bool IsSuccess { get; set; }

        [JsonPropertyName("requiredMFA")]
        public bool RequiredMFA { get; set; }

        [JsonPropertyName("errorResponse")]
        public AuthErrorReply ErrorResponse { get; set; }

        [JsonPropertyName("access_Token")]
        public TokenReply AccessToken { get; set; }

        [JsonPropertyName("currentClientId")]
        public int CurrentClientId { get; set; }

        [JsonPropertyName("userInfo")]
        public UserInfoReply UserInfo { get; set; }

        [JsonPropertyName("clientPrivileges")]
        public List<ClientPrivilegeReply> ClientPrivileges { get; set; }

        [JsonPropertyName("activeClients")]
        public List<ActiveClientReply> ActiveClients { get; set; }

        [JsonPropertyName("pictureKey")]
        public string PictureKey { get; set; }

        [JsonPropertyName("pictureUrl")]
        public string PictureUrl { get; set; }
    }

    public class AuthErrorReply
    {
        [JsonPropertyName("error")]
        public string Error { get; set; }

        [JsonPropertyName("error_description")]
        public string ErrorDescription { get; set; }

        [JsonPropertyName("error_code")]
        public string ErrorCode { get; set; }
    }

    public class TokenReply
    {
        [JsonPropertyName("access_token")]
        public string AccessToken { get; set; }

        [JsonPropertyName("token_type")]
        public string TokenType { get; set; }

        [JsonPropertyName("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonPropertyName("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonPropertyName(".issued")]
        public string Issued { get; set; }

        [JsonPropertyName(".expires")]
        public string Expires { get; set; }

        [JsonPropertyName("identityState")]
        public string IdentityState { get; set; }

        [JsonPropertyName("daysTillPasswordExpiry")]
        public int? DaysTillPasswordExpiry { get; set; }
    }

    public class UserInfoReply
    {
        [JsonPropertyName("userId")]
        public string UserId { get; set; }

        [JsonPropertyName("firstName")]
        public string FirstName { get; set; }

        [JsonPropertyName("lastName")]
        public string LastName { get; set; }

        [JsonPropertyName("emailAddress")]
        public string EmailAddress { get; set; }

        [JsonPropertyName("timeOut")]
        public int TimeOut { get; set; }

        [JsonPropertyName("activeEmployee")]
        public string ActiveEmployee { get; set; }

        [JsonPropertyName("isZallaria")]
        public bool IsZallaria { get; set; }

        [JsonPropertyName("username")]
        public string Username { get; set; }
    }

    public class ActiveClientReply
    {
        [JsonPropertyName("clientId")]
        public int ClientId { get; set; }

        [JsonPropertyName("companyId")]
        public int CompanyId { get; set; }

        [JsonPropertyName("clientName")]
        public string ClientName { get; set; }

        [JsonPropertyName("employeeUid")]
        public long EmployeeUid { get; set; }
    }

    public class ClientPrivilegeReply
    {
        [JsonPropertyName("client")]
        public ActiveClientReply Client { get; set; }

        /// <summary>
        /// The seeded flags under the app's AuthorizedAccess names.
        /// </summary>
        [JsonPropertyName("authorizedAccess")]
        public Dictionary<string, bool> AuthorizedAccess { get; set; }
    }

    public class MfaDetailsReply
    {
        [JsonPropertyName("mfaProcess")]
        public string MfaProcess { get; set; }

        [JsonPropertyName("sessionId")]
        public string SessionId { get; set; }

        [JsonPropertyName("emailAddress")]
        public string EmailAddress { get; set; }

        [JsonPropertyName("hasGoogleAuthEnabled")]
        public bool HasGoogleAuthEnabled { get; set; }

        [JsonPropertyName("phoneNumbers")]
        public List<PhoneReply> PhoneNumbers { get; set; }
    }

    public class PhoneReply
    {
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonPropertyName("phoneNumberId")]
        public int PhoneNumberId { get; set; }

        [JsonPropertyName("enableVoice")]
        public bool EnableVoice { get; set; }

        [JsonPropertyName("enableText")]
        public bool EnableText { get; set; }
    }
}
