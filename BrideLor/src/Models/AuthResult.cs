using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// Reply of sign-in, MFA challenge, SSO user info and client switch. A refused sign-in comes
    /// with IsSuccess false and ErrorResponse; when a second factor is needed RequiredMFA is true
    /// and ErrorResponse.ErrorDescription holds the MFA details as JSON text. ClientPrivileges
    /// starts with the current client.
    /// </summary>
    public class AuthResult
    {
        [JsonProperty("isSuccess")]
        public bool IsSuccess { get; set; }

        [JsonProperty("requiredMFA")]
        public bool RequiredMFA { get; set; }

        [JsonProperty("errorResponse")]
        public AuthErrorResponse ErrorResponse { get; set; }

        [JsonProperty("access_Token")]
        public AuthTokenResponse Access_Token { get; set; }

        [JsonProperty("currentClientId")]
        public int CurrentClientId { get; set; }

        [JsonProperty("userInfo")]
        public UserInfoModel UserInfo { get; set; }

        [JsonProperty("clientPrivileges")]
        public List<ClientPrivilege> ClientPrivileges { get; set; }

        [JsonProperty("activeClients")]
        public List<ActiveClient> ActiveClients { get; set; }

        [JsonProperty("pictureKey")]
        public string PictureKey { get; set; }

        [JsonProperty("pictureUrl")]
        public string PictureUrl { get; set; }
    }

    /// <summary>
    /// A client with what the user may do there.
    /// </summary>
    public class ClientPrivilege
    {
        [JsonProperty("client")]
        public ActiveClient Client { get; set; }

        [JsonProperty("authorizedAccess")]
        public AuthorizedAccess AuthorizedAccess { get; set; }
    }

    /// <summary>
    /// Why a sign-in was refused, in the token endpoint's error names. ErrorCode is one of
    /// MeaningfulErrorCodes.
    /// </summary>
    public class AuthErrorResponse
    {
        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }

        [JsonProperty("error_code")]
        public string ErrorCode { get; set; }
    }
}
