/*
 * Android side of the chat service: it owns one Twilio ChatClient, mirrors its channels, members,
 * messages and typing state into ChatDataHelper, and feeds push notifications back to the client.
 * FCM messages arrive as local broadcasts and go through FcmMessageBroadcastReceiver to
 * HandleNotification; while no client is set they are dropped with a log line. SetChatClient and
 * SetDeviceToken each register the FCM token, so whichever of the two runs second does the
 * registration. SetTokenProvider must run before a token expires, because the expiry handlers read
 * the provider.
 */
using Xamarin.Forms;
using BrideLor.Helpers;
using BrideLor.Droid.Helpers;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using Com.Twilio.Chat;
using BrideLor.Droid.Listeners;
using System.Linq;
using Android.Support.V4.Content;
using Android.Content;
using Firebase.Messaging;
using Android.App;
using BrideLor.Models;

[assembly: Xamarin.Forms.Dependency(typeof(BrideLor.Droid.Helpers.TwilioChatHelper))]
namespace BrideLor.Droid.Helpers
{
    public class TwilioChatHelper : ITwilioChatHelper
    {
        private string deviceToken;
        private TwilioTokenProvider tokenProvider;
        private ChatClient chatClient;
        /// <summary>
        /// Every call that looks up a channel by sid overwrites this, so it holds the channel from
        /// the most recent lookup.
        /// </summary>
        public Channel currentChannel;
        private FcmMessageBroadcastReceiver fcmMessageBroadcastReceiver;
        /// <summary>
        /// Sids whose per-channel handlers are already attached; repeated channel events then do
        /// not stack duplicate handlers, and CreateClient clears the set so a new client's channels
        /// get fresh handlers.
        /// </summary>
        private readonly HashSet<string> subscribedChannelSids = new HashSet<string>();

        public TwilioChatHelper()
        {
            fcmMessageBroadcastReceiver = new FcmMessageBroadcastReceiver();

            // Only broadcasts sent through LocalBroadcastManager with this exact action reach the
            // receiver, and their "message" extra must hold the RemoteMessage.
            LocalBroadcastManager.GetInstance(Android.App.Application.Context).RegisterReceiver(fcmMessageBroadcastReceiver, new IntentFilter("com.zallaria.BrideLor.FCM_MESSAGE"));

            fcmMessageBroadcastReceiver.FcmMessage += delegate (object sender, FcmMessageBroadcastReceiver.FcmMessageEventArgs e) {
                if (chatClient != null)
                {
                    var notificationPayload = new NotificationPayload(e.RemoteMessage.Data);
                    chatClient.HandleNotification(notificationPayload);
                }
                else
                {
                    Logger.LogToConsole("ChatClient, There is no Twilio Chat client to process message from intent");
                }
            };
        }

        public void SetChatClient(ChatClient chatClient)
        {
            this.chatClient = chatClient;

            if (this.chatClient != null && deviceToken != null)
            {
                this.chatClient.RegisterFCMToken(new ChatClient.FCMToken(deviceToken), new RegisterFCMTokenStatusListener());
            }
        }

        public void CreateClient(string chatToken)
        {
            // Clearing the client and the sid set first means pushes are logged and dropped until
            // a client is set again, and every channel subscribes afresh.
            this.chatClient = null;
            subscribedChannelSids.Clear();
            ChatClient.SetLogLevel((int)Android.Util.LogPriority.Info);
            var properties = new ChatClient.ClientProperties.Builder().CreateProperties();
            ChatClient.Create(Android.App.Application.Context, chatToken, properties, new ChatClientCallbackListener(this));
        }

