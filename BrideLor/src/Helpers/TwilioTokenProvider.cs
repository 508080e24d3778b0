/*
 * Fetches a chat access token for the selected client from the mobile chat service. It remembers
 * the identity passed in so that a later call can repeat it.
 */
using System.Net;
using System.Text;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Services;
using BrideLor.Services.Factory;
using Xamarin.Forms;

namespace BrideLor.Helpers
{
    public class TwilioTokenProvider
    {
        private string lastIdentityUsed;

        public async Task<string> GetTokenWithLastIdentityUsed()
        {
            return await GetToken(this.lastIdentityUsed);
        }

        public async Task<string> GetToken(string identity)
        {
            // The identity is stored before the request, so GetTokenWithLastIdentityUsed repeats
            // it even if this call fails. Before any call it is null.
            this.lastIdentityUsed = identity;

            var mobileChatService = ServiceFactory.CreateMobileChatService();
            var platformName = Device.RuntimePlatform.ToLower();
            try
            {
                // The second argument is the lower-case platform plus "_zallaria", e.g.
                // "android_zallaria".
                var tokenResponse = await mobileChatService.GetToken(Util.Instance.SelectedClient.ClientId, platformName + "_zallaria");
                // A non-OK status falls through to an empty string, and so does an
                // HttpRequestException. Any other exception reaches the caller.
                if (tokenResponse.StatusCode.Equals(HttpStatusCode.OK))
                {
                    var tokenModelStr = await tokenResponse.Content.ReadAsStringAsync();
                    var tokenModel = JsonConvert.DeserializeObject<TokenModel>(tokenModelStr);
                    var token = 
                    UTF8Encoding.UTF8.GetString(
                        System.Text.Encoding.Default.GetBytes(tokenModel.Token));
                    // The identity from the response becomes the current chat user id, shared
                    // through Util.Instance.
                    Util.Instance.CurrentChatUserId = tokenModel.Identity;
                    Logger.TrackEvent("Chat Token: Got chat token");
                    return token;
                }
            }
            catch (HttpRequestException ex)
            {
                Logger.ReportException(ex);
            }

            return string.Empty;
        }
    }
}
