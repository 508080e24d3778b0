/*
 * Builds the rows a chat screen shows for one channel, turning the channel's messages from
 * Util.Instance.ChatData into SimpleChatItem rows mixed with date breaks, a load-earlier row and a
 * pending-send row. BuildDisplay does the work: with "add" it appends messages newer than those
 * shown, and with any other action it prepends older ones, skipping in both cases any message
 * whose Sid is already present. Rows with a negative Index are not messages: -1 marks the
 * load-earlier row, and -2 marks breaks and unsent placeholders. Sender name and avatar visibility
 * are set by a SetIndicators method just before GetChatItem reads the two scratch flags it writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;
using BrideLor.Models;
using BrideLor.Models.Chat;
using BrideLor.ViewModels;
using Xamarin.Forms;
using Zallaria.Mobile.Chat.Models.v1;

namespace BrideLor
{
	public class ChatConversationViewModel : ViewModelBase
	{
		ContactModel _contact;
		string _message;
		Author _me;
		Author _otherAuthor;
		Channel _channel;
		string _conversationChannelSid;
		ObservableCollection<SimpleChatItem> _items;
		/// <summary>
		/// Resolved from DependencyService the first time older messages are requested.
		/// </summary>
		ITwilioChatHelper _twilioChatHelper;
		/// <summary>
		/// Set while a request for older messages is outstanding and cleared by BuildDisplay, so
		/// repeated taps send only one request.
		/// </summary>
		bool _isLoadingMore;
		/// <summary>
		/// Scratch flags written by the SetIndicators methods and read by the next GetChatItem
		/// call; they carry no meaning between messages.
		/// </summary>
		bool _showImageForItem;
		bool _showSenderNameForItem;
		IOrderedEnumerable<Message> _messages;
		/// <summary>
		/// Cache filled by GetMessageAuthor so each known sender maps to one Author instance.
		/// </summary>
		List<Author> _authors;
		bool _firsttimeChat;
		bool _isGroupChat;
		string _loadingConversationsMessage;
		string _usersTyping;
		bool _usersAreTyping;

		public ContactModel Contact
		{
			get => _contact;
			set
			{
				_contact = value;
				OnPropertyChanged("Contact");
			}
		}

		public string Message
		{
			get => _message;
			set
			{
				_message = value;
				OnPropertyChanged("Message");
			}
		}

		public Author Me
		{
			get => _me;
			set
			{
				if (_me != value)
				{
					_me = value;
					OnPropertyChanged("Me");
				}
			}
		}

		public ObservableCollection<SimpleChatItem> Items
		{
			get => _items;
			set
			{
				_items = value;
				OnPropertyChanged("Items");
			}
		}

		public bool FirsttimeChat
		{
			get => _firsttimeChat;
			set
			{
				_firsttimeChat = value;
				OnPropertyChanged("FirsttimeChat");
			}
		}

		public bool IsGroupChat
		{
			get => _isGroupChat;
			set
			{
				_isGroupChat = value;
				OnPropertyChanged("IsGroupChat");
			}
		}

		public string ConversationChannelSid
		{
			get => _conversationChannelSid;
			set
			{
				_conversationChannelSid = value;
				OnPropertyChanged("ConversationChannelSid");
			}
		}

		public string LoadingConversationsMessage
		{
			get => _loadingConversationsMessage;
			set
			{
				_loadingConversationsMessage = value;
				OnPropertyChanged("LoadingConversationsMessage");
			}
		}

		public string UsersTyping
		{
			get => _usersTyping;
			set
			{
				_usersTyping = value;
				OnPropertyChanged("UsersTyping");
			}
		}

		public bool UsersAreTyping
		{
			get => _usersAreTyping;
			set
			{
				_usersAreTyping = value;
				OnPropertyChanged("UsersAreTyping");
			}
		}

		public ICommand LoadOlderMessagesCommand { get; private set; }

		public EventHandler MessagesLoaded { get; set; }

		public ChatConversationViewModel(ContactModel contact, bool firsttimeChat, Channel channel = null)
		{
			Contact = contact;
			FirsttimeChat = firsttimeChat;
			ConversationChannelSid = channel?.Sid;

			_authors = new List<Author>();

			// In a first-time chat the channel members are not read, so Me stays null and the
			// "LoadMore" label is not set.
			if (!FirsttimeChat)
			{
				SetChannelUsers(channel);
				LoadingConversationsMessage = ResourceHandler.GetPropertyValue("LoadMore");
			}

			// Only issues the request for 15 older messages; the loading flag stays set until
			// BuildDisplay runs.
			LoadOlderMessagesCommand = new Command(() =>
			{
				if (_isLoadingMore)
				{
					return;
				}

				_isLoadingMore = true;
				LoadingConversationsMessage = ResourceHandler.GetPropertyValue("LoadingMessages");

				if (_twilioChatHelper == null)
				{
					_twilioChatHelper = DependencyService.Get<ITwilioChatHelper>();
				}

				// Skips the load-earlier row and breaks or placeholders; for example, rows with
				// indexes -1, -2, 40 and 41 give 40.
				var minIndex = Items.Where(x => x.Index != -1 && x.Index != -2).Min(x => x.Index);
				_twilioChatHelper.GetMessagesBeforeIndex(_channel.Sid, 15, minIndex);
			});

			Items = new ObservableCollection<SimpleChatItem>();
		}

		/// <summary>
		/// Syncs the rows with the channel's current messages; "add" appends at the end, and any
		/// other value inserts at position k near the top.
		/// </summary>
		public void BuildDisplay(string action = "add")
		{
			if (Items.Any())
			{
				// Clears any "sending" note on the last row before new rows arrive.
				Items.Last().SubText = string.Empty;
			}

			if (Items == null)
			{
				return;
			}

			_channel = Util.Instance.ChatData.Channels.FirstOrDefault(c => c.Sid == ConversationChannelSid);
			if (_channel == null)
			{
				Logger.ReportError($"Channel {ConversationChannelSid} does not exist in Util");
				return;
			}

			// The highest index among rows other than the load-earlier row, or -1 for an empty
			// list; newer messages start above it.
			var useIndex = Items.Any() ? Items.Where(x => x.Index != -1).Max(x => x.Index) : -1;

			// Example: the rows end with message 41 followed by an unsent placeholder; if the
			// channel now holds message 42, the placeholder takes index 42 and its Sid, so the
			// loop below finds it by Sid and does not add it twice; with no message 42 the
			// placeholder is dropped.
			if (useIndex != -1 && Items.Last().Index == -2)//existing item? if so, update last message item to have index +1 (first new message) to sync with subsequent snippet
			{
				var lastMessage = _channel.Messages.FirstOrDefault(x => x.Index == useIndex + 1);

				if (lastMessage == null)
				{
					var lastItem = Items.Last();
					Items.Remove(lastItem);
				}
				else
				{
					Items.Last().Index = useIndex + 1;
					Items.Last().Sid = lastMessage.Sid;
					Items.Last().SubText = string.Empty;
				}
			}

			if (action == "insert")
			{
				useIndex = Items.Any() ? Items.Where(x => x.Index != -1).Min(x => x.Index) : -1;        
			}

			if (action == "add")
			{
				// Example: with useIndex 41 only messages 42 and later are taken, in ascending
				// order so that each is appended after the one before.
				_messages = useIndex == -1 ? _channel.Messages.OrderBy(m => m.Index) : _channel.Messages.Where(x => x.Index > useIndex).OrderBy(m => m.Index);
			}
			else
			{
				_messages = useIndex == -1 ? _channel.Messages.OrderBy(m => m.Index) : _channel.Messages.Where(x => x.Index < useIndex).OrderBy(m => m.Index);
			}

			if (action == "insert")
			{
				// An insert walks all channel messages newest first; those already shown are
				// skipped by Sid, and inserting each older one at the same position k pushes the
				// newer ones down, leaving the list in ascending order.
				_messages = _channel.Messages.OrderByDescending(m => m.Index);
			}

			// Nothing to show, so the flag is cleared and the command can fire again.
			if (_messages.Count() == 0)
			{
				_isLoadingMore = false;
				return;
			}

			var loadMoreItem = Items.FirstOrDefault(x => x.Index == -1);

			// The insert position for older messages: 1 keeps the load-earlier row on top, and 0
			// applies once that row is removed here.
			int k = 1;

			// The channel reports more messages than are loaded, so a load-earlier row must exist;
			// once everything is loaded, the row is removed.
			if (_channel.MessagesCount > _channel.Messages.Count)
			{
				if (loadMoreItem == null)
				{
					Items.Add(GetNonChatItem(AppConstants.ChatTemplateType.LoadPrevious, string.Empty, DateTime.Now));
					k = 1;
				}
			}
			else if(loadMoreItem != null)
			{
				Items.Remove(loadMoreItem);
				k = 0;
			}

            foreach (var message in _messages)
			{
				// Matching by Sid makes repeated calls over the same messages add nothing.
				var existingItem = Items.FirstOrDefault(m => m.Sid == message.Sid);
                if (existingItem == null)
                {
                    if (action == "add")
                    {
						var nextMessage = _messages.Where(x => x.Index == message.Index + 1).FirstOrDefault();
                        if (Items.Count == 0 || (Items.Count == 1 && Items[0].Index == -1))
                        {
                            Items.Add(GetNonChatItem(AppConstants.ChatTemplateType.Break, String.Empty, message.TimeStamp));
                            SetIndicatorsForAddItem(message, -1, nextMessage);
                            Items.Add(GetChatItem(message));
                        }
                        else
                        {
                            // A break is added whenever the calendar date differs from the last
                            // row's date.
                            if (message.TimeStamp.Date != Items.Last().MessageDate.Date)
                            {
                                Items.Add(GetNonChatItem(AppConstants.ChatTemplateType.Break, string.Empty, message.TimeStamp));
                            }

                            SetIndicatorsForAddItem(message, Items.IndexOf(Items.Last()), nextMessage);
                            Items.Add(GetChatItem(message));
                        }
                    }
                    else
                    {
                        var previousMessage = _messages.Where(x => x.Index == message.Index - 1).FirstOrDefault();

                        if (Items.Count == 0 || (Items.Count == 1 && Items[0].Index == -1))
                        {
                            SetIndicatorsForInsertItem(message, -1, previousMessage);
                            Items.Insert(k, GetChatItem(message));
                        }
                        else
                        {
                            // firstResusableMessage is the oldest real message row; firstItem is
                            // the top row below the load-earlier row.
                            var firstResusableMessage = Items.First(x => x.Index != -1 && x.Index != -2);
                            var firstItem = Items.First(x => x.Index != -1);
                            // A top break for the same day as the older message is dropped,
                            // because that message belongs above it on that day.
                            if (firstItem.TemplateType == AppConstants.ChatTemplateType.Break)
                            {
                                if (message.TimeStamp.Date == firstResusableMessage.MessageDate.Date)
                                {
                                    Items.Remove(firstItem);
                                }
                            }

                            // For an older message from another day, a break carrying the later
                            // day's date goes in at k, and the message inserted next at k lands
                            // above it.
                            if (message.TimeStamp.Date != firstResusableMessage.MessageDate.Date)
                            {
                                Items.Insert(k, GetNonChatItem(AppConstants.ChatTemplateType.Break, string.Empty, firstResusableMessage.MessageDate));
                            }

                            SetIndicatorsForInsertItem(message, Items.IndexOf(firstResusableMessage), previousMessage);
                            Items.Insert(k, GetChatItem(message));

							// With no message one index lower in this batch, a break goes above
							// the inserted message, dated from the row that was oldest before the
							// insert.
							if (previousMessage == null)
							{
								Items.Insert(k, GetNonChatItem(AppConstants.ChatTemplateType.Break, string.Empty, firstResusableMessage.MessageDate));
							}
                        }
                    }
                }
            }

			for (var i = 0; i < 1000000; i++)
			{
				//a slight delay for pagination to work.
			}

			// After an insert only the label is reset; after an add, listeners are told that new
			// messages are in place.
			if (action == "insert")
			{
				LoadingConversationsMessage = ResourceHandler.GetPropertyValue("LoadMore");
			}
			else
			{
				MessagesLoaded?.Invoke(this, EventArgs.Empty);
			}

			_isLoadingMore = false;
		}

		/// <summary>
		/// Own messages show neither avatar nor name. Another sender's message after a break, the
		/// load-earlier row or nothing shows both. After a row from the same sender, that row loses
		/// its avatar and the new row shows only the avatar, so a run shows the name on its first
		/// message and the avatar on its last.
		/// </summary>
		private void SetIndicatorsForAddItem(Message message, int lastItemIndex, Message nextMessage)
		{
			if (message.SenderIdentity == Util.Instance.CurrentChatUserId)
			{
				_showImageForItem = false;
				_showSenderNameForItem = false;
			}
			else
			{
				if (lastItemIndex < 0 || Items[lastItemIndex].Index < 0)
				{
					_showImageForItem = true;
					_showSenderNameForItem = true;
				}
				else
				{
					if (Items[lastItemIndex].SenderIdentity == message.SenderIdentity)
					{
						Items[lastItemIndex].ShowImage = false;
						_showImageForItem = true;
						_showSenderNameForItem = false;
					}
					else
					{
						_showImageForItem = true;
						_showSenderNameForItem = true;
					}
				}
			}
		}

		/// <summary>
		/// The prepend version of SetIndicatorsForAddItem: when the same sender follows, the later
		/// row loses its name and the new row shows the name without the avatar, keeping the name
		/// first and the avatar last in a run.
		/// </summary>
		private void SetIndicatorsForInsertItem(Message message, int lastItemIndex, Message nextMessage)
		{
			if (message.SenderIdentity == Util.Instance.CurrentChatUserId)
			{
				_showImageForItem = false;
				_showSenderNameForItem = false;
			}
			else
			{
				if (lastItemIndex < 0 || (Items[lastItemIndex].Index < 0))
				{
					_showImageForItem = true;
					_showSenderNameForItem = true;
				}
				else
				{
					if (message.SenderIdentity == Items[lastItemIndex].SenderIdentity)
					{
						_showImageForItem = false;
						_showSenderNameForItem = true;
						Items[lastItemIndex].ShowSenderName = false;
					}
					else
					{
						_showImageForItem = true;
						_showSenderNameForItem = true;
					}
				}
			}
		}

		/// <summary>
		/// Own messages use Me as author, and other senders go through the author cache.
		/// </summary>
		SimpleChatItem GetChatItem(Message message)
		{
			var isOther = message.SenderIdentity != Util.Instance.CurrentChatUserId;

			return new SimpleChatItem
			{
				Text = message.Body,
				Author = message.SenderIdentity == Util.Instance.CurrentChatUserId ? Me : GetMessageAuthor(message),
				Sid = message.Sid,
				SenderIdentity = message.SenderIdentity,
				ShowSenderName = _showSenderNameForItem,
				ShowImage = _showImageForItem,
				Index = message.Index,
				TemplateType = isOther ? AppConstants.ChatTemplateType.Incoming : AppConstants.ChatTemplateType.Outgoing,
				DisplayDate = message.TimeStamp.ToString("dddd, MMM dd"),
				DisplayTime = message.TimeStamp.ToString("h:mm tt"),
                MessageDate = message.TimeStamp,
				SubText = string.Empty,
				IsErrorText = false
			};
		}

		/// <summary>
		/// The label compares calendar days in local time: today gives "lblToday", one day earlier
		/// gives "lblYesterday", and anything else gives a weekday and date in the app language.
		/// Index -1 or -2 keeps these rows out of BuildDisplay's index arithmetic.
		/// </summary>
		SimpleChatItem GetNonChatItem(AppConstants.ChatTemplateType conversationTemplate, string displayText, DateTime dateTime)
		{
			var date = DateTime.UtcNow;

			//fix time to local standard
			date = date.ToLocalTime();
			var daydiff = (date.Date - dateTime.ToLocalTime().Date).Days;

			string dateText;
			if (daydiff == 0)
			{
				dateText = ResourceHandler.GetPropertyValue("lblToday").Trim();
			}
			else if (daydiff == 1)
			{
				dateText = ResourceHandler.GetPropertyValue("lblYesterday");
			}
			else
			{
				dateText = dateTime.ToLocalTime().ToString("dddd, MMM dd", new System.Globalization.CultureInfo(BrideLorMainApp.Language));
			}

			return new SimpleChatItem
			{
				Text = displayText,
				Author = Me,
				Sid = ConversationChannelSid,
				Index = conversationTemplate == AppConstants.ChatTemplateType.LoadPrevious ? -1 : -2,
				TemplateType = conversationTemplate,
				DisplayDate = dateText,
				DisplayTime = dateTime.ToString("h:mm tt"),
                MessageDate = dateTime,
				SubText = string.Empty,
				IsErrorText = false
			};
		}

		/// <summary>
		/// Builds the -2 placeholder with a "SendingMessage" note, which BuildDisplay later
		/// promotes or removes; in a first-time chat Me is unset, so a fixed author is used.
		/// </summary>
		public SimpleChatItem GetSendingChatItem(string message)
		{
			var author = FirsttimeChat ? new Author { FirstName = "A", LastName = "A", Avatar = "AA" } : Me;

			return new SimpleChatItem
			{
				Text = message,
				Author = author,
				Sid = Guid.Empty.ToString(),
				Index = -2,
				TemplateType = AppConstants.ChatTemplateType.Outgoing,
				DisplayDate = DateTime.Now.ToString("dddd, MMM dd"),
				DisplayTime = DateTime.Now.ToString("h:mm tt"),
                MessageDate = DateTime.Now,
				SubText = ResourceHandler.GetPropertyValue("SendingMessage"),
				IsErrorText = false
			};
		}

		/// <summary>
		/// One or two typers are named in full; more show the first name and a count of the rest,
		/// so four typers give the first name and 3.
		/// </summary>
		public void ShowOrHideUsersTyping()
		{
			Channel channel = Util.Instance.ChatData.Channels.First(c => c.Sid == ConversationChannelSid);

			int usersTypingLength = channel.UsersTyping.Count;
			string[] usersTyping = channel.UsersTyping.ToArray();

			if (usersTypingLength > 0)
			{
				UsersAreTyping = true;

				switch (usersTypingLength)
				{
					case 1:
						UsersTyping = string.Format(ResourceHandler.GetControlValue("OneUserTyping"), usersTyping[0]);
						break;
					case 2:
						UsersTyping = string.Format(ResourceHandler.GetControlValue("TwoUsersTyping"), usersTyping[0], usersTyping[1]);
						break;
					default:
						UsersTyping = string.Format(ResourceHandler.GetControlValue("MultipleUsersTyping"), usersTyping[0], usersTyping.Count() - 1);
						break;
				}
			}
			else
			{
				UsersAreTyping = false;
				UsersTyping = string.Empty;
			}
		}
		
		/// <summary>
		/// Marks the last row, where the pending message sits, as failed.
		/// </summary>
		public void ShowSendingError()
		{
            if (Items.Any())
            {
				Items.Last().SubText = ResourceHandler.GetPropertyValue("SendingFailed");
				Items.Last().IsErrorText = true;
            }
		}

		/// <summary>
		/// A sender missing from Util.Instance.ChatUsers gets a new "Deactivated User" author,
		/// which is not cached.
		/// </summary>
		Author GetMessageAuthor(Message message)
		{
			if (_authors.Any() && _authors.Any(x => x.Identity == message.SenderIdentity))
			{
				return _authors.First(x => x.Identity == message.SenderIdentity);
			}
			var author = Util.Instance.ChatUsers.Where(x => x.Value.Identity == message.SenderIdentity).Select(p => new { p.Key, p.Value }).FirstOrDefault();
			if (author == null)
			{
				return new Author()
				{
					Identity = string.Empty,
					FirstName = "Deactivated",
					LastName = "User",
					Avatar = "DU",
					NameInitials = "DU",
					NameInitialsColor = ChatHelper.GetNameInitialsColor("DU"),
					PhotoUrl = string.Empty
				};
			}
			_otherAuthor = new Author()
			{
				Identity = message.SenderIdentity,
				FirstName = author.Value.FirstName,
				LastName = author.Value.LastName,
				Avatar = author.Value.NameInitials,
				NameInitials = author.Value.NameInitials,
				NameInitialsColor = ChatHelper.GetNameInitialsColor(author.Value.NameInitials),
				PhotoUrl = author.Value.PhotoUrl,
				IsPhotoUrlAvailable = !string.IsNullOrEmpty(author.Value.PhotoUrl)
			};
			_authors.Add(_otherAuthor);
			return _otherAuthor;
		}
		
		/// <summary>
		/// Marks the author with the failed photo URL, and that sender's rows that show an avatar,
		/// as having no photo.
		/// </summary>
		public void ShowInitialsWhenImageLoadFails(string photoUrl)
		{
			var author = _authors.FirstOrDefault(x => x.PhotoUrl == photoUrl);
			if (author != null)
			{
				author.IsPhotoUrlAvailable = false;
				Items.Where(x => x.SenderIdentity == author.Identity && x.ShowImage && x.Author.IsPhotoUrlAvailable).ToList().ForEach(y => y.Author.IsPhotoUrlAvailable = false);
			}
		}

		/// <summary>
		/// Fills Me from the member marked as the current user, only once; more than two members
		/// makes a group chat.
		/// </summary>
		public void SetChannelUsers(Channel channel)
		{
			if (Me == null)
			{
				var me = channel.Members.Where(e => e.IsCurrentUser).FirstOrDefault();

				Me = new Author
				{
					FirstName = me.Name,
					Avatar = me.NameInitials,
					NameInitialsColor = ChatHelper.GetNameInitialsColor(me.NameInitials),
					PhotoUrl = string.Empty
				};

				IsGroupChat = channel.Members.Count > 2;
			}
		}
	}
}
