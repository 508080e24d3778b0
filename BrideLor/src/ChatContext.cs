/*
 * Starts the chat client for the current user. If settings mark the user as registered for chat,
 * or the caller forces it, the client is created directly. Otherwise the user's chat details are
 * fetched from the mobile chat service, and the client is created only when those details show the
 * user is registered. Creating the client installs a token provider, requests a token for the
 * signed-in user's email, and passes that token to the platform chat helper.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrideLor.Helpers;
using BrideLor.Services;
using BrideLor.Services.Factory;
using Xamarin.Forms;

namespace BrideLor
{
    public class ChatContext
    {
        /// <summary>
        /// Set only in the non-registered branch from the last lookup; it is not refreshed when the
        /// client is created directly.
        /// </summary>
        ChatUserModel userDetail;
        public async Task InitializeChatContext(bool InitializeOnDemand)
        {
            //Get chatUser
            if (Settings.ChatSdkRegistered || InitializeOnDemand)
            {
                await this.CreateClient();
            }
            else
            {
                // A non-200 reply or an HttpRequestException yields an empty model, and an unsent
                // request (the session ended) an empty body, hence null: no client is started.
                // Other exceptions propagate to the caller.
                userDetail = await GetUserDetails();
                if (userDetail?.IsRegisteredInChatService == true)
                {
                    await this.CreateClient();
                }
            }
            
        }
        private async Task CreateClient()
        {
            //Initialize Twilio Client 
            var connect = Xamarin.Forms.DependencyService.Get<ITwilioChatHelper>();
            // GetTokenProvider is called on the next line, so the provider has to be installed
            // first.
            connect.SetTokenProvider(new TwilioTokenProvider());
            var token = await connect.GetTokenProvider().GetToken(Util.Instance.UserInfo.EmailAddress);
            connect.CreateClient(token);
        }

        private async Task<ChatUserModel> GetUserDetails()
        {
            IMobileChatService mobileChatService = ServiceFactory.CreateMobileChatService();
            try
            {
                //Get UserChatDetails
                var currentResult = await mobileChatService.GetCurrentUser(Util.Instance.SelectedClient.ClientId);
                // Only exactly 200 counts as success; other 2xx codes such as 201 or 204 fall
                // through to an empty model.
                if ((int)currentResult.StatusCode == 200)
                {
                    var contents = await currentResult.Content.ReadAsStringAsync();
                    var chatUserDetail = JsonConvert.DeserializeObject<ChatUserModel>(contents);
                    Logger.TrackEvent("Chat User Detail: Got chat user detail");
                    return chatUserDetail;
                }
                return new ChatUserModel();
            }
            catch (HttpRequestException httpEx)
            {
                Logger.ReportException(httpEx);
                return new ChatUserModel();
            }
        }
    }
}
