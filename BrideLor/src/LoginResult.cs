/*
 * Data shapes for the result of a login and for multi-factor authentication payloads. JsonProperty
 * attributes map each property to its JSON key for Newtonsoft.Json. MFAResponse and
 * MFAResponseString share the "error" and "error_description" keys, but the first reads the
 * description as a nested MFAResponseDetails object and the second as a plain string.
 */
using System.Collections.Generic;

namespace BrideLor
{
    /// <summary>
    /// Bundles the outcome of a login attempt with the client list, the chosen client, its
    /// permissions and any MFA response.
    /// </summary>
    public class LoginResult
    {
        public bool Success { get; set; }
        public PasswordExpiring PasswordIsExpiring { get; set; }
        public LoginFailure FailureInfo { get; set; }
        public List<ActiveClient> Clients { get; set; }
        public MFAResponse MFAResponse { get; set; }
        public ActiveClient SelectedClient { get; set; }
        public AuthorizedAccess AccessPermissions { get; set; }
    }

    public class MFAResponse
    {
        [Newtonsoft.Json.JsonProperty("error")]
        public string Error { get; set; }

        [Newtonsoft.Json.JsonProperty("error_description")]
        public MFAResponseDetails ErrorDescription { get; set; }
    }

    public class MFAResponseString
    {
        [Newtonsoft.Json.JsonProperty("error")]
        public string Error { get; set; }

        [Newtonsoft.Json.JsonProperty("error_description")]
        public string ErrorDescription { get; set; }
    }

    public class MFAResponseDetails
    {
        [Newtonsoft.Json.JsonProperty("mfaProcess")]
        public string MFAProcess { get; set; }

        [Newtonsoft.Json.JsonProperty("sessionId")]
        public string SessionId { get; set; }

        [Newtonsoft.Json.JsonProperty("emailAddress")]
        public string EmailAddress { get; set; }

        [Newtonsoft.Json.JsonProperty("hasGoogleAuthEnabled")]
        public bool HasGoogleAuthEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("pendingEmailAddress")]
        public string PendingEmailAddress { get; set; }


        /// <summary>
        /// Left null when the key is absent, since Newtonsoft.Json only sets properties present in
        /// the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("phoneNumbers")]
        public MFAPhoneNumber[] PhoneNumbers { get; set; }
    }

    public class MFAPhoneNumber
    {
        [Newtonsoft.Json.JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// An absent key leaves the default of 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("phoneNumberId")]
        public int PhoneNumberId { get; set; }

        [Newtonsoft.Json.JsonProperty("enableVoice")]
        public bool EnableVoice { get; set; }

        [Newtonsoft.Json.JsonProperty("enableText")]
        public bool EnableText { get; set; }
    }

    public class MFAResult
    {

        /// <summary>
        /// Key names differ in style ("access_Token" against "refresh_token"); Newtonsoft.Json
        /// tries an exact match first, then falls back to a case-insensitive one.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("access_Token")]
        public string AccessToken { get; set; }

        [Newtonsoft.Json.JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
