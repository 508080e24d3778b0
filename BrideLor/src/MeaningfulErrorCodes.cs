/*
 * Defines string constants for login and session outcomes, each equal to its own name, so the same
 * text serves as a code and as a lookup key.
 */
namespace BrideLor
{
    public class MeaningfulErrorCodes
    {
        public const string GenericError = "GenericError";
        public const string LoginInfoBlank = "LoginInfoBlank";
        public const string LoginInfoInvalid = "LoginInfoInvalid";
        public const string PasswordExpired = "PasswordExpired";
        public const string AccountLocked = "AccountLocked";
        public const string AccountDisabled = "AccountDisabled";
        public const string SecurityQuestions = "SecurityQuestions";
        public const string MfaRequired = "MfaRequired";
        /// <summary>
        /// PasswordExpiring.ToString passes this to ResourceHandler.GetControlValue as the key for
        /// its warning format string.
        /// </summary>
        public const string PasswordAboutToExpire = "PasswordAboutToExpire";
        public const string RefreshTokenExpired = "RefreshTokenExpired";

        //SSO Error
        public const string SsoLoginRequired = "SsoLoginRequired";
        public const string SsoSyncUpRequired = "SsoSyncUpRequired";

        //Adhoc message
        public const string AdhocMessage = "AdhocMessage";
    }
}
