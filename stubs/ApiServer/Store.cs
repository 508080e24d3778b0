// Stand-in for the app's back-end data: the seeded clients and users, and what requests store (tokens, MFA sessions, device registrations).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Everything the server knows, in memory. Areas add their own pieces in their own files
    /// (this class and SeedData are partial). Methods lock on Sync, so requests may run in parallel.
    /// </summary>
    public partial class Store
    {
        /// <summary>
        /// The last MFA code sent, for tests running the server in-process.
        /// </summary>
        public static string LastMfaCode { get; set; }

        /// <summary>
        /// Options for every reply: names come from the DTOs' attributes, nulls are left out, text is
        /// escaped only where JSON needs it.
        /// </summary>
        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        public readonly object Sync = new object();

        public SeedData Seed { get; private set; }

        readonly Dictionary<string, Grant> _grants = new Dictionary<string, Grant>();
        readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        readonly Dictionary<string, MfaSession> _mfaSessions = new Dictionary<string, MfaSession>();

        public static Store Load(string seedPath)
        {
            var seed = JsonSerializer.Deserialize<SeedData>(File.ReadAllText(seedPath), Json);
            return new Store { Seed = seed };
        }

        public SeedUser FindUser(string username)
        {
            if (string.IsNullOrWhiteSpace(username))
            {
                return null;
            }
            return Seed.Users.FirstOrDefault(u => string.Equals(u.Username, username.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public SeedUser FindUserByEmployee(int clientId, long employeeUid)
        {
            return Seed.Users.FirstOrDefault(u => u.Clients.Any(m => m.ClientId == clientId && m.EmployeeUid == employeeUid));
        }

        public SeedClient FindClient(int clientId)
        {
            return Seed.Clients.FirstOrDefault(c => c.ClientId == clientId);
        }

        /// <summary>
        /// The user's flags at a client (from the named access profile), or null when the user has
        /// no place there.
        /// </summary>
        public Dictionary<string, bool> AccessOf(SeedUser user, int clientId)
        {
            var membership = user.Clients.FirstOrDefault(m => m.ClientId == clientId);
            if (membership == null)
            {
                return null;
            }
            return Seed.AccessProfiles.TryGetValue(membership.Access, out var flags) ? flags : new Dictionary<string, bool>();
        }

        /// <summary>
        /// The client asked for when the user belongs to it, else the user's first client (0 when none).
        /// </summary>
        public int ChooseClient(SeedUser user, int preferredClientId)
        {
            if (user.Clients.Any(m => m.ClientId == preferredClientId))
            {
                return preferredClientId;
            }
            return user.Clients.Count > 0 ? user.Clients[0].ClientId : 0;
        }

        /// <summary>
        /// A new sign-in: a refresh token for the user at a client.
        /// </summary>
        public Grant CreateGrant(SeedUser user, int clientId)
        {
            var grant = new Grant
            {
                RefreshToken = NewToken(),
                User = user,
                ClientId = clientId,
                Expires = DateTimeOffset.UtcNow.AddDays(Seed.RefreshTokenLifetimeDays),
            };
            lock (Sync)
            {
                _grants[grant.RefreshToken] = grant;
            }
            return grant;
        }

        public Grant FindGrant(string refreshToken)
        {
            if (string.IsNullOrEmpty(refreshToken))
            {
                return null;
            }
            lock (Sync)
            {
                return _grants.TryGetValue(refreshToken, out var grant) && grant.Expires > DateTimeOffset.UtcNow ? grant : null;
            }
        }

        /// <summary>
        /// A new access token under a grant, for the grant's current client. Earlier access tokens
        /// stay valid until they expire (the app keeps one for profile pictures).
        /// </summary>
        public Session CreateSession(Grant grant)
        {
            var now = DateTimeOffset.UtcNow;
            var session = new Session
            {
                AccessToken = NewToken(),
                Grant = grant,
                ClientId = grant.ClientId,
                Issued = now,
                Expires = now.AddSeconds(Seed.TokenLifetimeSeconds),
            };
            lock (Sync)
            {
                _sessions[session.AccessToken] = session;
            }
            return session;
        }

        /// <summary>
        /// The session of the request's Bearer token, or null. Some app clients send the token as
        /// received (rotated), others after Util.DecryptToken, so both forms are accepted.
        /// </summary>
        public Session FindSession(HttpRequest request)
        {
            var header = request.Headers["Authorization"].ToString();
            if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            var token = header.Substring("Bearer ".Length).Trim();
            lock (Sync)
            {
                if (!_sessions.TryGetValue(token, out var session))
                {
                    _sessions.TryGetValue(Decrypt(token), out session);
                }
                return session != null && session.Expires > DateTimeOffset.UtcNow ? session : null;
            }
        }

        public MfaSession CreateMfaSession(SeedUser user, int preferredClientId)
        {
            var mfa = new MfaSession { SessionId = Guid.NewGuid().ToString(), User = user, PreferredClientId = preferredClientId };
            lock (Sync)
            {
                _mfaSessions[mfa.SessionId] = mfa;
            }
            return mfa;
        }

        public MfaSession FindMfaSession(string sessionId)
        {
            if (string.IsNullOrEmpty(sessionId))
            {
                return null;
            }
            lock (Sync)
            {
                return _mfaSessions.TryGetValue(sessionId, out var mfa) ? mfa : null;
            }
        }

        /// <summary>
        /// The form the app receives access tokens in: the first ten characters moved to the end
        /// (the app's LoginViewModel.TokenEncrypt; Util.DecryptToken undoes it).
        /// </summary>
        public static string Encrypt(string token)
        {
            return token.Length > 10 ? token.Substring(10) + token.Substring(0, 10) : token;
        }

        public static string Decrypt(string token)
        {
            return token.Length > 10 ? token.Substring(token.Length - 10) + token.Substring(0, token.Length - 10) : token;
        }

        static string NewToken()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
        }
    }

    /// <summary>
    /// A sign-in: its refresh token, the user and the client currently chosen.
    /// </summary>
    public class Grant
    {
        public string RefreshToken { get; set; }
        public SeedUser User { get; set; }
        public int ClientId { get; set; }
        public DateTimeOffset Expires { get; set; }
    }

    /// <summary>
    /// One access token (real form, as the app sends it after decrypting).
    /// </summary>
    public class Session
    {
        public string AccessToken { get; set; }
        public Grant Grant { get; set; }
        public int ClientId { get; set; }
        public DateTimeOffset Issued { get; set; }
        public DateTimeOffset Expires { get; set; }

        public SeedUser User => Grant.User;

        public long EmployeeUid => User.Clients.First(m => m.ClientId == ClientId).EmployeeUid;
    }

    /// <summary>
    /// A sign-in waiting for (or, once Verified, remembered after) its second factor.
    /// </summary>
    public class MfaSession
    {
        public string SessionId { get; set; }
        public SeedUser User { get; set; }
        public int PreferredClientId { get; set; }
        public string Code { get; set; }
        public bool Verified { get; set; }
    }

    public partial class SeedData
    {
        public int TokenLifetimeSeconds { get; set; } = 1200;
        public int RefreshTokenLifetimeDays { get; set; } = 30;
        public string PictureKey { get; set; }
        public List<SeedClient> Clients { get; set; } = new List<SeedClient>();
        public Dictionary<string, Dictionary<string, bool>> AccessProfiles { get; set; } = new Dictionary<string, Dictionary<string, bool>>();
        public List<SeedUser> Users { get; set; } = new List<SeedUser>();
    }

    public class SeedClient
    {
        public int ClientId { get; set; }
        public int CompanyId { get; set; }
        public string ClientName { get; set; }
    }

    public class SeedUser
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public List<SeedMembership> Clients { get; set; } = new List<SeedMembership>();

        /// <summary>
        /// Signs in through the SSO page instead of a password.
        /// </summary>
        public bool Sso { get; set; }

        /// <summary>
        /// A MeaningfulErrorCodes value every sign-in is refused with (PasswordExpired, AccountLocked…).
        /// </summary>
        public string SignInError { get; set; }

        public int? PasswordExpiresInDays { get; set; }

        public SeedMfa Mfa { get; set; }
    }

    public class SeedMembership
    {
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }

        /// <summary>
        /// Name of an entry of SeedData.AccessProfiles.
        /// </summary>
        public string Access { get; set; }
    }

    public class SeedMfa
    {
        public string Email { get; set; }
        public List<SeedPhone> Phones { get; set; } = new List<SeedPhone>();
    }

    public class SeedPhone
    {
        public int PhoneNumberId { get; set; }
        public string PhoneNumber { get; set; }
        public bool EnableText { get; set; }
        public bool EnableVoice { get; set; }
    }
}
