// Stand-in for the shared side of Twilio's chat package: our shared code only imports Twilio.Chat and Twilio.Chat.Listeners, so each holds one small type.
namespace Twilio.Chat
{
    public class ChatNamespace
    {
    }
}

namespace Twilio.Chat.Listeners
{
    public class ListenersNamespace
    {
    }
}
