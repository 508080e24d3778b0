using System;
using System.Linq;
using BrideLor.Helpers;
using BrideLor.Models.Chat;
using Xamarin.Forms;
using Zallaria.Mobile.Chat.Models.v1;

namespace BrideLor
{
    /// <summary>
    /// The user's chats, newest activity first. A chat opens its conversation; "new chat" opens the
    /// chat directory. The list reloads when the chat SDK finishes syncing and rebuilds when a
    /// channel changes.
    /// </summary>
    public partial class ChatListView : ContentPage, ITapLock
    {
        private readonly ChatListViewModel _vm;

        public TapLockVars TapLockVars { get; set; }

        public ChatListView()
        {
            InitializeComponent();
            _vm = new ChatListViewModel();
            BindingContext = _vm;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            this.ReleaseTapLock();
            lvChannels.SelectedItem = null;
            ResetUnreadCount();

            MessagingCenter.Unsubscribe<string>("ChatListView", "SyncCompleted");
            MessagingCenter.Subscribe<string>("ChatListView", "SyncCompleted", sender =>
                Device.BeginInvokeOnMainThread(async () => await _vm.LoadContent()));
            MessagingCenter.Unsubscribe<string, string>("ChatListView", "UpdateList");
            MessagingCenter.Subscribe<string, string>("ChatListView", "UpdateList", (sender, action) =>
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Util.Instance.ChatData?.Channels != null)
                    {
                        _vm.BuildDisplay(0);
                    }
                }));
            MessagingCenter.Unsubscribe<string, string>("ChatListView", "UpdateChatListCounts");
            MessagingCenter.Subscribe<string, string>("ChatListView", "UpdateChatListCounts", (sender, sid) =>
                Device.BeginInvokeOnMainThread(ResetUnreadCount));
            // No chat client could be made (no chat token for this user): the list offers a retry.
            MessagingCenter.Unsubscribe<string>("ChatListView", "ClientNotCreated");
            MessagingCenter.Subscribe<string>("ChatListView", "ClientNotCreated", sender =>
                Device.BeginInvokeOnMainThread(() => _vm.ShowRetry(0)));
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<string>("ChatListView", "SyncCompleted");
            MessagingCenter.Unsubscribe<string, string>("ChatListView", "UpdateList");
            MessagingCenter.Unsubscribe<string, string>("ChatListView", "UpdateChatListCounts");
            MessagingCenter.Unsubscribe<string>("ChatListView", "ClientNotCreated");
        }

        /// <summary>
        /// A conversation marked read (ChatDataHelper.ResetUnreadMessageDisplay) loses its unread
        /// count here and in the footer.
        /// </summary>
        private void ResetUnreadCount()
        {
            if (Util.Instance.ResetUnreadMessagesOnChannel)
            {
                Util.Instance.ResetUnreadMessagesOnChannel = false;
                ChatDataHelper.UpdateChannelUnreadMessagesCount(Util.Instance.ResetUnreadMessageCountOnChannelId, 0);
                if (Util.Instance.ChatData?.Channels != null)
                {
                    _vm.BuildDisplay(0);
                }
            }
        }

        private async void NewChat_Tapped(object sender, EventArgs e)
        {
            if (!Util.Instance.HasValidSession() || !this.AcquireTapLock())
            {
                return;
            }

            await Navigation.PushAsync(new ChatDirectorySearchView(), false);
        }

        private async void Channel_Tapped(object sender, ItemTappedEventArgs e)
        {
            if (!(e.Item is Channel channel) || !Util.Instance.HasValidSession() || !this.AcquireTapLock())
            {
                return;
            }

            // A two-member chat is opened with the other member as the contact.
            var other = channel.Members?.FirstOrDefault(m => m.Identity != Util.Instance.CurrentChatUserId);
            var contact = new ContactModel
            {
                Id = Guid.TryParse(other?.Identity, out var id) ? id : Guid.Empty,
                FirstName = other?.FirstName,
                LastName = other?.LastName,
                Name = other?.DisplayName ?? channel.ChannelDisplayName,
                PhotoUrl = other?.PhotoUrl
            };

            // The conversation shows the last messages once they arrive.
            DependencyService.Get<ITwilioChatHelper>().GetLastMessages(channel.Sid, 15);
            await Navigation.PushAsync(new ChatConversationView(contact, false, channel), false);
        }
    }
}
