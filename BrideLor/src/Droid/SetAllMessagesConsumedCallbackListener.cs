/*
 * Finishes the mark-as-read flow for one channel. Once Twilio confirms all messages consumed, the
 * channel's unread display is reset in local chat data by sid. The returned last consumed index is
 * not used, and errors are only logged.
 */
using Com.Twilio.Chat;
using BrideLor.Droid.Helpers;
using BrideLor.Helpers;
#region

#endregion

namespace BrideLor.Droid
{
    public class SetAllMessagesConsumedCallbackListener : CallbackListener<long>
    {
        private string _channelSid;

        public SetAllMessagesConsumedCallbackListener(string channelSid)
        {
            _channelSid = channelSid;
        }

        public override void OnError(ErrorInfo errorInfo)
        {
            Logger.ReportError($"{nameof(SetAllMessagesConsumedCallbackListener)} Set all messages consumed error: {errorInfo}");
        }

        public override void OnSuccess(long lastConsumedMessageIndex)
        {
            ChatDataHelper.ResetUnreadMessageDisplay(_channelSid);
        }
    }
}
