/*
 * Keeps the shared chat state on Util.Instance in step with channel, member, message and typing
 * events, and informs the UI through MessagingCenter. Channels live in
 * Util.Instance.ChatData.Channels and are found by Sid. Users live in the Util.Instance.ChatUsers
 * dictionary, keyed by Identity. Util.Instance.UnreadChatMessagesCount holds the unread total over
 * non-archived channels and is rebuilt from zero when a channel's archive flag or unread count
 * changes. After a change, the methods send messages such as "UpdateList" to ChatListView,
 * "UpdateUnreadChatMessagesCounts" to Footer and "UpdateConversation" or "ClosePage" to
 * ConversationListView. Most methods do nothing while ChatData is null or the Sid is unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrideLor.Models.Chat;
using Xamarin.Forms;

namespace BrideLor.Helpers
{
    public static class ChatDataHelper
    {
        public static void AddOrUpdateChannel(Channel ch)
        {
            // Without ChatData the event is dropped, and the channel is not stored anywhere.
            if (Util.Instance.ChatData != null)
            {
                var res = Util.Instance.ChatData;
                if (res.Channels != null && res.Channels.Any(c => c.Sid == ch.Sid))
                {
                    // For an existing channel, only the timestamp, display name, chat flag and
                    // archive flag are copied onto the stored object; its members, messages and
                    // counts are kept.
                    Util.Instance.ChatData.Channels.First(s => s.Sid == ch.Sid).LastActivityTimeStamp = ch.LastActivityTimeStamp;
                    // A non-empty display name marks the stored channel as a named channel chat.
                    // An empty one leaves both the flag and the stored name unchanged.
                    if (!string.IsNullOrEmpty(ch.ChannelDisplayName))
                    {
                        Util.Instance.ChatData.Channels.First(s => s.Sid == ch.Sid).IsChannelChat = true;
                        Util.Instance.ChatData.Channels.First(s => s.Sid == ch.Sid).ChannelDisplayName = ch.ChannelDisplayName;
                    }
                    Util.Instance.ChatData.Channels.First(s => s.Sid == ch.Sid).IsArchived = ch.IsArchived;
                    // The total restarts at zero because IsArchived may just have changed.
                    // Archived channels are skipped: unread counts 3 and 2 with the second
                    // archived give 3.
                    Util.Instance.UnreadChatMessagesCount = 0;
                    Util.Instance.ChatData.Channels
                        .Where(x => (!x.IsArchived))
                        .ToList()
                        .ForEach(e =>
                        { Util.Instance.UnreadChatMessagesCount += e.UnreadMessagesCount; });
                    MessagingCenter.Send<string>("Footer", "UpdateUnreadChatMessagesCounts");
                    MessagingCenter.Send<string, string>("ChatListView", "UpdateList", string.Empty);
                }
                else
                {
                    // For a new channel, the list is created if absent, and the incoming object is
                    // stored as is, with MessagesUpdated set.
                    res.Channels = res.Channels ?? new ObservableRangeCollection<Channel>();
                    ch.MessagesUpdated = true;
                    res.Channels.Add(ch);
                    Util.Instance.ChatData = res;
                    // update ui when there are new members in this new channel otherwise member callbacks update ui. 
                    if (ch.Members.Count > 0)
                    {
                        MessagingCenter.Send<string, string>("ChatListView", "UpdateList", string.Empty);
                    }
                }
            }
        }

        public static void UpdateChannelUnreadMessagesCount(string sid, int? count)
        {
            try
            {
                // A null ChatData gives a null channel, so nothing happens. A null Channels list
                // throws into the catch, which logs and swallows every failure here.
                var channel = Util.Instance.ChatData?.Channels.FirstOrDefault(c => c.Sid == sid);
                if (channel != null)
                {
                    // Removing and re-adding the same object moves the channel to the end of the
                    // collection.
                    Util.Instance.ChatData.Channels.Remove(channel);
                    // A null count means one unread message beyond the stored total, so
                    // MessagesCount 5 gives 6. Otherwise the given count is stored, and
                    // HasUnreadMessages is true only when it is above zero.
                    if (count == null)
                    {
                        channel.HasUnreadMessages = true;
                        channel.UnreadMessagesCount = channel.MessagesCount + 1;
                    }
                    else
                    {
                        channel.HasUnreadMessages = count > 0;
                        channel.UnreadMessagesCount = (int)count;
                    }
                    Util.Instance.ChatData.Channels.Add(channel);
                    Util.Instance.UnreadChatMessagesCount = 0;
                    Util.Instance.ChatData.Channels
                        .Where(x => !x.IsArchived)
                        .ToList()
                        .ForEach(e =>
                        { Util.Instance.UnreadChatMessagesCount += e.UnreadMessagesCount; });
                    MessagingCenter.Send<string>("Footer", "UpdateUnreadChatMessagesCounts");
                }
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }

        public static void UpdateChannelMembers(string sid, ObservableRangeCollection<Member> members)
        {
            // ChatUsers is created on first use, even when the channel is not found.
            Util.Instance.ChatUsers = Util.Instance.ChatUsers ?? new Dictionary<string, Member>();
            if (Util.Instance.ChatData != null && Util.Instance.ChatData.Channels.Any(c => c.Sid == sid))
            {
                // The channel's member list is replaced, not merged.
                Util.Instance.ChatData.Channels.First(c => c.Sid == sid).Members = members;
                foreach (var m in members)
                {
                    // Only identities not yet known are added, flagged with HasAllUserDetails
                    // false. Existing entries stay as they are, and an identity repeated within
                    // members is added once.
                    if (!Util.Instance.ChatUsers.TryGetValue(m.Identity, out _))
                    {
                        m.HasAllUserDetails = false;
                        Util.Instance.ChatUsers.Add(m.Identity, m);
                    }
                }
                MessagingCenter.Send<string, string>("ChatListView", "UpdateList", string.Empty);
            }
        }

        public static void RemoveChannelMember(string sid, string memberIdentity)
        {
            if (Util.Instance.ChatData != null && Util.Instance.ChatData.Channels.Any(c => c.Sid == sid))
            {
                var channel = Util.Instance.ChatData.Channels.First(c => c.Sid == sid);
                // Only the first membership with that identity is removed. When none matches, no
                // message is sent; after a removal, the conversation page is also told to close.
                var membership = channel.Members.FirstOrDefault(x => x.Identity == memberIdentity);
                if (membership != null)
                {
                    channel.Members.Remove(membership);
                    MessagingCenter.Send<string, string>("ChatListView", "UpdateList", string.Empty);
                    MessagingCenter.Send<string>("ConversationListView", "ClosePage");
                }
            }
        }

        public static void UpdateChannelMessages(string sid, ObservableRangeCollection<Message> messages, bool refresh, bool loadConversation)
        {
            if (Util.Instance.ChatData != null && Util.Instance.ChatData.Channels.Any(c => c.Sid == sid))
            {
                // action tells listeners whether messages were appended ("add") or older ones
                // placed before the stored ones ("insert"). It stays "add" when messages is empty
                // or the channel had none; if several channels share the Sid, the last one
                // decides.
                string action = "add";
                foreach (var channel in Util.Instance.ChatData.Channels.Where(c => c.Sid == sid))
                {
                    channel.MessagesUpdated = true;
                    if (messages.Count > 0)
                    {
                        if (channel.Messages.Count > 0)
                        {
                            // Example: stored indices 10 to 19 and incoming 0 to 9 give a max of
                            // 9, below 19, so "insert". Incoming 20 to 29 gives "add".
                            action = messages.Max(m => m.Index) >= channel.Messages.Max(m => m.Index) ? "add" : "insert";
                        }

                        foreach (var message in messages)
                        {
                            // Messages whose Sid is already stored are skipped, so a page that
                            // arrives twice adds nothing.
                            if (!channel.Messages.Any(msg => msg.Sid == message.Sid))
                            {
                                channel.Messages.Add(message);
                            }
                        }
                        // LastMessage is the message with the highest Index, and its TimeStamp
                        // becomes the channel's activity time. The list is then rebuilt, sorted
                        // ascending by Index.
                        var maxIndex = channel.Messages.Max(m => m.Index);
                        channel.LastMessage = channel.Messages.First(m => m.Index == maxIndex);
                        channel.LastActivityTimeStamp = channel.LastMessage.TimeStamp;
                        channel.Messages = channel.Messages.OrderBy(m => m.Index).ToList();
                    }
                }

                // These notifications go out whenever the flags ask for them, even if nothing was
                // added.
                if (refresh)
                {
                    MessagingCenter.Send<string, string>("ChatListView", "UpdateList", action);
                }

                if (loadConversation)
                {
                    MessagingCenter.Send<string, string>("ConversationListView", "UpdateConversation", action);
                }

            }
        }

        public static void UpdateChannelMessagesCount(string sid, int count)
        {
            try
            {
                if (Util.Instance.ChatData != null && Util.Instance.ChatData.Channels.Any(c => c.Sid == sid))
                {
                    // Only the stored total changes; unread counts are untouched and nothing is
                    // sent. Errors are logged and swallowed.
                    Util.Instance.ChatData.Channels.First(c => c.Sid == sid).MessagesCount = count;
                }
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }

	public static void UpdateChannelMembersCount(string sid, int count)
        {
            try
            {
                if (Util.Instance.ChatData != null && Util.Instance.ChatData.Channels.Any(c => c.Sid == sid))
                {
                    // Same pattern as UpdateChannelMessagesCount, applied to MembersCount.
                    Util.Instance.ChatData.Channels.First(c => c.Sid == sid).MembersCount = count;
                }
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }

	 public static void ResetUnreadMessageDisplay(string channelSid)
        {
            // The channel Sid and the reset flag are stored on Util.Instance before
            // UpdateChatListCounts is sent with the same Sid.
            Util.Instance.ResetUnreadMessageCountOnChannelId = channelSid;
            Util.Instance.ResetUnreadMessagesOnChannel = true;
            MessagingCenter.Send<string, string>("ChatListView", "UpdateChatListCounts", channelSid);
        }
	 
        public static void UpdateUsersTyping(string channelSid, string identity, bool isAdd)
        {
            // Acts only for identities already in ChatUsers, so typing from users not yet added by
            // UpdateChannelMembers is ignored. This method does not create ChatUsers, so it must
            // already exist.
            if (Util.Instance.ChatUsers.TryGetValue(identity, out Member user) && Util.Instance.ChatData != null && Util.Instance.ChatData.Channels.Any(c => c.Sid == channelSid))
            {
                if (isAdd)
                {
                    // Typing users are tracked by DisplayName, not by Identity.
                    Util.Instance.ChatData.Channels.First(c => c.Sid == channelSid).UsersTyping.Add(user.DisplayName);
                }
                else
                {
                    Util.Instance.ChatData.Channels.First(c => c.Sid == channelSid).UsersTyping.Remove(user.DisplayName);
                }
                MessagingCenter.Send<string>("ConversationListView", "UsersTyping");
            }
        }
    }
}