        public void SubscribeToClientEvents(ChatClient client)
        {
            // Every channel event below re-runs the full channel mirroring.
            // SubscribeToChannelEvents attaches handlers only once per channel sid.
            client.ChannelAdded += (sender, args) => SubscribeToChannelEvents(args.Channel);
            client.ChannelUpdated += (sender, args) => SubscribeToChannelEvents(args.Channel);
            client.ChannelInvited += (sender, args) => SubscribeToChannelEvents(args.Channel);
            client.ChannelJoined += (sender, args) => SubscribeToChannelEvents(args.Channel);
            client.ChannelSynchronizationChange += (sender, args) => SubscribeToChannelEvents(args.Channel);
            // Only the Completed status counts; it sets the shared flag and sends SyncCompleted
            // under the ChatListView key through MessagingCenter.
            client.ClientSynchronization += (sender, args) => { if (args.Status == ChatClient.SynchronizationStatus.Completed) { Util.Instance.ChatSdkSyncCompleted = true; MessagingCenter.Send<string>("ChatListView", "SyncCompleted"); } };
            // On Connected, an existing ChatData model is kept; a new one is made only when none
            // exists yet.
            client.ConnectionStateChange += (sender, args) => { if (args.State == ChatClient.ClientConnectionState.Connected) { Settings.ChatSdkRegistered = true; Util.Instance.ChatData = Util.Instance.ChatData ?? new Models.Chat.ChatDataModel(); } };
            client.Error += (sender, args) => Logger.ReportError($"ChatClient: {client}, Error: {args.ErrorInfo.Message}, code: {args.ErrorInfo.Code}, status: {args.ErrorInfo.Status}");
            // Both expiry events fetch a fresh token for the last identity on a background task
            // and push it into the same client; this requires SetTokenProvider to have run.
            client.TokenAboutToExpire += (sender, args) => Task.Run(async () => { var token = await tokenProvider.GetTokenWithLastIdentityUsed(); client.UpdateToken(token, new UpdateTokenStatusListener(client)); });
            client.TokenExpired += (sender, args) => Task.Run(async () => { var token = await tokenProvider.GetTokenWithLastIdentityUsed(); client.UpdateToken(token, new UpdateTokenStatusListener(client)); });
        }

        public void SubscribeToChannelEvents(Channel channel)
        {
            // The channel model is rebuilt on every event. IsChannelChat is true only for a
            // non-empty friendly name. The activity time is the last message date when the channel
            // has both a last index and a date, and its creation date otherwise, so a channel with
            // no messages sorts by when it was created.
            ChatDataHelper.AddOrUpdateChannel(new Models.Chat.Channel() { ClientId = GetClientId(channel), IsArchived = GetArchiveStatus(channel), Sid = channel.Sid, Name = channel.FriendlyName, Type = $"{channel.Type}", ChannelDisplayName = channel.FriendlyName, IsChannelChat = !string.IsNullOrEmpty(channel.FriendlyName), LastActivityTimeStamp = channel.LastMessageIndex != null && channel.LastMessageDate != null ? DateTimeHelper.FromUnixTime(channel.LastMessageDate.Time) : Convert.ToDateTime(channel.DateCreated) });

            // A null last index means no messages yet, so the count request is skipped.
            if (channel.LastMessageIndex != null)
            {
                channel.GetMessagesCount(new MessagesCountCallbackListener(channel));
            }

            channel.Messages.GetLastMessages(1, new MessagesCallbackListener(channel, false, false));

            var channelMembers = new ObservableRangeCollection<Models.Chat.Member>();
            var twilioChannelMembers = channel.Members.MembersList.ToList();

            ChatDataHelper.UpdateChannelMembersCount(channel.Sid, twilioChannelMembers.Count());

            foreach (var twilioMember in twilioChannelMembers)
            {
                // Member names are a fixed placeholder; only Sid, Identity and the current-user
                // flag carry data.
                var twilioUserFriendlyName = "...";
                channelMembers.Add(new Models.Chat.Member() { Sid = twilioMember.Sid, Identity = twilioMember.Identity, Name = twilioUserFriendlyName, IsCurrentUser = twilioMember.Identity == Util.Instance.CurrentChatUserId });
                // This runs once per member with the same growing collection, so after the loop
                // the stored list holds every member; a channel with no members never reaches this
                // call.
                ChatDataHelper.UpdateChannelMembers(channel.Sid, channelMembers);
            }

            // Add returns false for a sid already seen, so the mirroring above runs on every event
            // while the handlers below attach once per sid per client.
            if (!subscribedChannelSids.Add(channel.Sid))
            {
                return;
            }

            channel.TypingStarted += (sender, args) => { ChatDataHelper.UpdateUsersTyping(channel.Sid, args.Member.Identity, true); };
            channel.TypingEnded += (sender, args) => { ChatDataHelper.UpdateUsersTyping(channel.Sid, args.Member.Identity, false); };
            channel.MemberDeleted += (sender, args) => { ChatDataHelper.RemoveChannelMember(channel.Sid, args.Member.Identity); };
            channel.SynchronizationChanged += (sender, args) => { if (args.Channel.SynchronizationStatus.Equals(Channel.ChannelStatus.Joined)) ChatDataHelper.AddOrUpdateChannel(new Models.Chat.Channel() { ClientId = GetClientId(channel), IsArchived = GetArchiveStatus(channel), Sid = args.Channel.Sid, Name = args.Channel.FriendlyName, Type = $"{args.Channel.Type}", ChannelDisplayName = args.Channel.FriendlyName, IsChannelChat = !string.IsNullOrEmpty(channel.FriendlyName), LastActivityTimeStamp = args.Channel.LastMessageIndex != null && args.Channel.LastMessageDate != null ? DateTimeHelper.FromUnixTime(args.Channel.LastMessageDate.Time) : Convert.ToDateTime(args.Channel.DateCreated) }); };

            channel.MessageAdded += (sender, args) =>
            {
                var messages = new ObservableRangeCollection<Models.Chat.Message>();
                // Each new message is sent as a one-item collection, and the count is requested
                // again afterwards so the stored total keeps up.
                messages.Add(new Models.Chat.Message() { Sid = args.Message.Sid, Index = (int)args.Message.MessageIndex, SenderIdentity = args.Message.Member?.Identity, Body = args.Message.MessageBody, TimeStamp = Convert.ToDateTime(args.Message.DateCreated) });
                ChatDataHelper.UpdateChannelMessages(channel.Sid, messages, true, true);
                channel.GetMessagesCount(new MessagesCountCallbackListener(channel));
            };
        }

