/*
 * Drives a platform-specific side menu: bindable visibility flags for each tile, the current
 * selection, client name and id, and a profile picture URL, mostly read from Util.Instance. The
 * constructor resolves a toast service, starts clearing the image cache, builds MenuTapped for the
 * running platform and, with profile access, builds the picture URL. Tile flags stay false until
 * ShowHideNavigationMenuItems copies them from Util.Instance.AppContext, and it can be called
 * again to refresh them. Taps go to the owning page's MenuSelection, and HandleError rolls back a
 * selection whose page failed to load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using Microsoft.AppCenter.Crashes;
using BrideLor.ViewModels;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Dynamic;
using System.Runtime.CompilerServices;
using Telerik.XamarinForms.Input;
using Xamarin.Essentials;

namespace BrideLor
{
    public class NavigationListViewModel : ViewModelBase
    {
        private const int _maxClientNameLength = 30;

        /// <summary>
        /// The page that owns this menu. MenuTapped casts it to NavigationListView on Android and
        /// to iOSNavigationListView on every other platform, so any other page type makes the first
        /// tap throw InvalidCastException.
        /// </summary>
        private Page _navigationListView;
        /// <summary>
        /// Platform toast service, resolved once in the constructor; HandleError uses it to report
        /// a failed page load.
        /// </summary>
        private readonly IToast _toastInterface;
        private bool _timeCardTileVisible;
        private bool _timeSheetTileVisible;
        private bool _payVisible;
        private bool _recognitionVisible;
        private bool _benefitsVisible;
        private bool _bswiftVisible;
        private bool _timeOffVisible;
        private bool _manageEmployeesVisible;
        private bool _calendarVisible;
        private bool _companyLearningVisible;
        private bool _companyDirectoryVisible;
        private bool _myDocumentsVisible;
        private bool _alertsVisible;
        private bool _hasProfileAccess;
        private string _menuSelected;
        private string _profilePictureUrl;
        /// <summary>
        /// Last selection other than Signout. Only the Android constructor path and Android command
        /// set it in this class, so elsewhere it holds whatever an outside caller assigned, null by
        /// default, and HandleError copies it back into MenuSelected.
        /// </summary>
        public string PreviousMenuItem;
        private bool _companyNewsVisible;
        private bool _atsVisible;
        private bool _chatVisible;
        
        
        private string _loginUserName { get; set; }
        public string PageName { get { return "Menu"; } }

        /// <summary>
        /// Every tile flag below follows this pattern: the setter raises PropertyChanged on each
        /// assignment, even when the value is unchanged, so bound views re-evaluate on every
        /// ShowHideNavigationMenuItems run.
        /// </summary>
        public bool TimeCardTileVisible
        {
            get { return _timeCardTileVisible; }
            set
            {
                _timeCardTileVisible = value;
                OnPropertyChanged(nameof(TimeCardTileVisible));
            }
        }

        public bool TimeSheetTileVisible
        {
            get { return _timeSheetTileVisible; }
            set
            {
                _timeSheetTileVisible = value;
                OnPropertyChanged(nameof(TimeSheetTileVisible));
            }
        }

        public bool PayVisible
        {
            get { return _payVisible; }
            set
            {
                _payVisible = value;
                OnPropertyChanged(nameof(PayVisible));
            }
        }

        public bool RecognitionVisible
        {
            get { return _recognitionVisible; }
            set
            {
                _recognitionVisible = value;
                OnPropertyChanged(nameof(RecognitionVisible));
            }
        }

        public bool BenefitsVisible
        {
            get { return _benefitsVisible; }
            set
            {
                _benefitsVisible = value;
                OnPropertyChanged(nameof(BenefitsVisible));
            }
        }

        public bool BswiftVisible
        {
            get { return _bswiftVisible; }
            set
            {
                _bswiftVisible = value;
                OnPropertyChanged(nameof(BswiftVisible));
            }
        }

        public bool TimeOffVisible
        {
            get { return _timeOffVisible; }
            set
            {
                _timeOffVisible = value;
                OnPropertyChanged(nameof(TimeOffVisible));
            }
        }

        public bool ManageEmployeesVisible
        {
            get { return _manageEmployeesVisible; }
            set
            {
                _manageEmployeesVisible = value;
                OnPropertyChanged(nameof(ManageEmployeesVisible));
            }
        }

        public bool CalendarVisible
        {
            get { return _calendarVisible; }
            set
            {
                _calendarVisible = value;
                OnPropertyChanged(nameof(CalendarVisible));
            }
        }

        public bool CompanyLearningVisible
        {
            get { return _companyLearningVisible; }
            set
            {
                _companyLearningVisible = value;
                OnPropertyChanged(nameof(CompanyLearningVisible));
            }
        }

        public bool CompanyNewsVisible
        {
            get { return _companyNewsVisible; }
            set
            {
                _companyNewsVisible = value;
                OnPropertyChanged(nameof(CompanyNewsVisible));
            }
        }
        public bool CompanyDirectoryVisible
        {
            get { return _companyDirectoryVisible; }
            set
            {
                _companyDirectoryVisible = value;
                OnPropertyChanged(nameof(CompanyDirectoryVisible));
            }
        }

        public bool MyDocumentsVisible
        {
            get { return _myDocumentsVisible; }
            set
            {
                _myDocumentsVisible = value;
                OnPropertyChanged(nameof(MyDocumentsVisible));
            }
        }

        public bool AlertsVisible
        {
            get { return _alertsVisible; }
            set
            {
                _alertsVisible = value;
                OnPropertyChanged(nameof(AlertsVisible));
            }
        }

        /// <summary>
        /// Computed on each read and never announced through PropertyChanged here, so a binding
        /// sees a change in the client list only when something else raises it. True only when
        /// ActiveClients is a List&lt;ActiveClient&gt; with two or more entries; null, an empty
        /// list or one client gives false.
        /// </summary>
        public bool CanSelectClient
        {
            get
            {
                bool canSelect = false;
                if (Util.Instance.ActiveClients is List<ActiveClient> clients && clients.Count > 1)
                {
                    canSelect = true;
                }

                return canSelect;
            }
        }

        public bool HasProfileAccess
        {
            get { return _hasProfileAccess; }
            set
            {
                _hasProfileAccess = value;
                OnPropertyChanged(nameof(HasProfileAccess));
            }
        }

        public bool ATSVisible
        {
            get { return _atsVisible; }
            set
            {
                _atsVisible = value;
                OnPropertyChanged(nameof(ATSVisible));
            }
        }

        public bool ChatVisible
        {
            get { return _chatVisible; }
            set
            {
                _chatVisible = value;
                OnPropertyChanged(nameof(ChatVisible));
            }
        }

        /// <summary>
        /// Holds the string key passed as the tap parameter, such as "Home" or "Signout";
        /// HandleError can overwrite it with PreviousMenuItem.
        /// </summary>
        public string MenuSelected
        {
            get { return _menuSelected; }
            set
            {
                _menuSelected = value;
                OnPropertyChanged(nameof(MenuSelected));
            }
        }

        

        public string LoginUserName 
        {
            get { return _loginUserName; }
            set
            {
                _loginUserName = value;
                OnPropertyChanged(nameof(LoginUserName));
            } 
        }

        public string ProfilePictureUrl
        {
            get
            {
                return _profilePictureUrl;
            }

            set
            {
                _profilePictureUrl = value;

                OnPropertyChanged(nameof(ProfilePictureUrl));
            }
        }

        public string ClientName
        {
            get
            {
                // Reads through Util.Instance.SelectedClient on every get with no null check, so a
                // client must be selected before the view binds this.
                return Util.Instance.SelectedClient.ClientName;
            }
        }

        public string ClientIdString
        {
            get
            {
                // Joins the localized "lblID" label and the client id with nothing between them; a
                // label of "ID " and ClientId 1234 give "ID 1234", so any spacing must come from
                // the resource.
                return $"{ResourceHandler.GetControlValue("lblID")}{Util.Instance.SelectedClient.ClientId}";
            }
        }

        /// <summary>
        /// Assigned once in the constructor with a platform-specific body; its parameter must be
        /// the menu key string.
        /// </summary>
        public ICommand MenuTapped { get; protected set; }

        public NavigationListViewModel(Page navigationListView) : base()
        {
            // Looked up through DependencyService, so a platform must register an IToast
            // implementation or HandleError has no service to call.
            _toastInterface = DependencyService.Get<IToast>();
            _navigationListView = navigationListView;

            // Set before the command setup because the profile URL built at the end of the
            // constructor depends on it.
            HasProfileAccess = Util.Instance.AccessPermissions.HasViewEmployeeProfile;

            // Clears every FFImageLoading cache (CacheType.All) on a thread-pool task; the task
            // isn't awaited, so construction continues while the clear runs.
            var invalidateImages = Task.Run(async () =>
            {
                await FFImageLoading.ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.All);
            });

            // Android gets a command that also tracks PreviousMenuItem and starts on "Home"; every
            // other platform gets the simpler command below.
            if (Device.RuntimePlatform == "Android")
            {
                // Seeding both values gives HandleError a selection to fall back to even if the
                // very first tap fails.
                MenuSelected = "Home";
				PreviousMenuItem = MenuSelected;
				MenuTapped = new Command(param =>
                {
                    // A tap that arrives while IsBusy is true is dropped, not queued; the Busy
                    // object is disposed when the using block exits, even if MenuSelection throws.
                    if (!IsBusy)
                    {
						using (new Busy(this))
						{
							// The cast throws if the command parameter isn't a string; a null
							// parameter passes through as null.
							MenuSelected = (string)param;

                            // Ordinal, case-sensitive comparison; keeping Signout out of
                            // PreviousMenuItem means HandleError never rolls the selection back to
                            // Signout.
                            if (!string.Equals(MenuSelected, "Signout"))
                            {
                                PreviousMenuItem = MenuSelected;
                            }
                            
                            ((NavigationListView)_navigationListView).MenuSelection(MenuSelected);
						}
                    }
                });
            }
            else
            {
                // Same drop-while-busy guard as Android, but with no initial selection and no
                // PreviousMenuItem update.
                MenuTapped = new Command(param =>
                {
                    if (!IsBusy)
                    {
                        using (new Busy(this))
                        {
                            MenuSelected = (string)param;

                            ((iOSNavigationListView)_navigationListView).MenuSelection(MenuSelected);
                        }
                    }
                });
            }

            // Without profile access ProfilePictureUrl is never set here and stays null.
            if (HasProfileAccess)
            {
                // The id comes from EmployeeGuidHelper.NewGuid over the selected client's
                // EmployeeUid and ClientId; no separator is inserted, so the URL is exactly
                // PictureUrl, then the id, then "/photo".
                var id = EmployeeGuidHelper.NewGuid(Util.Instance.SelectedClient.EmployeeUid, Util.Instance.SelectedClient.ClientId);
                ProfilePictureUrl = $"{Util.Instance.AuthResult.PictureUrl}{id}/photo";
            }
        }

        /// <summary>
        /// Raises PropertyChanged without changing the URL, so bound images re-read the same
        /// address, for instance after the photo behind it was replaced.
        /// </summary>
        public void RefreshProfilePicture()
        {
            OnPropertyChanged(nameof(ProfilePictureUrl));
        }

        public void ShowHideNavigationMenuItems()
        {
            // Returns when AppContext is null, leaving every flag at its previous value rather
            // than hiding tiles.
            var appContext = Util.Instance.AppContext;

            if (appContext is null)
            {
                return;
            }

            TimeCardTileVisible = appContext.TimeCardTileVisible;
            TimeSheetTileVisible = appContext.TimeSheetTileVisible;
            // Either permission is enough: ManageMyTeamVisible false with ManageEmployeesVisible
            // true still shows the tile.
            ManageEmployeesVisible = (appContext.ManageMyTeamVisible || appContext.ManageEmployeesVisible);
            // Pay needs its own flag and a non-terminated state; PayVisible true with
            // IsTerminatedOrPPS true hides the tile.
            PayVisible = appContext.PayVisible && !appContext.IsTerminatedOrPPS;
            RecognitionVisible = appContext.RecognitionVisible;
            BenefitsVisible = appContext.BenefitsVisible;
            BswiftVisible = appContext.BswiftVisible;
            TimeOffVisible = appContext.TimeOffVisible;
            CalendarVisible = appContext.CalendarVisible;
            CompanyLearningVisible = appContext.CompanyLearningVisible;
            CompanyNewsVisible = appContext.CompanyNewsVisible;

            CompanyDirectoryVisible = appContext.CompanyDirectoryVisible;
            MyDocumentsVisible = appContext.MyDocumentsVisible;
            // Alerts has no flag of its own in the context; it shows for every user unless
            // IsTerminatedOrPPS is true.
            AlertsVisible = !appContext.IsTerminatedOrPPS;
            ATSVisible = appContext.ATSVisible;

            ChatVisible = appContext.ChatVisible;
            
        }

        /// <summary>
        /// When the network is reachable, the selection returns to PreviousMenuItem and a
        /// LoadingError toast shows; when it isn't, only the app-wide network error shows and the
        /// failed key stays in MenuSelected.
        /// </summary>
        public void HandleError()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                MenuSelected = PreviousMenuItem;
                _toastInterface.ShowToast(ResourceHandler.GetControlValue("LoadingError"), false, true);
            }
            else
            {
                BrideLorMainApp.DisplayNetworkError();
            }
        }
    }
}
