/*
 * Firebase instance-id service. On each token refresh it subscribes the device to a fixed topic,
 * registers the new token with the app's push backend and hands it to the chat helper so the chat
 * client can register it too. Registration runs on a background task and stores the returned id in
 * Settings for the next refresh.
 */
using System;
using Firebase.Iid;
using BrideLor.Droid.Helpers;
using System.Threading.Tasks;
using Xamarin.Forms;
using Firebase.Messaging;

namespace BrideLor.Droid.Helpers
{
    [Android.App.Service]
    [Android.App.IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        const string TAG = "MyFirebaseIIDService";
        public override void OnTokenRefresh()
        {
            try
            {
                var refreshedToken = FirebaseInstanceId.Instance.Token;
                FirebaseMessaging.Instance.SubscribeToTopic("ZallariaNotifications");
                SendRegistrationToServer(refreshedToken);
                DependencyService.Get<ITwilioChatHelper>().SetDeviceToken(refreshedToken);
            }
            catch (Exception e)
            {
                var msg = e.Message;
            }
        }
        void SendRegistrationToServer(string token)
        {
            try
            {
                var regId = Settings.DeviceRegistrationId;
                // Only the first active client is used; an empty list throws here, and the catch
                // ends the registration without calling the backend.
                var companyId = Util.Instance.ActiveClients[0].CompanyId.ToString();
                var clientId = Util.Instance.ActiveClients[0].ClientId.ToString();
                var employeeUid = Util.Instance.ActiveClients[0].EmployeeUid.ToString();
                var userId = Util.Instance.UserInfo.UserId;
                Task.Run(async () =>
                {
                    var registrationId = await PushNotificationsHelper.RegisterDeviceForPushNotifications(regId, token, companyId, clientId, employeeUid, userId, "gcm");
                    // A null result keeps the id stored earlier.
                    if (registrationId != null)
                    {
                        Settings.DeviceRegistrationId = registrationId;
                    }
                });
            }
            catch (Exception e)
            {
                var msg = e.Message;
            }
        }
    }
}
