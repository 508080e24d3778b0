/*
 * Reports the outcome of sending one chat message. Success records an analytics event. Failure
 * logs the error and broadcasts "SendingError", carrying the original text, to
 * ConversationListView subscribers.
 */
#region

using Com.Twilio.Chat;
using BrideLor.Droid.Helpers;
using Xamarin.Forms;
using CallbackListener = Com.Twilio.Chat.CallbackListener<Com.Twilio.Chat.Message>;

#endregion

namespace BrideLor.Droid.Listeners
{
    public class SendMessageCallbackListener : CallbackListener
    {
        /// <summary>
        /// The text is kept only so the failure broadcast can say which message did not go out.
        /// </summary>
        private string _messageText;

        public SendMessageCallbackListener(string messageText)
        {
            _messageText = messageText;
        }

        public override void OnError(ErrorInfo errorInfo)
        {
            Logger.ReportError($"{nameof(GetNewChannelCallbackListener)} {errorInfo}");
            MessagingCenter.Send<string,string>("ConversationListView", "SendingError", _messageText);
        }

        public override void OnSuccess(Message message)
        {
            Logger.TrackEvent("User sent Chat Message");
        }
    }
}
