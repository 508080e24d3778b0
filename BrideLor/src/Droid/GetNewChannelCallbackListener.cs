/*
 * Completes a pending message send once a channel fetch returns. If the fetched channel matches
 * the expected sid and is fully synchronized, it becomes the helper's current channel and the
 * stored text is sent on it. Otherwise the send is handed back to TwilioChatHelper.SendMessage
 * with the same text and sid.
 */
using Com.Twilio.Chat;
using BrideLor.Droid.Helpers;

namespace BrideLor.Droid
{
    public class GetNewChannelCallbackListener : CallbackListener<Channel>
    {
        private string _channelSid;
        private string _messagetext;
        private TwilioChatHelper _twilioChatHelper;

        public GetNewChannelCallbackListener(TwilioChatHelper chatHelper, string channelSid, string messagetext)
        {
            _channelSid = channelSid;
            _messagetext = messagetext;
            _twilioChatHelper = chatHelper;
        }

        public override void OnError(ErrorInfo errorInfo)
        {
            Logger.ReportError($"{nameof(GetNewChannelCallbackListener)} {errorInfo}");
        }

        public override void OnSuccess(Channel result)
        {
            if (result.Sid == _channelSid && result.SynchronizationStatus == Channel.ChannelSynchronizationStatus.All)
            {
                _twilioChatHelper.currentChannel = result;
                var messageOptions = Message.InvokeOptions().WithBody(_messagetext);
                // No result listener is passed, so the outcome of this send is not reported here,
                // unlike sends that use SendMessageCallbackListener.
                result.Messages.SendMessage(messageOptions, null);
            }
            else
            {
                // Covers both a sid mismatch and a channel still synchronizing; the trailing true
                // is passed through to the helper unchanged.
                _twilioChatHelper.SendMessage(_messagetext, _channelSid, true);
            }

        }
    }
}
