/*
 * Hosts the app's main dashboard as a master-detail page, with a navigation list as the master
 * pane and a CustomNavigationPage wrapping the current screen as the detail. Menu choices reach
 * MenuItemSelected in two ways: as events raised by the navigation list, or as MessagingCenter
 * messages on the navigation show-page channel. That method checks the session and network before
 * it swaps the detail page. Back presses, profile selection and error handling fall back to
 * SetHomePageAsDetail, which reuses the HomePage cached on Util.Instance unless a reload is
 * requested. The page is its own binding context, so TitleText and UserName raise PropertyChanged
 * to update the bound views.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms.Xaml;
using System.Linq;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using FormsToolkit;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace BrideLor
{
    public partial class DashboardMasterDetailView : MasterDetailPage, INotifyPropertyChanged, ITapLock
    {
        /// <summary>
        /// Created in the constructor; its SettingsCurrentTitle event is the source of TitleText
        /// updates.
        /// </summary>
        SettingsView _settingsView;
        readonly IToast _toastInterface;
        NavigationListView _navigationListView;
        readonly IActivityIndicator _activityIndicator;

        string _userName;

        public TapLockVars TapLockVars { get; set; }

        string _titleText;
        /// <summary>
        /// Set by the settings view's title event and by MyProfileSelected; the profile navigation
        /// page binds its ViewName to this property.
        /// </summary>
        public string TitleText
        {
            get => _titleText;
            set
            {
                _titleText = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Refreshed from Util.Instance.UserInfo each time the master pane opens, as first name
        /// plus a space plus last name, or empty when no user is loaded.
        /// </summary>
        public string UserName
        {
            get => _userName;

            set
            {
                _userName = value;
                OnPropertyChanged();
            }
        }
        
        
        /// <summary>
        /// The three parameters are passed unchanged to SetHomePageAsDetail for the initial detail
        /// page. AssertHasHome runs first because building a HomePage reads AppContext.HomeContext.
        /// </summary>
        public DashboardMasterDetailView(PasswordExpiring passwordExpiring = null, bool isRefresh = true, bool reloadHome = false)
        {
            _toastInterface = DependencyService.Get<IToast>();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            NavigationPage.SetHasBackButton(this, false);
            // Opening the menu refreshes the user name and, on iOS, dims the detail to 0.4
            // opacity; closing it restores opacity 1. It also sends ImageChanged when the profile
            // picture was deleted or updated. The handler does nothing while Detail is still null,
            // since it is attached before the first detail page is assigned.
            IsPresentedChanged += (sender ,e) =>
            {
                if (Detail == null)
                    return;
                
                if (IsPresented)
                {
                    if (Util.Instance.UserInfo == null)
                    {
                        UserName = string.Empty;
                    }
                    else
                    {
                        if (!string.Equals(UserName, Util.Instance.UserInfo.FirstName))
                        {
                            UserName = Util.Instance.UserInfo.FirstName + " " + Util.Instance.UserInfo.LastName;
                        }
                    }
                    
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        Detail.Opacity = 0.4;
                    }
                    if (Util.Instance.ProfilePictureDeleted || Util.Instance.ProfilePictureUpdated)
                    {
                        MessagingCenter.Send<string>(AppConstants.ProfileImage, AppConstants.ImageChanged);
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        Detail.Opacity = 1;
                    }
                }
            };
            // Lets XAML bindings to TitleText and UserName resolve against this page.
            BindingContext = this;

            LoadNavMenu();
            try
            {
                _settingsView = new SettingsView();

            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                var msg = ex.Message;
            }

            // Forwards each title string raised by the settings view into TitleText.
            _settingsView.SettingsCurrentTitle += (sender, e) =>
                TitleText = e;

            AssertHasHome();
            SetHomePageAsDetail(passwordExpiring, isRefresh, reloadHome);
        }

        /// <summary>
        /// Unsubscribes before subscribing because OnAppearing calls this on every appearance, and
        /// stacked handlers would run MenuItemSelected several times per message. A Menu payload
        /// only opens the master pane; any other string is treated as a menu key.
        /// </summary>
        public void SubscribeMessagingCenters()
        {
            MessagingCenter.Unsubscribe<string, string>(AppConstants.Navigation, AppConstants.ShowPage);

            MessagingCenter.Subscribe<string, string>(AppConstants.Navigation, AppConstants.ShowPage,
                (sender, args) =>
                {
                    if (args == AppConstants.Menu)
                    {
                        IsPresented = true;
                    }
                    else
                    {
                        MenuItemSelected(null, args);
                    }
                });
        }

        void AssertHasHome()
        {
            // Throws only when an AppContext exists without a HomeContext; a null AppContext
            // passes this check.
            if (Util.Instance.AppContext != null && Util.Instance.AppContext.HomeContext == null)
                throw new ArgumentNullException(nameof(Util.Instance.AppContext.HomeContext));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            SubscribeMessagingCenters();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
        
        /// <summary>
        /// Asks for confirmation and then logs out through Util. On "No" it restores the menu
        /// highlight: it reselects Home if the detail is the home page, then sends PreviousSelected
        /// so the list can return to its earlier item.
        /// </summary>
        private async void Logout()
        {
            if (await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitle"), ResourceHandler.GetPropertyValue("LogoutMsg"), ResourceHandler.GetPropertyValue("AlertYes"), ResourceHandler.GetPropertyValue("AlertNo")))
            {
                Util.Instance.LogoutApp(this);
            }
            else
            {
                if(((CustomNavigationPage)Detail).PageName == "HomePage")
                    MessagingCenter.Send<string, string>(AppConstants.NavigationListSelectedIndex, AppConstants.SelectedMenuItem, "Home");
                MessagingCenter.Send<string, string>(AppConstants.NavigationListSelectedIndex, AppConstants.PreviousSelected, AppConstants.Previous);
            }
        }
        
        /// <summary>
        /// Returning true consumes the press. If the master pane is open, the base behaviour
        /// applies. On the home page, SubView defers to the base pop, and if that throws it
        /// rebuilds home and the menu; without SubView it prompts for logout. On other pages,
        /// SubView pops within the stack unless the current page's StyleId is a top-level menu
        /// page, which returns home; without SubView it always returns home.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            var page = (CustomNavigationPage)Detail;
            var currentPageName = page.PageName;
            if (IsPresented)
            {
                return base.OnBackButtonPressed();
            }
            
            bool result;
            
            if (currentPageName == "HomePage")
            {
                if (AppConstants.SubView)
                {
                    try
                    {
                        result = base.OnBackButtonPressed();
                    }
                    catch (Exception ex)
                    {
                        Logger.ReportException(ex);
                        SetHomePageAsDetail();
                        LoadNavMenu();
                        result = true;
                    }
                }
                else
                {
                    Logout();
                    return true;
                }
            }
            else
            {
                if (AppConstants.SubView)
                {
                    if (AppConstants.MenuItemStyleIds.Contains(page.CurrentPage.StyleId))
                    {
                        SetHomePageAsDetail();
                        LoadNavMenu();
                        return true;
                    }
                    return base.OnBackButtonPressed();
                }
                SetHomePageAsDetail();
                LoadNavMenu();
                return true;
            }
            return result;
        }
        
        /// <summary>
        /// Acts only with a valid session. Without network it defers to HandleError. It builds a
        /// new profile page only when the detail isn't already My Profile, so repeated taps just
        /// close the pane. Binding ViewName to TitleText lets later title changes update the
        /// header.
        /// </summary>
        void MyProfileSelected(object sender, EventArgs e)
        {
            if (Util.Instance.HasValidSession())
            {
                var currentPage = (CustomNavigationPage)Detail;

                if (!BrideLorMainApp.IsNetworkReachable)
                {
                    HandleError(currentPage.PageName);
                    return;
                }
                
                if (!currentPage.PageName.Equals(AppConstants.MyProfile))
                {
                    TitleText = AppConstants.MyProfile;
                    var navigationPage = new CustomNavigationPage(new MyProfileView())
                    {
                        PageName = AppConstants.MyProfile,
                        ViewName = ResourceHandler.GetPropertyValue("lblMyProfile"),
                    };
                    navigationPage.SetBinding(CustomNavigationPage.ViewNameProperty, nameof(TitleText));
                    Detail = navigationPage;
                }
                IsPresented = false;
            }
        }

        /// <summary>
        /// e is the menu key. When the session is invalid or the network is down, e is rewritten to
        /// "Home", so the selection message at the end highlights Home after HandleError. The three
        /// partner keys hand off to SSOByPartnerHelper and leave Detail unchanged. Exceptions are
        /// logged and not rethrown.
        /// </summary>
        void MenuItemSelected(object sender, string e)
        {
            try
            {
                var currentPage = (CustomNavigationPage)Detail;
                Logger.TrackEvent($"User Clicked Menu Item - {e}");
                if (!Util.Instance.HasValidSession() || !BrideLorMainApp.IsNetworkReachable)
                {
                    e = "Home";
                    HandleError(currentPage.PageName);
                }
                else
                {
                    if (e == "Home")
                    {
                        IsPresented = false;
                    }

                    switch (e)
                    {
                        case AppConstants.Signout:
                            Logout();
                            break;
                        case AppConstants.CompanyLearning:
                            SSOByPartnerHelper.NavigateTo(AppConstants.AppFeature.CompanyLearning);
                            break;
                        case AppConstants.Bswift:
                            SSOByPartnerHelper.NavigateTo(AppConstants.AppFeature.Bswift);
                            break;
                        case AppConstants.ATS:
                            SSOByPartnerHelper.NavigateTo(AppConstants.AppFeature.ATS);
                            break;
                        default:
                            // Any other key is resolved to a page by NavigationHelper; a null
                            // result sends the user home with an error, and e becomes "Home" for
                            // the highlight.
                            var page = NavigationHelper.SetNavigationPage(e).Result;
                            if (page != null)
                            {
                                Detail = page;
                            }
                            else
                            {
                                e = "Home";
                                HandleError(currentPage.PageName);
                            }
                            break;
                    }
                }

                IsPresented = false;

                // Tells the navigation list which item to mark selected, using the possibly
                // rewritten key.
                MessagingCenter.Send<string, string>(AppConstants.NavigationListSelectedIndex, AppConstants.SelectedMenuItem, e);
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }

        /// <summary>
        /// Builds a fresh navigation list and wires both of its events here, so each rebuild, such
        /// as after a back press returns home, resets the menu's state and handlers.
        /// </summary>
        void LoadNavMenu()
        {
            _navigationListView = new NavigationListView();
            _navigationListView.MenuSelectedEvent += MenuItemSelected;
            _navigationListView.MyProfileSelectedEvent += MyProfileSelected;
            this.Master = _navigationListView;
        }

        /// <summary>
        /// Closes the pane and returns home unless already there. It shows a loading-error toast
        /// when the network is reachable and the app's network error otherwise.
        /// </summary>
        void HandleError(string currentPageName)
        {
            IsPresented = false;
            if (currentPageName != "HomePage")
            {
                SetHomePageAsDetail();
            }

            if (BrideLorMainApp.IsNetworkReachable)
                _toastInterface.ShowToast(ResourceHandler.GetControlValue("LoadingError"), false);
            else
            {
                BrideLorMainApp.DisplayNetworkError();
            }
            
        }
        
        /// <summary>
        /// With a cached HomePageContext and reloadHome false, only a new navigation wrapper is
        /// created and the other two arguments are ignored. Otherwise a new HomePage is built from
        /// the home view model and stored on Util.Instance, so later calls reuse it.
        /// </summary>
        void SetHomePageAsDetail(PasswordExpiring passwordExpiring = null, bool isHomePageRefresh = true, bool reloadHome = false)
        {
            if (Util.Instance.HomePageContext != null && !reloadHome)
            {
                Detail = new CustomNavigationPage(Util.Instance.HomePageContext)
                {
                    PageName = AppConstants.HomePage,
                    ViewName = AppConstants.HomePage
                };
                return;
            }
            
            Util.Instance.HomePageContext = new HomePage(Util.Instance.AppContext.HomeContext.HomeViewModel, passwordExpiring, isHomePageRefresh);
            Detail = new CustomNavigationPage(Util.Instance.HomePageContext)
            {
                PageName = AppConstants.HomePage,
                ViewName = AppConstants.HomePage
            };
        }
    }
}
