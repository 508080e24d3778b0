/*
 * Chat state for data binding. ChatDataModel holds the current user's identity and a collection of
 * Channel objects. Each Channel holds members, messages and display fields, and raises
 * PropertyChanged from its setters so bound views refresh. Several setters fill other properties:
 * LastActivityTimeStamp sets its humanized string, Members sets IsGroupChat, UnreadMessagesCount
 * sets HasUnreadMessages, and LastMessage sets TrimmedLastMessage. Members reads IsChannelChat
 * when it is assigned, so IsChannelChat has to be set first for the group flag to include it.
 * Member.DisplayName prefers a name from the shared Util.Instance.ChatUsers lookup, and Message
 * and Member raise no change notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Humanizer;
using BrideLor.Helpers;

namespace BrideLor.Models.Chat
{
    public class ChatDataModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as an empty collection, so reads before the first assignment never see null.
        /// </summary>
        private ObservableRangeCollection<Channel> _channels = new ObservableRangeCollection<Channel>();

        private string _currentUserIdentity;
        public string CurrentUserIdentity
        {
            get => _currentUserIdentity;
            set
            {
                _currentUserIdentity = value;
                OnPropertyChanged();
            }
        }

        public ObservableRangeCollection<Channel> Channels
        {
            get => _channels;
            set
            {
                _channels = value;
                OnPropertyChanged();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class Channel : INotifyPropertyChanged
    {
        private bool _isChannelChat;
        private bool _isArchived;
        private string _lastActivityTimeStampString;
        private DateTime _timeStamp;
        private ObservableRangeCollection<Member> _members = new ObservableRangeCollection<Member>();
        private List<Message> _messages = new List<Message>();
        private int _msgscount;
        private int _unreadmsgscount;
        public string _channelDisplayName;
        private string _channelInitials; 
        private Message _lastMessage;
        private string _trimmedLastMessage;
        private bool _hasUnreadMessages;
        private string _photoUrl;
        private bool _isPhotoUrlAvailable;
        private bool _isGroupChat;
        public string ClientId { get; set; }
        public string Sid { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public bool MessagesUpdated { get; set; }
        public int MembersCount { get; set; }
        public bool IsChannelChat
        {
            get => _isChannelChat;
            set
            {
                _isChannelChat = value;
                OnPropertyChanged();
            }
        }
        public bool IsArchived
        {
            get => _isArchived;
            set
            {
                _isArchived = value;
                OnPropertyChanged();
            }
        }
        public string LastActivityTimeStampString
        {
            get => _lastActivityTimeStampString;
            set
            {
                _lastActivityTimeStampString = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting this raises two notifications, first for LastActivityTimeStampString through its
        /// setter and then for this property.
        /// </summary>
        public DateTime LastActivityTimeStamp
        {
            // Convert.ToDateTime on a DateTime returns the same value, so the getter hands back
            // the stored timestamp unchanged.
            get => Convert.ToDateTime(_timeStamp);
            set
            {
                _timeStamp = value;
                LastActivityTimeStampString = DateTimeHelper.HumanizeDateForChat(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only assigning a new collection recomputes IsGroupChat; adding to or removing from the
        /// current collection does not.
        /// </summary>
        public ObservableRangeCollection<Member> Members
        {
            get => _members;
            set
            {
                _members = value;
                // A channel chat is always a group, and otherwise more than two members makes one:
                // 2 members gives false, 3 gives true. The value must not be null, since its Count
                // is read.
                IsGroupChat = IsChannelChat || value.Count > 2;
                OnPropertyChanged();
            }
        }

        public List<Message> Messages
        {
            get => _messages;
            set
            {
                _messages = value;
                OnPropertyChanged();
            }
        }

        public int MessagesCount
        {
            get => _msgscount;
            set
            {
                _msgscount = value;
                OnPropertyChanged();
            }
        }

        public int UnreadMessagesCount
        {
            get => _unreadmsgscount;
            set
            {
                _unreadmsgscount = value;
                // Keeps HasUnreadMessages in step with the count: 0 gives false, 5 gives true.
                HasUnreadMessages = value > 0;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Plain list with no change notification, so views bound to it are not told when it is
        /// edited.
        /// </summary>
        public List<string> UsersTyping { get; set; } = new List<string>();

        public string ChannelDisplayName
        {
            get => _channelDisplayName;
            set
            {
                _channelDisplayName = value;
                OnPropertyChanged();
            }
        }

        public string ChannelInitials
        {
            get => _channelInitials;
            set
            {
                _channelInitials = value;
                OnPropertyChanged();
            }
        }

        public Color ChannelInitialsColor
        {
            // Computed on each read from ChannelInitials, and it raises no notification of its own
            // when the initials change.
            get => (Color)ChatHelper.GetNameInitialsColor(ChannelInitials);
        }

        public Message LastMessage
        {
            get => _lastMessage;
            set
            {
                _lastMessage = value;
                // The value must not be null, because its Body is read right after it is stored.
                if (string.IsNullOrEmpty(LastMessage.Body) || LastMessage.Body.Length < 40)
                {
                    // A null or empty body becomes "", and a body under 40 characters is kept
                    // whole.
                    TrimmedLastMessage = LastMessage.Body ?? ""; 
                }
                else
                {
                    // A body of 40 or more characters keeps its first 40 and gets "..." appended.
                    // A 45-character body gives 43 characters, and exactly 40 also gets the
                    // suffix.
                    TrimmedLastMessage = LastMessage.Body.Substring(0, Math.Min(40, LastMessage.Body.Length)) + "...";
                }
                OnPropertyChanged();
            }
        }

        public string TrimmedLastMessage
        {
            get => _trimmedLastMessage;
            set
            {
                _trimmedLastMessage = value;
                OnPropertyChanged();
            }
        }

        public bool HasUnreadMessages
        {
            get => _hasUnreadMessages;
            set
            {
                _hasUnreadMessages = value;
                OnPropertyChanged();
            }
        }

        public string PhotoUrl
        {
            get => _photoUrl;
            set
            {
                _photoUrl = value;
                OnPropertyChanged();
            }
        }

        public bool IsPhotoUrlAvailable
        {
            get => _isPhotoUrlAvailable;
            set
            {
                _isPhotoUrlAvailable = value;
                OnPropertyChanged();
            }
        }

        public bool IsGroupChat
        {
            get => _isGroupChat;
            set
            {
                _isGroupChat = value;
                OnPropertyChanged();
            }
        }
        public int AlertDigits
        {
            // Number of characters in the decimal unread count: 7 gives 1, 12 gives 2, 150 gives
            // 3. It is not notified when the count changes.
            get => $"{UnreadMessagesCount}".Length;
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class Message
    {
        private DateTime _timeStamp;
        public int Index { get; set; }
        public string Sid { get; set; }
        public string Body { get; set; }
        public string TimeStampString
        {
            // Humanized again on every read, so it can change as time passes without any
            // notification.
            get => DateTimeHelper.HumanizeDateForChat(TimeStamp);
        }

        public string SenderIdentity { get; set; }

        public DateTime TimeStamp
        {
            get => Convert.ToDateTime(_timeStamp);
            set => _timeStamp = value;
        }
    }

    public class Member
    {
        public string Sid { get; set; }
        public string Identity { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Name { get; set; }
        public string DisplayName
        {
            get
            {
                // An entry in the shared ChatUsers lookup keyed by Identity wins over this
                // member's own Name, which is used when the lookup is null or has no entry.
                if (Util.Instance.ChatUsers != null && Util.Instance.ChatUsers.TryGetValue(Identity, out Member member))
                {
                    return member.Name;
                }
                return Name;
            }
        }

        /// <summary>
        /// Built from DisplayName, so the initials follow the shared lookup too.
        /// </summary>
        public string NameInitials => ChatHelper.GetNameInitials(DisplayName);
        public bool IsCurrentUser { get; set; }
        public bool HasAllUserDetails { get; set; }
        public string PhotoUrl { get; set; }
    }

    public class CreateChannelResponse
    {
        public string Sid { get; set; }
    }
}
