using Refit;

namespace BrideLor.Authentication
{
    /// <summary>
    /// A body that carries only the app version, filled in at construction.
    /// </summary>
    public class MFAValidateChallengeModel
    {
        public MFAValidateChallengeModel()
        {
            AppVersion = BrideLorMainApp.AppVersion;
        }

       

        [AliasAs("appVersion")]
        public string AppVersion { get; set; }
    }
}
