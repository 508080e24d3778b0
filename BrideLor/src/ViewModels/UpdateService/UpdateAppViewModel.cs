/*
 * Prepares the text and store link for an update prompt. A deprecated version gets a must-update
 * message that includes the current app version, with no option to update later. Otherwise an
 * optional update message is shown. The store link and store name depend on whether the app runs
 * on Android.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor.ViewModels.UpdateService
{
    public class UpdateAppViewModel:ViewModelBase
    {
        public UpdateAppViewModel(bool isUsersAppVersionDeprecated)
        {
            // Android opens the Play Store listing; every other platform opens the App Store
            // listing.
            var zallariaAppStoreUri = Xamarin.Forms.Device.RuntimePlatform == Device.Android ? 
                new Uri("https://play.google.com/store/apps/details?id=com.zallaria.perform") : 
                new Uri("https://itunes.apple.com/us/app/zallaria-mobile/id555322549");
            GoToAppStoreLink = new Command(() => { Device.OpenUri(zallariaAppStoreUri); });

            var appStoreName = Xamarin.Forms.Device.RuntimePlatform == Device.Android
                ? ResourceHandler.GetPropertyValue("lblPlayStore")
                : ResourceHandler.GetPropertyValue("lblAppStore");

            if (isUsersAppVersionDeprecated)
            {
                UpdateAppTitle = ResourceHandler.GetPropertyValue("lblUpdateDeprecatedAppTitle");
                var deprecatedMessage = ResourceHandler.GetPropertyValue("lblUpdateDeprecatedAppFormat");
                // The format resource receives the app version as argument 0 and the store name as
                // argument 1.
                UpdateAppMessage = string.Format(deprecatedMessage, BrideLorMainApp.AppVersion, appStoreName);
            }
            else
            {
                UpdateAppTitle = ResourceHandler.GetPropertyValue("lblUpdateAppTitle");
                UpdateAppMessage = string.Format(ResourceHandler.GetPropertyValue("lblUpdateAppFormat"), appStoreName);
            }
            
            // A deprecated version removes the update-later option.
            CanUpdateLater = !isUsersAppVersionDeprecated;
        }

        public string UpdateAppTitle { get; set; }
        public string UpdateAppMessage { get; set; }
        public ICommand GoToAppStoreLink { get; set; }
        public bool CanUpdateLater { get; set; }
    }
}
