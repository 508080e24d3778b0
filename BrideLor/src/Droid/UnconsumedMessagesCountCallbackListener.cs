/*
 * Receives a channel's unconsumed message count, requested by MessagesCountCallbackListener once a
 * consumed index exists. It stores the count as the channel's unread count, with errors logged
 * under the channel sid.
 */
using BrideLor.Droid.Helpers;
using BrideLor.Helpers;

namespace BrideLor.Droid
{
    public class UnconsumedMessagesCountCallbackListener : Com.Twilio.Chat.CallbackListener<System.Int64>
    {
        private readonly Com.Twilio.Chat.Channel channel;

        public UnconsumedMessagesCountCallbackListener(Com.Twilio.Chat.Channel channel)
        {
            this.channel = channel;
        }

        public override void OnError(Com.Twilio.Chat.ErrorInfo errorInfo)
        {
            Logger.ReportError($"{nameof(UnconsumedMessagesCountCallbackListener)}: {channel.Sid} {errorInfo}");
        }

        public override void OnSuccess(long result)
        {
            // The long count is narrowed to int before it is stored.
            ChatDataHelper.UpdateChannelUnreadMessagesCount(channel.Sid, (int)result);
        }
    }
}
