/*
 * Status listener for registering an FCM token with Twilio Chat; errors are logged and success
 * needs no action.
 */
namespace BrideLor.Droid.Listeners
{
    public class RegisterFCMTokenStatusListener : Com.Twilio.Chat.StatusListener
    {
        public override void OnError(Com.Twilio.Chat.ErrorInfo errorInfo)
        {
            Logger.ReportError($"{nameof(RegisterFCMTokenStatusListener)} {errorInfo}");
        }

        public override void OnSuccess()
        {
            
        }
    }
}
