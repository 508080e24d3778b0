/*
 * Shows a searchable contact directory and opens a one-to-one chat with the contact the user taps.
 * The constructor makes the page's view model its binding context. Typing in the search bar
 * replaces the view model's displayed list with a filtered copy of its full list, or restores the
 * full list when the text is cleared. A tap passes session, tap-lock and network checks, then
 * looks for an existing two-member channel with that contact and pushes the conversation page with
 * that channel, or with none.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using FormsToolkit;
using BrideLor.Models.Chat;
using Refit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Zallaria.Mobile.Chat.Models.v1;

namespace BrideLor
{
    public partial class ChatDirectorySearchView : ContentPage, ITapLock
    {
        #region Variables
        ChatDirectorySearchViewModel _vm;
        private ITwilioChatHelper _twilioChatHelper;
        #endregion
        #region Properties
        public TapLockVars TapLockVars { get; set; }
        #endregion
        #region Constructor
        public ChatDirectorySearchView()
        {
            InitializeComponent();
            _twilioChatHelper = DependencyService.Get<ITwilioChatHelper>();
            _vm = new ChatDirectorySearchViewModel();
            BindingContext = _vm;
        }
        #endregion
        #region Events

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Clears any previous selection so the row tapped before navigating away is not still
            // highlighted when the user comes back.
            if (this.lvCompanyDirectory?.SelectedItem != null)
            {
                this.lvCompanyDirectory.ClearValue(ListView.SelectedItemProperty);
            }

            SearchBar.Focus();
        }

        public async void ClosePage(object sender = null, EventArgs args = null)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Refreshes the view when the network state is restored.
        /// </summary>
        /// <param name="sender">Standard.</param>
        /// <param name="args">Standard.</param>
        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
            // When the network is unreachable the button does nothing.
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                return;
            }

            _vm?.LoadData();
        }

        private void SearchForContact(object sender, TextChangedEventArgs e)
        {
            var searchText = e.NewTextValue;
            // Until the view model has produced a list, typing is ignored.
            if (_vm.DirectoryListItems == null)
            {
                return;
            }

            if (!String.IsNullOrEmpty(searchText))
            {
                // The filter is always applied to FullDirectoryList, not the current results, so
                // deleting characters widens the results again. The match is a case-insensitive
                // substring test on Name, so "an" matches both "Dana" and "Anton".
                var list = new ObservableCollection<ContactModel>(_vm.FullDirectoryList.Where(c => c.Name.ToLower().Contains(searchText.ToLower())).ToList());
                // When nothing matches, a placeholder row with an empty Guid and the localized
                // no-results text is shown; the tap handler skips rows with that Id.
                if (list.Count == 0)
                {
                    list.Add(new ContactModel()
                    {
                        Id = System.Guid.Empty,
                        Name = ResourceHandler.GetPropertyValue("NoSearchResults"),
                        PhotoUrl = string.Empty
                    });
                }

                _vm.DirectoryListItems = new ObservableCollection<ContactModel>(list);

                return;
            }

            // Null or empty text restores the full, unfiltered list.
            _vm.DirectoryListItems = _vm.FullDirectoryList;
        }

        private async void SearchResultsListItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (!Util.Instance.HasValidSession() || !this.AcquireTapLock())
            {
                // Return if there is no valid session or if Tap lock was not released in time.
                return;
            }

            if (e.Item != null)
            {
                if (e.Item is ContactModel emp)
                {
                    if (emp.Id == Guid.Empty)
                    {
                        return;
                    }

                    // The network error is shown before reachability is tested, and the tap is
                    // then abandoned if there is no connection.
                    BrideLorMainApp.DisplayNetworkError();
                    if (!BrideLorMainApp.IsNetworkReachable)
                    {
                        return;
                    }

                    Logger.TrackEvent("User initiated chat from Directory Search", new Dictionary<string, string> { { "employeeId", emp.Id.ToString() }, { "name", emp.Name } });

                    // If no channel matches, these defaults tell the conversation page that no
                    // channel exists yet.
                    bool isNewChannel = true;
                    Channel channel = null;
                    if (Util.Instance.ChatData != null && (Util.Instance.ChatData.Channels != null && Util.Instance.ChatData.Channels.Count > 0))
                    {
                        // Only channels with exactly two members count as direct chats. A channel
                        // matches when one member's Identity equals the contact's Id string,
                        // ignoring case. The first match wins, and its last 15 messages are
                        // requested before navigating.
                        foreach (var c in Util.Instance.ChatData.Channels.Where(c => c.Members.Count == 2))
                        {
                            if (c.Members.Any(m => m.Identity.ToLower() == string.Format("{0}", emp.Id).ToLower()))
                            {
                                isNewChannel = false;
                                channel = c;
                                _twilioChatHelper.GetLastMessages(channel.Sid, 15);
                                break;
                            }
                        }

                    }

                    // The push passes false as the second argument.
                    await Navigation.PushAsync(new ChatConversationView(emp, isNewChannel, channel), false);
                }
            }
        }

        public void Image_Not_Loaded(object sender, FFImageLoading.Forms.CachedImageEvents.ErrorEventArgs args)
        {
            // The URL of the image that failed to load is read from its UriImageSource and handed
            // to the view model as a string.
            string url = ((CachedImage)sender).Source.GetValue(UriImageSource.UriProperty).ToString();
            _vm.ShowInitialsWhenImageLoadFails(url);
        }
        #endregion
    }
}
