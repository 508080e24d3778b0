/*
 * Callback for a Twilio channel-creation request that only logs failures; it does nothing with a
 * successfully created channel.
 */
using Com.Twilio.Chat;
using BrideLor.Droid.Helpers;
#region

#endregion

namespace BrideLor.Droid
{
    public class CreateChannelCallbackListener : CallbackListener<Channel>
    {
        public CreateChannelCallbackListener()
        {
        }

        public override void OnError(ErrorInfo errorInfo)
        {
            Logger.ReportError($"{nameof(CreateChannelCallbackListener)} {errorInfo}");
        }

        public override void OnSuccess(Channel result)
        {

        }
    }
}