        public TwilioTokenProvider GetTokenProvider()
        {
            return tokenProvider;
        }

        public void SetTokenProvider(TwilioTokenProvider tokenProvider)
        {
            this.tokenProvider = tokenProvider;
        }

        public void SetDeviceToken(object token)
        {
            this.deviceToken = (string)token;

            if (this.chatClient != null && deviceToken != null)
            {
                this.chatClient.RegisterFCMToken(new ChatClient.FCMToken(deviceToken), new RegisterFCMTokenStatusListener());
            }
        }

        public object GetDeviceToken()
        {
            return deviceToken;
        }

        public void CreateChannel(string friendlyName)
        {
            chatClient.Channels.CreateChannel(friendlyName, Channel.ChannelType.Private, new CreateChannelCallbackListener());
        }

        public void SendMessage(string messagetext, string channelSid, bool isFirstTimeChat = false)
        {
            if (isFirstTimeChat)
            {
                // A first-time chat goes through GetChannel, with a listener that carries the
                // text, instead of the subscribed list used below.
                chatClient.Channels.GetChannel(channelSid, new GetNewChannelCallbackListener(this, channelSid, messagetext));
                return;
            }

            // First throws InvalidOperationException when the sid is not among the subscribed
            // channels; the same holds in GetLastMessages, GetMessagesBeforeIndex and
            // SendTypingIndicator.
            this.currentChannel = chatClient.Channels.SubscribedChannels.First(c => c.Sid == channelSid);
            var options = Message.InvokeOptions().WithBody(messagetext);
            currentChannel.Messages.SendMessage(options, new SendMessageCallbackListener(messagetext));
        }

