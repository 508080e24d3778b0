/*
 * Converts a batch of Twilio messages for one channel into the app's message model. It hands them
 * to ChatDataHelper.UpdateChannelMessages with the refresh and loadConversation flags fixed at
 * construction. Each message keeps its sid, index, body and creation time, plus the sender
 * identity when the message has a member.
 */
using System.Collections.Generic;
using Com.Twilio.Chat;
using System;
using BrideLor.Droid.Helpers;
using BrideLor.Helpers;
using BrideLor.Models;
using Xamarin.Forms;

namespace BrideLor.Droid
{
    public class MessagesCallbackListener : CallbackListener<IList<Message>>
    {
        private Channel _channel;
        private bool _refresh;
        private bool _loadConversation;

        /// <summary>
        /// loadConversation defaults to false; both flags are passed through untouched to the chat
        /// data update.
        /// </summary>
        public MessagesCallbackListener(Channel channel, bool refresh, bool loadConversation = false)
        {
            _channel = channel;
            _refresh = refresh;
            _loadConversation = loadConversation;
        }

        public override void OnError(ErrorInfo errorInfo)
        {
            Logger.ReportError($"{nameof(MessagesCallbackListener)}: {_channel.Sid} {errorInfo}");
        }

        public override void OnSuccess(IList<Message> result)
        {
            ObservableRangeCollection<BrideLor.Models.Chat.Message> syncMessages = new ObservableRangeCollection<BrideLor.Models.Chat.Message>();
            // Messages are added in the order the SDK returned them.
            foreach (Message message in result)
            {
                // The message index is narrowed from the SDK's numeric type to int, and
                // SenderIdentity stays null when no member is attached.
                syncMessages.Add(new BrideLor.Models.Chat.Message
                {
                    Sid = message.Sid,
                    Index = (int)message.MessageIndex,
                    SenderIdentity = message.Member?.Identity,
                    Body = message.MessageBody,
                    TimeStamp = Convert.ToDateTime(message.DateCreated),
                });
            }

            ChatDataHelper.UpdateChannelMessages(_channel.Sid, syncMessages, _refresh, _loadConversation);
        }
    }
}
