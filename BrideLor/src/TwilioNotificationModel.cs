namespace BrideLor
{
    /// <summary>
    /// The chat message a push notification was about, kept until the app opens the chat.
    /// </summary>
    public class TwilioNotificationModel
    {
        public string Author { get; set; }

        public string ChannelSid { get; set; }

        public string ChannelTitle { get; set; }

        public string MessageSid { get; set; }

        public string MessageType { get; set; }
    }
}
