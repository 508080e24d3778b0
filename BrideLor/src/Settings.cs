/*
 * Persists app preferences as static properties over the Plugin.Settings store from
 * CrossSettings.Current. Each property reads with GetValueOrDefault and a fixed default, and
 * writes with AddOrUpdateValue under a string key constant, so the key text, not the property
 * name, ties a stored value across launches. Most flags default to false, but
 * ShouldPromptForPushNotification, DontAllowCameraAccess and LastCalendarTab default to true. The
 * expression-bodied members at the end store nothing; they read live from AppConfiguration,
 * Util.Instance and RememberDeviceForMFA.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System;
using Xamarin.Essentials;

namespace BrideLor
{
    public class Settings
    {
        /// <summary>
        /// Key strings are each setting's stored identity: renaming a constant or property keeps
        /// saved values, but changing a string's text makes that setting read its default again,
        /// and two properties sharing one string would overwrite each other.
        /// </summary>
        const string TouchEnabledKey = "touch";
        const string UserNameKey = "username";
        const string MFAEnabledKey = "mfakey";
        const string LastUsedClientIdKey = "lastclientid";
        const string IsBrideLorKey = "isbridelor";
        const string DeviceLanguageKey = "devicelanguage";
        const string LoginCountKey = "loginCount";
        const string DateUntilInitializationKey = "dateUntilInitialization";
        /// <summary>
        /// Stored under "isFingerprintAuthenticationEnabled" even though the property is
        /// BiometricAuthenticationEnabled; the string is what must stay the same.
        /// </summary>
        const string BiometricAuthenticationEnabledKey = "isFingerprintAuthenticationEnabled";
        const string DisplayedTouchIDViewKey = "displayedTouchIDView";
        const string RememberMeKey = "rememberMe";
        const string RememberDeviceKey = "rememberDevice";
        const string FirstUseOfVersion3_5Key = "firstUseOfVersion3_5";
        const string PasswordIsExpiringLastCheckedDateKey = "passwordIsExpiringLastCheckedDate";
        const string LastUpdatedDateKey = "lastUpdatedDate";
        const string IsUserPromptedForNonBlockingAppUpdateKey = "isUserPromptedForNonBlockingAppUpdate";
        const string MetadataDateUntilInitializationKey = "metadataDateUntilInitialization";
        /// <summary>
        /// The capital N in this key is part of the stored name; keys match by exact text.
        /// </summary>
        const string IsSSOEnabledKey = "isSSOENabled";

        #region GET/SET
        /// <summary>
        /// Uses DeviceRegistrationIdKey, declared with the push keys further down; constant order
        /// inside a class doesn't matter in C#. Returns an empty string, not null, when never set.
        /// </summary>
        public static string DeviceRegistrationId
        {

            get { return AppSettings.GetValueOrDefault(DeviceRegistrationIdKey, string.Empty); }

            set { AppSettings.AddOrUpdateValue(DeviceRegistrationIdKey, value); }
        }
        public static string UserName
        {
            get { return AppSettings.GetValueOrDefault(UserNameKey, string.Empty); }

            set { AppSettings.AddOrUpdateValue(UserNameKey, value); }
        }

        /// <summary>
        /// Kept as a string rather than a bool, so an unset value reads as an empty string and
        /// callers compare text.
        /// </summary>
        public static string TouchEnabled
        {

            get { return AppSettings.GetValueOrDefault(TouchEnabledKey, string.Empty); }

            set { AppSettings.AddOrUpdateValue(TouchEnabledKey, value); }

        }

        public static bool MFAEnabled
        {
            get { return AppSettings.GetValueOrDefault(MFAEnabledKey, false); }

            set
            {
                AppSettings.AddOrUpdateValue(MFAEnabledKey, value);
            }
        }

        /// <summary>
        /// Reads 0 when nothing has been stored yet.
        /// </summary>
        public static int LastUsedClientId
        {
            get { return AppSettings.GetValueOrDefault(LastUsedClientIdKey, 0); }
            set { AppSettings.AddOrUpdateValue(LastUsedClientIdKey, value); }
        }

        public static bool IsBrideLor
        {
            get { return AppSettings.GetValueOrDefault(IsBrideLorKey, false); }
            set { AppSettings.AddOrUpdateValue(IsBrideLorKey, value); }
        }


        public static string DeviceLanguage
        {
            get { return AppSettings.GetValueOrDefault(DeviceLanguageKey, string.Empty); }
            set { AppSettings.AddOrUpdateValue(DeviceLanguageKey, value); }
        }

        /// <summary>
        /// Only plain get and set exist; counting a login means reading the value, adding one and
        /// writing it back.
        /// </summary>
        public static int LoginCount
        {
            get { return AppSettings.GetValueOrDefault(LoginCountKey, 0); }
            set { AppSettings.AddOrUpdateValue(LoginCountKey, value); }
        }

        /// <summary>
        /// Unset reads as DateTime.MinValue, earlier than any real date, so a comparison against
        /// the current time treats it as already passed.
        /// </summary>
        public static DateTime DateUntilInitialization
        {
            get { return AppSettings.GetValueOrDefault(DateUntilInitializationKey, DateTime.MinValue); }
            set { AppSettings.AddOrUpdateValue(DateUntilInitializationKey, value); }
        }

        public static bool DisplayedTouchIDView
        {
            get { return AppSettings.GetValueOrDefault(DisplayedTouchIDViewKey, false); }
            set { AppSettings.AddOrUpdateValue(DisplayedTouchIDViewKey, value); }
        }

        public static bool BiometricAuthenticationEnabled
        {
            get { return AppSettings.GetValueOrDefault(BiometricAuthenticationEnabledKey, false); }
            set { AppSettings.AddOrUpdateValue(BiometricAuthenticationEnabledKey, value); }
        }

        public static bool RememberMe
        {
            get { return AppSettings.GetValueOrDefault(RememberMeKey, false); }
            set { AppSettings.AddOrUpdateValue(RememberMeKey, value); }
        }

        /// <summary>
        /// Backs IsMFABypassed at the end of the class, which returns this value unchanged.
        /// </summary>
        public static bool RememberDeviceForMFA
        {
            get { return AppSettings.GetValueOrDefault(RememberDeviceKey, false); }
            set { AppSettings.AddOrUpdateValue(RememberDeviceKey, value); }
        }

        /// <summary>
        /// A value indicating the last time that the password expiring logic was run.
        /// </summary>
        public static DateTime PasswordIsExpiringLastCheckedDate
        {
            get { return AppSettings.GetValueOrDefault(PasswordIsExpiringLastCheckedDateKey, DateTime.MinValue); }
            set { AppSettings.AddOrUpdateValue(PasswordIsExpiringLastCheckedDateKey, value); }
        }

        /// <summary>
        /// The date the locally cached configuration metadata was last updated. This value defaults to
        /// DateTimeOffset.MinValue (as UTC) to ensure that the metadata is fully set at least once.
        /// </summary>
        public static DateTime LastUpdatedDate
        {
            get
            {
                // DateTimeOffset.MinValue.Ticks is 0, so the default equals DateTime.MinValue in
                // time but carries DateTimeKind.Utc, whereas the other date settings default with
                // Kind Unspecified.
                var lastUpdatedDateDefault = new DateTime(DateTimeOffset.MinValue.Ticks, DateTimeKind.Utc);
                return AppSettings.GetValueOrDefault(LastUpdatedDateKey, lastUpdatedDateDefault);
            }
            set { AppSettings.AddOrUpdateValue(LastUpdatedDateKey, value); }
        }

        /// <summary>
        /// Indicates whether the user has already been prompted for a non-blocking Application Update
        /// </summary>
        public static bool IsUserPromptedForNonBlockingAppUpdate
        {
            get { return AppSettings.GetValueOrDefault(IsUserPromptedForNonBlockingAppUpdateKey, false); }
            set { AppSettings.AddOrUpdateValue(IsUserPromptedForNonBlockingAppUpdateKey, value); }
        }

        /// <summary>
        /// Same MinValue default as DateUntilInitialization but under its own key, so the two dates
        /// are tracked apart.
        /// </summary>
        public static DateTime MetadataDateUntilInitialization
        {
            get { return AppSettings.GetValueOrDefault(MetadataDateUntilInitializationKey, DateTime.MinValue); }
            set { AppSettings.AddOrUpdateValue(MetadataDateUntilInitializationKey, value); }
        }

        public static bool IsSSOEnabled
        {
            get { return AppSettings.GetValueOrDefault(IsSSOEnabledKey, false); }
            set { AppSettings.AddOrUpdateValue(IsSSOEnabledKey, value); }
        }
        #endregion

        #region Setting Constants
        /// <summary>
        /// Second group of keys under the same rule: the text, not the constant name, is what the
        /// store remembers.
        /// </summary>
        const string AttemptedPushKey = "attempted_push";
        const string PushRegisteredKey = "push_registered";
        const string PushNotificationsEnabledKey = "push_enabled";
        const string DeviceNotificationsEnabledKey = "device_notifications_enabled";
        const string PushNotificationsSwitchUpdatedKey = "pushnotificationsswitchupdated";
        const string DeviceRegistrationIdKey = "deviceRegistrationId";
        const string ShouldPromptForPushNotificationKey = "shouldPromptForPushNotification";
        const string PushNotificationPromptLastCheckedDateKey = "pushNotificationPromptLastCheckedDate";
        const string DontAllowPushNotificationsKey = "dontAllowPushNotifications";
        const string PushNotificationsPromptDisplayCountKey = "pushNotificationsPromptDisplayCount";
        const string LastLoginInfoKey = "lastlogindata";
        const string RefreshTokenForFPKey = "refreshTokenForFP";
        const string UsernameForFPKey = "usernameForFP";
        const string UsernameForMFAKey = "usernameForMFA";
        const string SessionIdForMFAKey = "sessionIdForMFA";
        const string LoginFailureUsingSessionIdCountKey = "loginFailureUsingSessionIdCountKey";
        const string DontAllowCameraAccessKey = "dontAllowCameraAccess";
        const string LastRecognitionsAccessKey = "lastRecognitionsAccess";
        const string LastShoutoutsTagsFetchKey = "lastShoutoutsTagsFetch";
        const string ChatSdkRegisteredKey = "chatSdkRegisteredKey";
        const string PayActivLinkGeneratedTimeKey = "payActivLinkGeneratedTime";
        const string WasPayActivLinkAccessedKey = "wasPayActivLinkAccessed";
        const string LastCalendarTabKey = "lastcalendartab";
        const string LastAlertsTabKey = "lastalertstab";

	/// <summary>
	/// Every property goes through this getter, which asks CrossSettings.Current for the store on
	/// each access instead of caching it in a field.
	/// </summary>
	static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        public static bool AttemptedPush
        {
            get { return AppSettings.GetValueOrDefault(AttemptedPushKey, false); }
            set { AppSettings.AddOrUpdateValue(AttemptedPushKey, value); }
        }

        public static bool PushRegistered
        {
            get { return AppSettings.GetValueOrDefault(PushRegisteredKey, false); }
            set { AppSettings.AddOrUpdateValue(PushRegisteredKey, value); }
        }

        public static bool PushNotificationsSwitchUpdated
        {
            get { return AppSettings.GetValueOrDefault(PushNotificationsSwitchUpdatedKey, false); }
            set { AppSettings.AddOrUpdateValue(PushNotificationsSwitchUpdatedKey, value); }
        }

        /// <summary>
        /// Reads and writes the "push_enabled" key; the property name and key text differ, and only
        /// the key matters for stored data.
        /// </summary>
        public static bool ZallariaPushNotificationsEnabled
        {
            get { return AppSettings.GetValueOrDefault(PushNotificationsEnabledKey, false); }
            set { AppSettings.AddOrUpdateValue(PushNotificationsEnabledKey, value); }
        }

        public static bool DeviceNotificationsEnabled
        {
            get { return AppSettings.GetValueOrDefault(DeviceNotificationsEnabledKey, false); }
            set { AppSettings.AddOrUpdateValue(DeviceNotificationsEnabledKey, value); }
        }

        /// <summary>
        /// Defaults to true, so a fresh install reads as wanting the prompt until something writes
        /// false.
        /// </summary>
        public static bool ShouldPromptForPushNotification
        {
            get { return AppSettings.GetValueOrDefault(ShouldPromptForPushNotificationKey, true); }
            set { AppSettings.AddOrUpdateValue(ShouldPromptForPushNotificationKey, value); }
        }

        public static DateTime PushNotificationPromptLastCheckedDate
        {
            get { return AppSettings.GetValueOrDefault(PushNotificationPromptLastCheckedDateKey, DateTime.MinValue); }
            set { AppSettings.AddOrUpdateValue(PushNotificationPromptLastCheckedDateKey, value); }
        }

        public static bool DontAllowPushNotifications
        {
            get { return AppSettings.GetValueOrDefault(DontAllowPushNotificationsKey, false); }
            set { AppSettings.AddOrUpdateValue(DontAllowPushNotificationsKey, value); }
        }

        /// <summary>
        /// The number of times the push notifications prompt has been displayed.
        /// </summary>
        public static int PushNotificationsPromptDisplayCount
        {
            // Starts at 0 on a fresh install; nothing here increments it, so callers read, add and
            // write back.
            get { return AppSettings.GetValueOrDefault(PushNotificationsPromptDisplayCountKey, 0); }
            set { AppSettings.AddOrUpdateValue(PushNotificationsPromptDisplayCountKey, value); }
        }

        /// <summary>
        /// Last login data will be the clientId_empUid concatenated with an underscore separating values
        /// </summary>
        public static string LastLoginInfo
        {
            // The default "0_0" keeps the clientId_empUid shape, so splitting on '_' gives two
            // parts even before any login; client 12 with employee 345 would be stored as
            // "12_345".
            get { return AppSettings.GetValueOrDefault(LastLoginInfoKey, "0_0"); }
            set { AppSettings.AddOrUpdateValue(LastLoginInfoKey, value); }
        }

        /// <summary>
        /// A bool despite the Tab name, defaulting to true when unset.
        /// </summary>
        public static bool LastCalendarTab
        {
            get { return AppSettings.GetValueOrDefault(LastCalendarTabKey, true); }
            set { AppSettings.AddOrUpdateValue(LastCalendarTabKey, value); }
        }

        public static string RefreshTokenForFP
        {
            // The cast gives the default a string type so the string form of the call is chosen;
            // unlike UserName, this and the next three return null, not an empty string, when
            // unset.
            get { return AppSettings.GetValueOrDefault(RefreshTokenForFPKey, (string)null); }
            set { AppSettings.AddOrUpdateValue(RefreshTokenForFPKey, value); }
        }

        public static string UsernameForFP
        {
            get { return AppSettings.GetValueOrDefault(UsernameForFPKey, (string)null); }
            set { AppSettings.AddOrUpdateValue(UsernameForFPKey, value); }
        }

        public static string UsernameForMFA
        {
            get { return AppSettings.GetValueOrDefault(UsernameForMFAKey, (string)null); }
            set { AppSettings.AddOrUpdateValue(UsernameForMFAKey, value); }
        }

        public static string SessionIdForMFA
        {
            get { return AppSettings.GetValueOrDefault(SessionIdForMFAKey, (string)null); }
            set { AppSettings.AddOrUpdateValue(SessionIdForMFAKey, value); }
        }

        /// <summary>
        /// Defaults to 0 when no failure has been recorded.
        /// </summary>
        public static int LoginFailureUsingSessionIdCount
        {
            get { return AppSettings.GetValueOrDefault(LoginFailureUsingSessionIdCountKey, 0); }
            set { AppSettings.AddOrUpdateValue(LoginFailureUsingSessionIdCountKey, value); }
        }

        /// <summary>
        /// Defaults to true, so camera access reads as not allowed until false is explicitly
        /// written.
        /// </summary>
        public static bool DontAllowCameraAccess
        {
            get { return AppSettings.GetValueOrDefault(DontAllowCameraAccessKey, true); }
            set { AppSettings.AddOrUpdateValue(DontAllowCameraAccessKey, value); }
        }

        /// <summary>
        /// Like the other time stamps, reads DateTime.MinValue when never written.
        /// </summary>
        public static DateTime LastRecognitionsAccess
        {
            get { return AppSettings.GetValueOrDefault(LastRecognitionsAccessKey, DateTime.MinValue); }
            set { AppSettings.AddOrUpdateValue(LastRecognitionsAccessKey, value); }
        }

        public static DateTime LastShoutoutsTagsFetch
        {
            get { return AppSettings.GetValueOrDefault(LastShoutoutsTagsFetchKey, DateTime.MinValue); }
            set { AppSettings.AddOrUpdateValue(LastShoutoutsTagsFetchKey, value); }
        }

        public static bool ChatSdkRegistered
        {
            get { return AppSettings.GetValueOrDefault(ChatSdkRegisteredKey, false); }
            set { AppSettings.AddOrUpdateValue(ChatSdkRegisteredKey, value); }
        }

        /// <summary>
        /// DateTime.MinValue when no link time has been stored.
        /// </summary>
        public static DateTime PayActivLinkGeneratedTime
        {
            get { return AppSettings.GetValueOrDefault(PayActivLinkGeneratedTimeKey, DateTime.MinValue); }
            set { AppSettings.AddOrUpdateValue(PayActivLinkGeneratedTimeKey, value); }
        }

        public static bool WasPayActivLinkAccessed
        {
            get { return AppSettings.GetValueOrDefault(WasPayActivLinkAccessedKey, false); }
            set { AppSettings.AddOrUpdateValue(WasPayActivLinkAccessedKey, value); }
        }

        /// <summary>
        /// The App Center key of this platform, from the app's configuration.
        /// </summary>
        public static string AppCenterSecret =>
            Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS ? Configuration.AppConfiguration.Instance.AppKey_iOS : Configuration.AppConfiguration.Instance.AppKey_Android;

        /// <summary>
        /// True while a signed-in session is open.
        /// </summary>
        public static bool IsEmployeeLoggedIn => Util.Instance.ValidSession;

        /// <summary>
        /// The second factor is skipped on a device the user asked to remember.
        /// </summary>
        public static bool IsMFABypassed => RememberDeviceForMFA;

        /// <summary>
        /// The API address the app talks to, for crash reports.
        /// </summary>
        public static string EnvironmentInUse => Configuration.AppConfiguration.Instance.BaseUrl;
        
        #endregion        
    }
}
