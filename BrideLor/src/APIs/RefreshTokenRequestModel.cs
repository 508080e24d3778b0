/*
 * Form body for a refresh-token grant. The constructor takes the refresh token, the old access
 * token, the client id and the employee uid, all as strings, and stamps the current app version.
 * Each AliasAs attribute sets the field's name in the form.
 */
using Refit;
namespace BrideLor.APIs
{
    public class RefreshTokenRequestModel
    {
        [AliasAs("grant_type")]
        public string GrantType { get; } = "refresh_token";

        /// <summary>
        /// employeeUid may be null: the maintainer passes null when the selected client has no
        /// employee uid.
        /// </summary>
        public RefreshTokenRequestModel(string refreshToken, string oldAuthtoken, string clientId, string employeeUid)
        {
            RefreshToken = refreshToken;
            OldAuthToken = oldAuthtoken;
            ClientId = clientId;
            EmployeeUid = employeeUid;
            AppVersion = BrideLorMainApp.AppVersion;
        }

        [AliasAs("refresh_token")]
        public string RefreshToken { get; }

        [AliasAs("old_AuthToken")]
        public string OldAuthToken { get; set; }

        [AliasAs("clientId")]
        public string ClientId { get; set; }

        [AliasAs("employeeUid")]
        public string EmployeeUid { get; set; }

        [AliasAs("appVersion")]
        public string AppVersion { get; set; }
    }
}
