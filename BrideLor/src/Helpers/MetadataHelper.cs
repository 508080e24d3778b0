using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrideLor.Models;
using BrideLor.Models.UpdateService;
using BrideLor.Services.Factory;
using BrideLor.ViewModels.UpdateService;
using Xamarin.Forms;

namespace BrideLor.Helpers
{
    /// <summary>
    /// Singleton holding the latest metadata state. Listeners read these flags after the
    /// "CheckandShow" message.
    /// </summary>
    public class MetadataHelper
    {
        public static MetadataHelper Instance { get; } = new MetadataHelper();

        public bool HasBlockingAnnouncement { get; set; }
        public bool HasBlockingAppUpdate { get; set; }
        public bool HasNonBlockingAnnouncement { get; set; }
        public bool HasNonBlockingAppUpdate { get; set; }
        public AnnouncementViewModel announcementViewModel { get; set; }
        public AnnouncementView announcementView { get; set; }
        public UpdateAppViewModel updateAppViewModel { get; set; }
        public UpdateAppView updateAppView { get; set; }

        private MetadataHelper()
        {
        }

        /// <summary>
        /// Check and organize the data in the response object
        /// </summary>
        public async Task ProcessMetadataService(HttpResponseMessage response)
        {
            //Initialize values to false because ProcessMetadataService is called whenever the app opens,  and we only want to know the current state.
            //  The Metadata model acts as an in memory repository for current metadata
            HasBlockingAnnouncement = false;
            HasBlockingAppUpdate = false;
            HasNonBlockingAnnouncement = false;
            HasNonBlockingAppUpdate = false;

            // A null response leaves every flag false and sends no "CheckandShow" message.
            if (response == null)
                return;

            var modelString = await response.Content.ReadAsStringAsync();
            var metadata = JsonConvert.DeserializeObject<MetadataServiceResultModel>(modelString);

            if (metadata.HasAnnouncements && metadata.Announcements != null)
            {
                AnnouncementEntity announcement = null;
                //for each announcement, check the following:
                // 1) that the announcement is not null
                // 2) that the announcement is currently active between it's start and end dates
                foreach (var possibleAnnouncement in metadata.Announcements)
                {
                    // Only the first active announcement is used. Both ends of the window are
                    // inclusive and are compared in UTC.
                    if (possibleAnnouncement != null &&
                        possibleAnnouncement.DateStart <= DateTimeOffset.UtcNow &&
                        DateTimeOffset.UtcNow <= possibleAnnouncement.DateEnd)
                    {
                        announcement = possibleAnnouncement;
                        break;
                    }
                }

                if (announcement != null)
                {
                    //set up the view model and view for the announcement
                    announcementViewModel = new AnnouncementViewModel(announcement);
                    // The view model and view are replaced only when an active announcement is
                    // found. Otherwise the earlier instances stay while the flags are false.
                    announcementView = new AnnouncementView(announcementViewModel, null);

                    if (announcement.IsBlocking)
                        HasBlockingAnnouncement = true;
                    else
                        HasNonBlockingAnnouncement = true;
                }
            }

            // A deprecated version always produces a blocking update, whatever the store check
            // returns.
            if (metadata.UsersAppVersionDeprecated ||
                (metadata.PromptForNewVersionUpdate && IsAvailableInAppStore(metadata.LatestAppVersion)))
            {
                //set up the view model and view for the update
                updateAppViewModel = new UpdateAppViewModel(metadata.UsersAppVersionDeprecated);
                updateAppView = new UpdateAppView(updateAppViewModel);

                if (metadata.UsersAppVersionDeprecated)
                    HasBlockingAppUpdate = true;
                else
                    HasNonBlockingAppUpdate = true;
            }

            // This is sent after every flag is settled, so listeners see the final state.
            MessagingCenter.Send<string>("Metadata", "CheckandShow");
        }

        /// <summary>
        /// Asks the metadata service whether this app version has an update or an announcement;
        /// ProcessMetadataService takes the answer. source names the moment that asks.
        /// </summary>
        public void RefreshMetadata(string source)
        {
            var request = new UserSettingsRequestModel
            {
                AppVersion = BrideLorMainApp.AppVersion ?? string.Empty,
                Platform = Device.RuntimePlatform,
                Lastupdate = Settings.LastUpdatedDate.ToString("o"),
                Language = BrideLorMainApp.Language
            };
            Logger.TrackEvent($"Metadata check: {source}");
            ServiceFactory.CreateMetadataService().RequestUpdatesObservable(request).Subscribe(new MetadataServiceLoader());
        }

        private bool IsAvailableInAppStore(string appVersion)
        {
            // With no network this always returns false, so no optional update prompt is set up
            // offline.
            if (BrideLorMainApp.IsNetworkReachable)
            {
                var appStoreVersion = AppVersionUtil.GetVersionNumber(appVersion);
                var localVersion = AppVersionUtil.GetVersionNumber(DependencyService.Get<IAppDetails>().GetAppVersion());

                if (appStoreVersion <= localVersion)
                    return true;
                return false;
            }
            return false;
        }

        /// <summary>
        /// Resets the non-blocking update prompt flag at most once per calendar day.
        /// </summary>
        public void ConfigureUpdatePromptParams()
        {
            var now = DateTime.Now;
            try
            {
                if (Settings.MetadataDateUntilInitialization == DateTime.MinValue)
                {
                    // On the first run only the time is stored, and the prompt flag is left
                    // unchanged.
                    Settings.MetadataDateUntilInitialization = now;
                }
                else
                {
                    //If a day has passed since last setting the metadata DATEUNTIL initialization, reset the next init for 24hrs from now and the natice in-app update prompt flag
                    if (now >= Settings.MetadataDateUntilInitialization.Date.AddDays(1))
                    {
                        Settings.MetadataDateUntilInitialization = now;
                        Settings.IsUserPromptedForNonBlockingAppUpdate = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }
    }
}
