/*
 * Stores a channel's total message count and works out its unread count. When the user has never
 * consumed a message in the channel, every message counts as unread. Once a last consumed index
 * exists, the unread count is requested from Twilio instead.
 */
using BrideLor.Droid.Helpers;
using BrideLor.Helpers;

namespace BrideLor.Droid
{
    public class MessagesCountCallbackListener : Com.Twilio.Chat.CallbackListener<System.Int64>
    {
        private readonly Com.Twilio.Chat.Channel channel;

        public MessagesCountCallbackListener(Com.Twilio.Chat.Channel channel)
        {
            this.channel = channel;
        }

        public override void OnError(Com.Twilio.Chat.ErrorInfo errorInfo)
        {
            Logger.ReportError($"{nameof(MessagesCountCallbackListener)}: {channel.Sid} {errorInfo}");
        }

        public override void OnSuccess(long result)
        {
            ChatDataHelper.UpdateChannelMessagesCount(channel.Sid, (int)result);
            
            // With no consumed index, a result of 7 sets 7 unread. A result of 0 skips the update,
            // so any earlier unread value stays.
            if (!channel.Messages.LastConsumedMessageIndex.HasValue && (int)result > 0)
            {
                ChatDataHelper.UpdateChannelUnreadMessagesCount(channel.Sid, (int)result);
            }

            // This separate check sends channels with a consumed index to
            // UnconsumedMessagesCountCallbackListener for the exact unread figure.
            if (channel.Messages.LastConsumedMessageIndex.HasValue)
            {
                channel.GetUnconsumedMessagesCount(new UnconsumedMessagesCountCallbackListener(channel));
            }
        }
    }
}
