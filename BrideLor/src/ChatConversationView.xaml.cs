/*
 * Runs a chat page between the current user and one contact: a view model holds the message items
 * and the channel id, a helper from DependencyService sends messages, typing signals and read
 * marks, and a personal channel is created on the server when the first message of a new chat is
 * sent. The constructor wires the input view's events. OnAppearing subscribes to MessagingCenter
 * messages sent under the "ConversationListView" name, and OnDisappearing removes them again.
 * Sending more messages and the typing indicator both depend on _vm.ConversationChannelSid, which
 * comes either from construction or from CreateChannel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using FFImageLoading.Args;
using FFImageLoading.Forms;
using Humanizer;
using Newtonsoft.Json;
using BrideLor.Models.Chat;
using BrideLor.Services.Factory;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Zallaria.Mobile.Chat.Models.v1;
// ReSharper disable AssignNullToNotNullAttribute

namespace BrideLor
{
    public partial class ChatConversationView : ContentPage
    {
        private ChatConversationViewModel _vm;
        private ITwilioChatHelper _twilioChatHelper;

        public ChatConversationView(ContactModel contactModel, bool firsttimechat, Models.Chat.Channel channelData = null)
        {
            InitializeComponent();
            _twilioChatHelper = DependencyService.Get<ITwilioChatHelper>();
            _vm = new ChatConversationViewModel(contactModel, firsttimechat, channelData);
            BindingContext = _vm;

            // A first-time chat has no channel yet, so only an existing conversation is marked
            // read when the page is built.
            if (!_vm.FirsttimeChat)
            {
                _twilioChatHelper.MarkAllMessagesAsRead(_vm.ConversationChannelSid);
            }

            ChatEntryView.SendClicked += Chat_SendMessage;
            ChatEntryView.UserTyping += Chat_UserTyping;
            ChatEntryView.EditorFocused += (sender, e) =>
            {
                // Checking Items.Any keeps Last() from throwing on an empty list.
                if (!_vm.FirsttimeChat && _vm.Items.Any())
                {
                    ConversationsList.ScrollTo(_vm.Items.Last(), ScrollToPosition.End, true);
                }
            };

            _vm.MessagesLoaded += (sender, e) => ConversationsList.ScrollTo(_vm.Items.Last(), ScrollToPosition.End, true);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscriptions are tied to visibility: they are added here and removed in
            // OnDisappearing, so handlers do not pile up across repeated visits.
            Util.Instance.ShouldUpdateChatList = true;
            SubscribeToMessagingCenter();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            UnsubscribeFromMessagingCenter();
            // Marking read again on leaving also covers messages that arrived while the page was
            // open.
            _twilioChatHelper.MarkAllMessagesAsRead(_vm.ConversationChannelSid);
        }

        /// <summary>
        /// Nothing is sent without a valid session and a reachable network, and blank or
        /// whitespace-only text is ignored. A first message creates the channel before it is sent;
        /// later messages need an existing channel id, otherwise the sending error is shown.
        /// </summary>
        private async void Chat_SendMessage(object sender, string message)
        {
            if (Util.Instance.HasValidSession(false))
            {
                // This call runs whatever the reachability; only the check below decides whether
                // the send goes ahead.
                BrideLorMainApp.DisplayNetworkError();

                if (BrideLorMainApp.IsNetworkReachable)
                {
                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        _vm.Message = message;

                        if (_vm.FirsttimeChat)
                        {
                            // The flag is bound to the UI, so it is changed on the main thread.
                            // Meanwhile the pending item is added and channel creation is awaited.
                            Device.BeginInvokeOnMainThread(() => { _vm.FirsttimeChat = false; });

                            _vm.Items.Add(_vm.GetSendingChatItem(message));
                            _vm.ConversationChannelSid = await CreateChannel();

                            // CreateChannel signals every failure with an empty string, which
                            // shows the sending error instead of a send.
                            if (string.IsNullOrEmpty(_vm.ConversationChannelSid))
                            {
                                _vm.ShowSendingError();
                            }
                            else
                            {
                                // The true argument marks the first message of a new channel; the
                                // later path passes false.
                                _twilioChatHelper.SendMessage(message, _vm.ConversationChannelSid, true);
                            }

                            Logger.TrackEvent("User started a New Chat");
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(_vm.ConversationChannelSid))
                            {
                                _vm.ShowSendingError();
                            }
                            else
                            {
                                _vm.Items.Add(_vm.GetSendingChatItem(message));
                                // _vm.Message holds the same text that was set from message above.
                                _twilioChatHelper.SendMessage(_vm.Message, _vm.ConversationChannelSid, false);
                            }
                        }

                        // Message is cleared after both paths, including when sending failed.
                        _vm.Message = string.Empty;
                    }
                }
            }
        }

        private void Chat_UserTyping(object sender, string message)
        {
            // Typing signals need a channel, so none are sent for a first-time chat or for blank
            // input.
            if (!string.IsNullOrWhiteSpace(message) && !_vm.FirsttimeChat)
            {
                _twilioChatHelper.SendTypingIndicator(_vm.ConversationChannelSid);
            }
        }
        /// <summary>
        /// Clearing SelectedItem removes the row highlight so the same row can be tapped again; the
        /// input view is then asked to clear its editor.
        /// </summary>
        public void Message_Tapped(object sender, EventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
            MessagingCenter.Send(nameof(ChatInputView), "ClearEditor");
        }

        public void List_Tapped(object sender = null, EventArgs args = null)
        {
            MessagingCenter.Send(nameof(ChatInputView), "ClearEditor");
        }

        public async void ClosePage(object sender = null, EventArgs args = null)
        {
            await Navigation.PopAsync();
        }

        public void Image_Not_Loaded(object sender, ErrorEventArgs args)
        {
            // The failed image's URI tells the view model which item should fall back to initials.
            String imagePath = ((CachedImage)sender).Source.GetValue(UriImageSource.UriProperty).ToString();
            _vm.ShowInitialsWhenImageLoadFails(imagePath);
        }

        /// <summary>
        /// Creates a "personal" channel whose members are the contact and the current chat user,
        /// under the selected client. It returns the channel Sid on HTTP 200 OK and an empty string
        /// for any other status. AppNetworkError and HttpRequestException are reported and also
        /// give an empty string, while other exceptions propagate to the caller.
        /// </summary>
        private async Task<string> CreateChannel()
        {
            try
            {
                var chatserv = ServiceFactory.CreateMobileChatService();
                var list = new List<string> { _vm.Contact.Id.ToString(), Util.Instance.CurrentChatUserId };

                var createChannelModel = new CreateChannelModel { Type = "personal", MemberIds = list };

                var response = await chatserv.CreateChannel(Util.Instance.SelectedClient.ClientId, createChannelModel);

                if (response.StatusCode.Equals(HttpStatusCode.OK))
                {
                    var channelData = JsonConvert.DeserializeObject<CreateChannelResponse>(await response.Content.ReadAsStringAsync());
                    Logger.TrackEvent("Chat Channel created");
                    return channelData.Sid;
                }

                return string.Empty;
            }
            catch (AppNetworkError appEx)
            {
                Logger.ReportException(appEx);
                return string.Empty;
            }
            catch (HttpRequestException ex)
            {
                Logger.ReportException(ex);
                return string.Empty;
            }

        }

        private void SubscribeToMessagingCenter()
        {
            MessagingCenter.Subscribe<string, string>("ConversationListView", "UpdateConversation", (sender, args) =>
            {
                // Updates change bound items, so they are applied on the main thread, and only
                // once a channel exists and the payload is non-empty.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (!string.IsNullOrWhiteSpace(_vm.ConversationChannelSid) && !string.IsNullOrEmpty(args))
                    {
                        _vm.BuildDisplay(args);
                    }
                });
            });

            MessagingCenter.Subscribe<string>("ConversationListView", "UsersTyping", (sender) =>
            {
                _vm.ShowOrHideUsersTyping();
            });

            MessagingCenter.Subscribe<string, string>("ConversationListView", "SendingError", (sender, message) =>
            {
                _vm.ShowSendingError();
            });

            // Lets another part of the app close this page by popping it off the navigation stack.
            MessagingCenter.Subscribe<string>("ConversationListView", "ClosePage", (sender) =>
            {
                ClosePage();
            });
        }

        private void UnsubscribeFromMessagingCenter()
        {
            // Each Unsubscribe must use the same type arguments, sender name and message as its
            // Subscribe, or that subscription stays active.
            MessagingCenter.Unsubscribe<string, string>("ConversationListView", "UpdateConversation");
            MessagingCenter.Unsubscribe<string>("ConversationListView", "UsersTyping");
            MessagingCenter.Unsubscribe<string, string>("ConversationListView", "SendingError");
            MessagingCenter.Unsubscribe<string>("ConversationListView", "ClosePage");
        }
    }
}
