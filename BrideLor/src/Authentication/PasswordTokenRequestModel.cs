/*
 * Form body for a password grant. The constructor supplies the username, password, session id and
 * preferred client id. The client id, client secret and grant type are fixed, and the app version
 * is stamped at construction.
 */
using Refit;

namespace BrideLor.Authentication
{
    public class PasswordTokenRequestModel
    {
        [AliasAs("client_id")]
        public string ClientId { get; } = "YOUR_CLIENT_ID";

        [AliasAs("client_secret")]
        public string ClientSecret { get; } = "YOUR_CLIENT_SECRET";

        [AliasAs("grant_type")]
        public string GrantType { get; } = "password";

        public PasswordTokenRequestModel(string username, string password, string sessionId, int preferredClientId)
        {
            Username = username;
            Password = password;
            SessionId = sessionId;
            PreferredClientId = preferredClientId;
            AppVersion = BrideLorMainApp.AppVersion;
        }

        [AliasAs("username")]
        public string Username { get; }

        [AliasAs("password")]
        public string Password { get; }

        [AliasAs("sessionId")]
        public string SessionId { get; }

        /// <summary>
        /// Sent under the clientId form name, separate from client_id, which carries the fixed
        /// ClientId.
        /// </summary>
        [AliasAs("clientId")]
        public int PreferredClientId { get; }

        /// <summary>
        /// Only this field and AppVersion can be set after construction. RefreshToken stays null
        /// unless a caller assigns it.
        /// </summary>
        [AliasAs("refresh_token")]
        public string RefreshToken { get; set; }

        [AliasAs("appVersion")]
        public string AppVersion { get; set; }

    }
}
