using Refit;

namespace BrideLor.Authentication
{
    /// <summary>
    /// The form body of an MFA code check: the app version, filled in at construction, and the
    /// code and client secret, which stay out of the URL.
    /// </summary>
    public class MFAValidateChallengeModel
    {
        public MFAValidateChallengeModel()
        {
            AppVersion = BrideLorMainApp.AppVersion;
        }

       

        [AliasAs("appVersion")]
        public string AppVersion { get; set; }

        [AliasAs("challengeCode")]
        public string ChallengeCode { get; set; }

        [AliasAs("client_secret")]
        public string ClientSecret { get; set; }
    }
}
