/*
 * Loads the current user's chat channels for a list page and exposes them, along with display
 * flags, to bindings. The constructor and the retry command both queue LoadContent on the main
 * thread. Once the chat SDK has synced, LoadContent fetches any missing user details from the chat
 * service, writes names, initials and photo URLs onto the channel objects held in
 * Util.Instance.ChatData, and then builds a filtered, sorted collection. Failures go through
 * ShowRetry, which reloads while the retry counter is above zero and otherwise clears the list and
 * shows the retry state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using BrideLor.Models.Chat;
using BrideLor.Services;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Xamarin.Forms;
using Zallaria.Mobile.Chat.Models.v1;
using ServiceFactory = BrideLor.Services.Factory.ServiceFactory;

namespace BrideLor
{
    public class ChatListViewModel : ViewModelBase
    {
       #region PrivateFields

        private RefreshObject _refreshObj;
        private bool _hasActiveChatsData;
        private ObservableCollection<Channel> _channels;

        #endregion

        #region Properties

        /// <inheritdoc />
		/// <summary>
		/// Gets the name of the page.
		/// </summary>
		/// <value>The name of the page.</value>
        public override string PageName => "Chat";
        public ICommand RetryCommand { get; private set; }

        /// <summary>
        /// The setter is private and raises a change notification, so bindings pick up a replaced
        /// RefreshObject; LoadContent and ShowRetry change its flags without replacing it.
        /// </summary>
        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            private set
            {
                _refreshObj = value;
                OnPropertyChanged("RefreshObj");
            }
        }

        /// <summary>
        /// Gets or sets whether the data has details to show. If the status is False,
        /// the user[s] has no channels assigned. 
        /// </summary>
        public bool HasActiveChatsData
        {
            get => _hasActiveChatsData;
            set
            {
                _hasActiveChatsData = value;
                OnPropertyChanged("HasActiveChatsData");
            }
        }

        /// <summary>
        /// Gets or sets the display models that represent the list of user chat channels.
        /// </summary>
        public ObservableCollection<Channel> Channels
        {
            get => _channels;
            set
            {
                _channels = value;
                OnPropertyChanged("Channels");
            }
        }

        public IMobileChatService ChatApi { get; private set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ChatListViewModel"/> class and starts loading the chat channels.
        /// </summary>
        public ChatListViewModel()
        {
            // RefreshObj must exist before the first load runs, because LoadContent writes its
            // flags straight away.
            RefreshObj = new RefreshObject();
            // Uses the default retrycount of 1, so a failed load is retried once automatically
            // before the retry state is shown again.
            RetryCommand = new Command(() =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await LoadContent();
                });
            });
            // The first load is queued on the main thread rather than awaited, so the constructor
            // returns before any channels are loaded.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadContent();
            });
        }

        #endregion

        #region Methods


		/// <summary>
		/// Loads the user's chat channels, retrying the given number of times on failure
		/// </summary>
		public async Task LoadContent(int retrycount = 1)
        {
            // Each attempt begins by hiding the retry state, showing the no-records text and
            // clearing the no-data flag.
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            RefreshObj.IsNoDataFound = false;
            // When the SDK is not registered, the list is emptied and chat initialization is
            // requested; this branch does not build the list itself.
            if (!Settings.ChatSdkRegistered)
            {
                Channels = new ObservableCollection<Channel>();
                await Util.Instance.AppContext.ChatContext.InitializeChatContext(true);
            }
            else
            {
                try
                {
                    // If sync has not completed, nothing further happens and the flags keep the
                    // values reset above.
                    if (Util.Instance.ChatSdkSyncCompleted)
                    {
                        if (Util.Instance.ChatData.Channels == null)
                        {
                            ShowRetry(retrycount);
                            return;
                        }

                        await Task.Run(async () =>
                        {
                            // A false result means UpdateUserDetails caught an exception. The
                            // return leaves only the lambda, but nothing follows Task.Run in this
                            // method, so the load ends there.
                            if (!await UpdateUserDetails())
                            {
                                ShowRetry(retrycount);
                                return;
                            }

                            foreach (var channel in Util.Instance.ChatData.Channels)
                            {
                                // For one-to-one channels, the other member is the first whose
                                // Identity differs from the current user id. Because this runs
                                // after UpdateUserDetails, the photo URL comes from the freshly
                                // updated ChatUsers entry.
                                if (channel.Members.Count == 2)
                                {
                                    Member otherMember = channel.Members.FirstOrDefault(x => x.Identity != Util.Instance.CurrentChatUserId);
                                    if (otherMember != null && Util.Instance.ChatUsers != null &&
                                        Util.Instance.ChatUsers.TryGetValue(
                                            otherMember.Identity, out var user))
                                    {
                                        channel.PhotoUrl = user.PhotoUrl;
                                    }
                                }
                            }

                            BuildDisplay(retrycount);
                        });
                    }
                }
                catch (Exception e)
                {
                    // An exception skips the remaining retries: ShowRetry(0) goes straight to the
                    // retry state.
                    Logger.ReportException(e);
                    ShowRetry(0);
                }
            }
        }
        /// <summary>
        /// Builds the displayed list of chat channels
        /// </summary>
        public void BuildDisplay(int retryCount)
        {
            // Rebuilds the list from every channel in the shared data, not only the ones changed
            // in this load.
            Channels = GetDisplayCollection(Util.Instance.ChatData.Channels.ToList());
            if (Channels.Count > 0)
            {
                HasActiveChatsData = true;
                return;
            }
            if (Util.Instance.HasChannels)
            {
                ShowRetry(retryCount);
                return;
            }
            // No active channels is treated as an empty result and shows the no-data state, not
            // the retry state.
            HasActiveChatsData = false;
            RefreshObj.IsNoDataFound = true;
        }

        /// <summary>
        /// Gets the active channels of the current user, most recent activity first
        /// </summary>
        public ObservableCollection<Channel> GetDisplayCollection(List<Channel> channels)
        {
            // Keeps channels that are not archived, have at least two members and include the
            // current user, newest activity first. For example, an archived channel, a one-member
            // channel, C (activity t2) and D (activity t5) give D, C.
            var activeChannels= channels.Where(c=>!c.IsArchived && c.Members.Count >=2 && c.Members.Any(y=>y.Identity == Util.Instance.CurrentChatUserId)).OrderByDescending(c=>c.LastActivityTimeStamp).ToList();
            if (activeChannels!=null && activeChannels.Any())
            {
                return  new ObservableCollection<Channel>(activeChannels);
            }
            // An empty result also sets the shared HasChannels flag to false, which BuildDisplay
            // reads next.
            Util.Instance.HasChannels = false;

            return new ObservableCollection<Channel>();
        }

        /// <summary>
        /// When image loads fails
        /// show initials instead of image
        /// </summary>
        public void ShowInitialsWhenImageLoadFails(string photoUrl)
        {
            // Channels are matched by URL, so only the first channel with that photo URL is
            // updated.
            var channel = Channels.FirstOrDefault(x => x.PhotoUrl == photoUrl);
            if (channel != null)
            {
                channel.IsPhotoUrlAvailable = false;
            }
        }

        /// <summary>
        /// When image loads successfully 
        /// show image instead of initials
        /// </summary>
        public void ShowImageWhenLoaded(string photoUrl)
        {
            // Mirrors ShowInitialsWhenImageLoadFails; again only the first channel with a matching
            // URL changes.
            var channel = Channels.FirstOrDefault(x => x.PhotoUrl == photoUrl);
            if (channel != null)
            {
                channel.IsPhotoUrlAvailable = true;
            }
        }

        /// <summary>
        /// Show retry when loading fails
        /// </summary>
        public void ShowRetry(int retrycount)
        {
            // With a count of 1, this calls LoadContent(0), and a further failure then reaches the
            // else branch. LoadContent is not awaited, so this method returns before the reload
            // finishes.
            if (retrycount > 0)
            {
                retrycount--;
                LoadContent(retrycount);
            }
            else
            {
                // Final failure state: the list is empty, the no-records text is hidden and the
                // refresh/retry flag is on.
                Channels = new ObservableCollection<Channel>();
                HasActiveChatsData = false;
                RefreshObj.IsNoRecordsTextVisible = false;
                RefreshObj.DataRefresh = true;
            }
        }

        /// <summary>
        /// Update members name, preferred name and photourl
        /// </summary>
        public async Task<bool> UpdateUserDetails()
        {
           
            try
            {
                // Selects users whose details are still incomplete. The result is null when
                // ChatUsers is null, and in that case no fetch is made.
                var userIdsWithNoDetails =
                    Util.Instance.ChatUsers?.Where(p => !p.Value.HasAllUserDetails)
                        .Select(p => p.Value.Identity)
                        .ToList();
                if (userIdsWithNoDetails != null && userIdsWithNoDetails.Any())
                {
                    ChatApi = ServiceFactory.CreateMobileChatService();
                    HttpResponseMessage userContactData =
                        await ChatApi.GetUserData(Util.Instance.SelectedClient.ClientId, userIdsWithNoDetails);
                    // Only a 200 OK response updates users. Any other status is logged, naming
                    // still runs, and the method still returns true.
                    if (userContactData.StatusCode.Equals(HttpStatusCode.OK))
                    {
                        var userContactList =
                            JsonConvert.DeserializeObject<List<ContactModel>>(
                                await userContactData.Content.ReadAsStringAsync());

                        foreach (var userContact in userContactList)
                        {
                            // Each contact is matched to a ChatUsers entry by its Id formatted as
                            // a string.
                            Util.Instance.ChatUsers[$"{userContact.Id}"].FirstName = userContact.FirstName;
                            Util.Instance.ChatUsers[$"{userContact.Id}"].LastName = userContact.LastName;
                            // The display name is built from the trimmed first and last names
                            // joined by one space, so " Ana " and "Lee " give "Ana Lee". FirstName
                            // and LastName are stored untrimmed.
                            Util.Instance.ChatUsers[$"{userContact.Id}"].Name = userContact.FirstName.Trim() + " " + userContact.LastName.Trim();
                            Util.Instance.ChatUsers[$"{userContact.Id}"].HasAllUserDetails = true;
                            Util.Instance.ChatUsers[$"{userContact.Id}"].PhotoUrl = userContact.PhotoUrl;
                        }
                    }
                    else
                    {
                        Logger.ReportError($"Error fetching ContactsByChatUserId {userContactData.StatusCode}");
                    }
                }
               
                // Channels where IsChannelChat is true keep their names. Groups of more than two
                // members get a built group name and "#" as initials. Two-member channels take the
                // other user's name when it is known, plus that member's initials.
                int count = Util.Instance.ChatData.Channels.Count;
                for (var i = 0; i < count; i++)
                {
                    var channel = Util.Instance.ChatData.Channels[i];
                    if (!channel.IsChannelChat)
                    {
                        if (channel.Members.Count > 2)
                        {
                            Util.Instance.ChatData.Channels[i].ChannelDisplayName = GetGroupName(channel);
                            Util.Instance.ChatData.Channels[i].ChannelInitials = "#";
                        }
                        else if (channel.Members.Count == 2)
                        {
                            // Here the other member is found through IsCurrentUser, not by
                            // comparing Identity as LoadContent does.
                            Member othermember =
                                channel.Members.FirstOrDefault(m => !m.IsCurrentUser);
                            if (othermember != null)
                            {
                                if (Util.Instance.ChatUsers.TryGetValue(othermember.Identity, out var otherUser))
                                    Util.Instance.ChatData.Channels[i].ChannelDisplayName =
                                        otherUser.Name;
                                Util.Instance.ChatData.Channels[i].ChannelInitials =
                                    othermember.NameInitials;
                            }
                        }
                    }
                }
                // The method returns false only when an exception was caught.
                return true;
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return false;
            }
           
        }

        private string GetGroupName(Channel channel)
        {
            string result = string.Empty;
            string temp = string.Empty;
            var nameCount = 0;
            List<Member> members = channel.Members.Where(m=>!m.IsCurrentUser).ToList();
            // When fewer members are loaded than MembersCount, the name is the first other
            // member's first name plus MembersCount minus 2, followed by the localized "More"
            // resource. For example, with MembersCount 10 this gives "Ana + 8" and then that text.
            if (channel.MembersCount > channel.Members.Count)
            {
                temp = GetMemberFirstName(members[0]);
                result = $"{temp} + {channel.MembersCount - 2} {ResourceHandler.GetPropertyValue("More")}";
            }
            else
            {
                var memberCount = members.Count;
                // The loop writes each first name back onto the matching member, up to the third
                // member. It stops before adding that third name, so at most two names are joined.
                for (var i = 0; i < members.Count; i++)
                {
                    temp = GetMemberFirstName(members[i]);
                    channel.Members.FirstOrDefault(m=>m.Identity == members[i].Identity).FirstName =
                        temp;
                    if (i == 2)
                    {
                        break;
                    }
                    if (!string.IsNullOrEmpty(result)) result += ", ";
                    result += temp;
                    nameCount = i + 1;
                }

                // For the other members Ana, Ben, Cy and Dee, nameCount is 2 and memberCount is 4,
                // which gives "Ana, Ben + 2" followed by the "More" text. With only Ana and Ben,
                // no suffix is added.
                if (nameCount != memberCount)
                    result =
                        $"{result} + {memberCount - nameCount} {ResourceHandler.GetPropertyValue("More")}";
            }
            return result;
        }

        private string GetMemberFirstName(Member member)
        {
            // The first word of DisplayName is used when it is present. Otherwise the name is
            // looked up in ChatUsers by Identity, and a fixed "Deactivated User" text is returned
            // when there is no match.
            var name = member.DisplayName;
            if (!string.IsNullOrEmpty(name)) return name.Split(" ")[0];
            var user = Util.Instance.ChatUsers.Where(x => x.Value.Identity == member.Identity).Select(p=>new {
                    Key = p.Key, Value = p.Value
                }).FirstOrDefault();

            if (user == null)
            {
                return "Deactivated User";
            }
            else
            {
                return user.Value.FirstName;
            }
        }
        #endregion
    }
}