        public async Task<bool> GetAllMessages(string channelSid)
        {
            await Task.Run(() =>
            {
                Util.Instance.ConversationLoaded = false;
                int increment = 50;
                // Walks down from the stored MessagesCount in pages of 50 and asks for the 50
                // messages before each index. With a count of 120, i takes 120, 70, 20 and -30;
                // the last becomes index 20, and the loop stops at -80. A count of 0 makes one
                // request before index 50. The channel must be in ChatData, or First throws.
                for (int i = Util.Instance.ChatData.Channels.First(c => c.Sid == channelSid).MessagesCount; i > -increment; i -= increment)
                {
                    var index = i > 0 ? i : (i + increment);
                    GetMessagesBeforeIndex(channelSid, increment, index);
                }
                // The loop only starts the requests; their results arrive later through
                // MessagesCallbackListener, so the flag turns true once every page has been
                // requested.
                Util.Instance.ConversationLoaded = true;
            });

            return Util.Instance.ConversationLoaded;
        }

        public void GetLastMessages(string channelSid, int count)
        {
            this.currentChannel = chatClient.Channels.SubscribedChannels.First(c => c.Sid == channelSid);
            currentChannel.Messages.GetLastMessages(count, new MessagesCallbackListener(currentChannel, false, true));
        }

        public void GetMessagesBeforeIndex(string channelSid, int count, int index)
        {
            this.currentChannel = chatClient.Channels.SubscribedChannels.First(c => c.Sid == channelSid);
            currentChannel.Messages.GetMessagesBefore((long)index, count, new MessagesCallbackListener(currentChannel, false, true));
        }

        public void MarkAllMessagesAsRead(string channelSid)
        {
            // Blank sids are ignored. A channel that is not subscribed is fetched by sid and
            // handled by MarkAllMessagesAsReadCallBackListener instead.
            if (!string.IsNullOrWhiteSpace(channelSid))
            {
                this.currentChannel = chatClient.Channels.SubscribedChannels.FirstOrDefault(c => c.Sid == channelSid);
                if (this.currentChannel != null)
                {
                    this.currentChannel.Messages.SetAllMessagesConsumedWithResult(new SetAllMessagesConsumedCallbackListener(channelSid));
                }
                else
                {
                    this.chatClient.Channels.GetChannel(channelSid, new MarkAllMessagesAsReadCallBackListener());
                }
            }
        }

        public void SendTypingIndicator(string channelSid)
        {
            this.currentChannel = chatClient.Channels.SubscribedChannels.First(c => c.Sid == channelSid);
            currentChannel.Typing();
        }

        public string GetClientId(Channel channel)
        {
            try
            {
                // Reads "clientId" from the channel's JSON attributes; a missing key or missing
                // attributes throw, and the method returns null.
                return channel.Attributes.JSONObject.GetString("clientId");
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool GetArchiveStatus(Channel channel)
        {
            try
            {
                // A missing or unreadable "archived" attribute throws and counts as not archived.
                return channel.Attributes.JSONObject.GetBoolean("archived");
            }
            catch (Exception)
            {
                return false;
            }
        }

        public class FcmMessageBroadcastReceiver : BroadcastReceiver
        {
            /// <summary>
            /// This is a plain delegate field, not an event; the helper's constructor adds its
            /// handler with +=.
            /// </summary>
            public FcmMessageEventHandler FcmMessage;

            public class FcmMessageEventArgs : EventArgs
            {
                public FcmMessageEventArgs(RemoteMessage remoteMessage)
                {
                    RemoteMessage = remoteMessage;
                }
                public RemoteMessage RemoteMessage { get; }
            }

            public delegate void FcmMessageEventHandler(object sender, FcmMessageEventArgs e);

            protected virtual void OnFcmMessage(FcmMessageEventArgs e)
            {
                if (FcmMessage != null)
                    FcmMessage(this, e);
            }

            public override void OnReceive(Context context, Intent intent)
            {
                // Expects the pushed RemoteMessage under the "message" extra; any other parcelable
                // there makes the cast throw.
                var remoteMessage = (RemoteMessage)intent.GetParcelableExtra("message");
                OnFcmMessage(new FcmMessageEventArgs(remoteMessage));
            }
        }
    }
}
