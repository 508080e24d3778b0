/*
 * Status listener for a chat token update. It captures the client and its identity when
 * constructed, so a failure log can name both; success needs no action.
 */
#region

using Com.Twilio.Chat;
#endregion

namespace BrideLor.Droid
{
    public class UpdateTokenStatusListener : StatusListener
    {
        private ChatClient _client;
        private string _userIdentity;

        public UpdateTokenStatusListener(ChatClient client)
        {
            _client = client;
            // The identity is read once, here, so the log shows the identity as it was when the
            // update was requested.
            _userIdentity = _client.MyIdentity;
        }

        public override void OnError(ErrorInfo errorInfo)
        {
            Logger.ReportError($"{nameof(UpdateTokenStatusListener)} Chat Token updated failed : Client {_client} User Identity {_userIdentity} Error: {errorInfo}");
        }
        public override void OnSuccess()
        {
        }
    }
}
