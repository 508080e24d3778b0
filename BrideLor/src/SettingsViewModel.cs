/*
 * Backs a settings screen by exposing a language list with a selected index, a biometric toggle
 * with its label and visibility, and a command that raises an event for push notification
 * preferences. The constructor fills the language list, sets the starting index from the app's
 * current language and subscribes to the view's Appearing event, so the biometric state is worked
 * out again each time the screen shows. Picking a new language calls back into the owning view on
 * Android only.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Input;
using System.Collections.Generic;
using Xamarin.Forms;

namespace BrideLor
{
    public class SettingsViewModel : ViewModels.ViewModelBase
    {
        private readonly IActivityIndicator _activityIndicator;
		private SettingsView _settingsView;
		private IList<string> _languages;
        private int _selectedLanguageIndex { get; set; }

        public int SelectedLanguageIndex
        {
            get
            {
                return _selectedLanguageIndex;
            }

            set
            {
                // Only a real change updates the field, and only on Android does it call back into
                // the view to switch language.
                if (_selectedLanguageIndex != value)
                {
                    _selectedLanguageIndex = value;
                    if (Device.RuntimePlatform == "Android")
                    {
                        _settingsView.ChangeLanguage();
                    }
                }
                // Raised even when the value is unchanged, so a bound picker re-reads the current
                // index.
                OnPropertyChanged(nameof(SelectedLanguageIndex));
            }
        }

        public IList<string> Languages
        {
            get
            {
                return _languages;
            }

            set
            {
                _languages = value;
                OnPropertyChanged(nameof(Languages));
            }
        }

        public bool HasRecognitionAccess
        {
            get
            {
                // Read live from the app context on each get, and no change notification is raised
                // for it.
                return Util.Instance.AppContext.HasRecognitionAccess;
            }
        }

		public ICommand NavigateToPushNotificationPreferences { get; private set; }
		/// <summary>
		/// Must be assigned before the command runs, because the command invokes it with no null
		/// check.
		/// </summary>
		public EventHandler PushNotificationPreferencesClicked { get; set; }

		public SettingsViewModel(SettingsView settingsView, IPushNotifications pushNotifications)
		{
			_settingsView = settingsView;
			_activityIndicator = DependencyService.Get<IActivityIndicator>();
			BrideLorMainApp.Instance.OpenAppSettings = false;
			
			// The returned result is not used here.
			pushNotifications?.AreDeviceLevelNotificationsAllowed();
				
			// Has to run before the index lookup below, which searches Languages.
			PopulateLanguageDropdown();

			// Sets the backing field rather than the property, so no language change or
			// notification fires while constructing. If no key matches, FirstOrDefault yields a
			// pair with a null Value and IndexOf returns -1.
			_selectedLanguageIndex = Languages.IndexOf(ResourceHandler.LanguageList.FirstOrDefault(x => x.Key == BrideLorMainApp.Language).Value);

            // Shows the toggle only when the device supports biometry and SSO is off. It is on
            // only if biometrics are enabled, configured on the device, and the saved user name
            // equals the current user.
            _settingsView.Appearing += (sender, e) =>
            {
                if (Util.Instance.CanDeviceSupportBiometry && Settings.IsSSOEnabled == false)
                {
                    if (Settings.BiometricAuthenticationEnabled && Util.Instance.IsBiometryConfiguredOnDevice)
                    {
                        IsFingerprintToggled = Settings.UserName == Util.Instance.CurrentUsername;
                        ToggleFingerprintText();
                        FingerprintVisible = true;
                    }
                    else
                    {
                        IsFingerprintToggled = false;
                        ToggleFingerprintText();
                        FingerprintVisible = true;
                    }
                }
                else
                {
                    FingerprintVisible = false;
                }
            };
            
            NavigateToPushNotificationPreferences = new Command(() =>
			{
				PushNotificationPreferencesClicked.Invoke(this, EventArgs.Empty);
			});
		}

        /// <summary>
        /// Copies the dictionary's Values in enumeration order, and the selected index depends on
        /// that order.
        /// </summary>
        private void PopulateLanguageDropdown()
        {
            List<string> tempLanguages = new List<string>();
            ResourceHandler.LanguageList.Values.ToList().ForEach(e => { tempLanguages.Add(e); });
            Languages = tempLanguages;
        }

        /// <summary>
        /// Goes through the property setter, unlike the constructor, so on Android a different
        /// index triggers the view's language change.
        /// </summary>
        public void SetLanguage()
        {
            SelectedLanguageIndex = Languages.IndexOf(ResourceHandler.LanguageList.FirstOrDefault(x => x.Key == BrideLorMainApp.Language).Value);
        }

        private string _fingerprintText { get; set; }
        public string FingerprintText
        {
            get { return _fingerprintText; }
            set
            {
                _fingerprintText = value;
                OnPropertyChanged(nameof(FingerprintText));
            }
        }

        private bool _isFingerprintToggled { get; set; }
        public bool IsFingerprintToggled
        {
            get { return _isFingerprintToggled; }
            set
            {
                _isFingerprintToggled = value;
                OnPropertyChanged(nameof(IsFingerprintToggled));
            }
        }

        private bool _fingerprintVisible { get; set; }
        public bool FingerprintVisible
        {
            get { return _fingerprintVisible; }
            set
            {
                _fingerprintVisible = value;
                OnPropertyChanged(nameof(FingerprintVisible));
            }
        }

        /// <summary>
        /// The label names the action that the next tap would take, so a toggled state shows the
        /// "Off" text. Face ID text is used only on iOS when the biometry type is "FaceId".
        /// </summary>
        public void ToggleFingerprintText()
        {
            if (Device.RuntimePlatform == "iOS" && Util.Instance.BiometryTypeiOS == "FaceId")
            {
                FingerprintText = IsFingerprintToggled ? ResourceHandler.GetPropertyValue("FaceIDOffText") : ResourceHandler.GetPropertyValue("FaceIDOnText");
            }
            else
            {
                FingerprintText = IsFingerprintToggled ? ResourceHandler.GetPropertyValue("FingerprintOffText") : ResourceHandler.GetPropertyValue("FingerprintOnText");
            }

            if (IsFingerprintToggled)
            {
                // Turning the toggle on forces RememberMe on. Turning it off leaves that setting
                // as it was.
                Settings.RememberMe = true;
            }
        }

        private void HandleError(System.Net.HttpStatusCode statusCode, string errorMessage)
        {
            // A 500 status shows a generic message from the dictionary. Any other status shows the
            // given message under the localized Error title.
            if (statusCode == HttpStatusCode.InternalServerError)
            {
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            else
            {
                AlertsHelper.DisplayAlert(ResourceHandler.GetControlValue("Error"), errorMessage, ResourceHandler.GetControlValue("AlertOk"));
            }
        }
    }
}
