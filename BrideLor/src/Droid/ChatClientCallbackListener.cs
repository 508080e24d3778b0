/*
 * Handles the result of creating the Twilio chat client. On failure it logs and broadcasts
 * "ClientNotCreated" to ChatListView subscribers. On success it records the current user in the
 * shared Util.Instance state and hands the client to TwilioChatHelper for event subscription. It
 * then sets the sync flags, announces "SyncCompleted" and copies each subscribed channel into
 * local chat data through ChatDataHelper. Channels not yet fully synchronized are watched until
 * they reach All, and public channels are requested last.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Com.Twilio.Chat;
using BrideLor.Droid.Helpers;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.Models.Chat;
using Xamarin.Forms;
using Channel = Com.Twilio.Chat.Channel;
using Member = BrideLor.Models.Chat.Member;

#endregion

namespace BrideLor.Droid
{
    public class ChatClientCallbackListener : CallbackListener<ChatClient>
    {
        private readonly TwilioChatHelper twilioChatHelper;

        /// <summary>
        /// The same helper instance receives the client here and later serves every channel
        /// conversion and event subscription in this listener.
        /// </summary>
        public ChatClientCallbackListener(TwilioChatHelper twilioChatHelper)
        {
            this.twilioChatHelper = twilioChatHelper;
        }

        public override void OnError(ErrorInfo errorInfo)
        {
            Logger.ReportError($"{nameof(ChatClientCallbackListener)} {errorInfo}");
            
            // Chat list subscribers use this message to learn that no client exists, since nothing
            // else is raised on failure.
            MessagingCenter.Send("ChatListView", "ClientNotCreated");
        }
        
        public override void OnSuccess(ChatClient result)
        {
            try
            {
                Settings.ChatSdkRegistered = true;
                // ChatData and ChatUsers are created only when absent, so data from an earlier
                // session or run is kept.
                Util.Instance.ChatData = Util.Instance.ChatData ?? new ChatDataModel();
                Util.Instance.ChatData.CurrentUserIdentity = result.Users.MyUser.Identity;
                
                Util.Instance.ChatUsers = Util.Instance.ChatUsers ?? new Dictionary<string, Member>();
                // The TryGetValue guard keeps Add from throwing when the current identity was
                // already stored, for example when this callback runs a second time.
                if (!Util.Instance.ChatUsers.TryGetValue(result.Users.MyUser.Identity, out _))
                {
                    Util.Instance.ChatUsers.Add(result.Users.MyUser.Identity, new Member
                    {
                        Sid = "",
                        Identity = result.Users.MyUser.Identity,
                        Name = result.Users.MyUser.FriendlyName,
                        IsCurrentUser = true,
                        HasAllUserDetails = true
                    });
                }

                // The helper gets the client before its events are subscribed and before any
                // channel below is processed.
                twilioChatHelper.SetChatClient(result);

                twilioChatHelper.SubscribeToClientEvents(result);

                // Channels come back newest first, ordered by the date of their last message.
                var userChannels = result.Channels.GetSubscribedChannelsSortedBy(Channels.SortCriterion.LastMessage, Channels.SortOrder.Descending);
                // These flags and the "SyncCompleted" message go out before the loop, so listeners
                // can see sync as complete while channels are still being added.
                Util.Instance.HasChannels = userChannels.Any();
                Util.Instance.ChatSdkSyncCompleted = true;

                MessagingCenter.Send("ChatListView", "SyncCompleted");

                foreach (Channel channel in userChannels)
                {
                    // A channel counts as a named channel chat only when it has a non-empty
                    // friendly name.
                    var newChannel = new BrideLor.Models.Chat.Channel
                    {
                        ClientId = twilioChatHelper.GetClientId(channel),
                        IsArchived = twilioChatHelper.GetArchiveStatus(channel),
                        Sid = channel.Sid,
                        Name = channel.FriendlyName,
                        IsChannelChat = !string.IsNullOrEmpty(channel.FriendlyName),
                        Type = $"{channel.Type}",
                        ChannelDisplayName = channel.FriendlyName
                    };

                    // The activity time is the last message date when a message exists, otherwise
                    // the creation date; with neither, the timestamp is left unset.
                    if (channel.LastMessageIndex != null && channel.LastMessageDate != null)
                    {
                        newChannel.LastActivityTimeStamp = DateTimeHelper.FromUnixTime(channel.LastMessageDate.Time);
                    }
                    else if (channel.DateCreated != null)
                    {
                        newChannel.LastActivityTimeStamp = DateTimeHelper.FromUnixTime(channel.DateCreatedAsDate.Time);
                    }

                    ChatDataHelper.AddOrUpdateChannel(newChannel);

                    // Fully synchronized channels get their events subscribed now. The others get
                    // a handler that does the same work once they reach All.
                    if (channel.SynchronizationStatus.Equals(Channel.ChannelSynchronizationStatus.All))
                    {
                        twilioChatHelper.SubscribeToChannelEvents(channel);
                    }
                    else
                    {
                        channel.SynchronizationChanged += ChannelSynchronizationChanged;
                    }
                }

                // Public channels are fetched after the subscribed ones, and the paginator
                // listener walks every page.
                result.Channels.GetPublicChannelsList(new PublicChannelPaginatorCallbackListener(result));
            }
            catch (Exception ex)
            {
                // An exception here stops the remaining channels from being processed and is only
                // logged, even though "SyncCompleted" may already have been sent.
                Logger.ReportException(ex);
            }
        }

        /// <summary>
        /// Runs on every status change but acts only when the channel reaches All. It then rebuilds
        /// the channel record with the same fields as OnSuccess.
        /// </summary>
        private void ChannelSynchronizationChanged(object sender, SynchronizationChangedEventArgs args)
        {
            if (args.Channel.SynchronizationStatus.Equals(Channel.ChannelSynchronizationStatus.All))
            {
                // The handler is detached before subscribing, so later status changes cannot
                // subscribe the channel's events a second time.
                args.Channel.SynchronizationChanged -= ChannelSynchronizationChanged;
                twilioChatHelper.SubscribeToChannelEvents(args.Channel);
                var newChannel = new BrideLor.Models.Chat.Channel()
                {
                    ClientId = twilioChatHelper.GetClientId(args.Channel),
                    IsArchived = twilioChatHelper.GetArchiveStatus(args.Channel),
                    Sid = args.Channel.Sid,
                    Name = args.Channel.FriendlyName,
                    Type = $"{args.Channel.Type}",
                    ChannelDisplayName = args.Channel.FriendlyName,
                    IsChannelChat = !string.IsNullOrEmpty(args.Channel.FriendlyName)
                };

                // Sets the timestamp with the same fallback used in OnSuccess.
                if (args.Channel.LastMessageIndex != null && args.Channel.LastMessageDate != null)
                {
                    newChannel.LastActivityTimeStamp = DateTimeHelper.FromUnixTime(args.Channel.LastMessageDate.Time);
                }
                else if (args.Channel.DateCreated != null)
                {
                    newChannel.LastActivityTimeStamp = DateTimeHelper.FromUnixTime(args.Channel.DateCreatedAsDate.Time);
                }

                ChatDataHelper.AddOrUpdateChannel(newChannel);
            }
        }            
    }
}
