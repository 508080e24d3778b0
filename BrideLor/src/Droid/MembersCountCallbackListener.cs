/*
 * Receives a channel's member count from Twilio and stores it in local chat data under the
 * channel's sid; the channel is kept so both paths know which sid applies.
 */
using BrideLor.Droid.Helpers;
using BrideLor.Helpers;

namespace BrideLor.Droid
{
    public class MembersCountCallbackListener : Com.Twilio.Chat.CallbackListener<System.Int64>
    {
        private readonly Com.Twilio.Chat.Channel channel;

        public MembersCountCallbackListener(Com.Twilio.Chat.Channel channel)
        {
            this.channel = channel;
        }

        public override void OnError(Com.Twilio.Chat.ErrorInfo errorInfo)
        {
            Logger.ReportError($"{nameof(MembersCountCallbackListener)}: {channel.Sid} {errorInfo}");
        }

        public override void OnSuccess(long result)
        {
            // The long count is narrowed to int before it is stored.
            ChatDataHelper.UpdateChannelMembersCount(channel.Sid, (int)result);
        }
    }
}
