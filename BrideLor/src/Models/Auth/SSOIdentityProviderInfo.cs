/*
 * Plain data holder for single sign-on settings: a flag, one URL and callback strings.
 */
namespace BrideLor.Models.Auth
{
    public class SSOIdentityProviderInfo
    {
        public bool IsSingleSignOn { get; set; }
        public string Url { get; set; }
        public string[] Callbacks { get; set; }
    }
}
