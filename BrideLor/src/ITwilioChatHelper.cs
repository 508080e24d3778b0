/*
 * Wraps a Twilio chat client. It keeps a token provider and a device token, and it creates the
 * client from a chat token. It then creates channels, sends messages and typing signals, and marks
 * messages read. Message history loads in full, as the last count messages, or as count messages
 * before an index.
 */
using BrideLor.Helpers;
using System;
using System.Threading.Tasks;
using Twilio.Chat;
using Twilio.Chat.Listeners;

namespace BrideLor
{
   public interface ITwilioChatHelper
    {
        TwilioTokenProvider GetTokenProvider();
        void SetTokenProvider(TwilioTokenProvider tokenProvider);
        void CreateClient(string chatToken);
        void SetDeviceToken(Object token);

        object GetDeviceToken();
        void CreateChannel(string friendlyName);

        void SendMessage(string messagetext,string channelSid,bool isFirstTimeChat = false);
        void SendTypingIndicator(String channelSid);
        void MarkAllMessagesAsRead(String channelSid);
        Task<bool> GetAllMessages(String channelSid);
        void GetLastMessages(String channelSid, int count);
        void GetMessagesBeforeIndex(String channelSid, int count, int index);
    }
}
