/*
 * Marks every message in a fetched channel as consumed and passes the channel sid to
 * SetAllMessagesConsumedCallbackListener, which resets the unread display; fetch errors are only
 * logged.
 */
using Com.Twilio.Chat;

namespace BrideLor.Droid
{
    public class MarkAllMessagesAsReadCallBackListener : CallbackListener<Channel>
    {

        public MarkAllMessagesAsReadCallBackListener()
        {
        }

        public override void OnError(ErrorInfo errorInfo)
        {
            Logger.ReportError($"{nameof(MarkAllMessagesAsReadCallBackListener)} {errorInfo}");
        }

        public override void OnSuccess(Channel channel)
        {
            channel.Messages.SetAllMessagesConsumedWithResult(new SetAllMessagesConsumedCallbackListener(channel.Sid));
        }
    }
}
