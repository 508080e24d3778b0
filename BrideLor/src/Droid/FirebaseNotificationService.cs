/*
 * Receives Firebase messages and shows each one as a local notification that opens MainActivity.
 * Data carrying both "message" and "messagetype" keys is shown directly. Otherwise the data is
 * parsed as a NotificationPayload, and unknown payloads are dropped. Known payloads have their
 * chat fields stored on Util.Instance for the app to read once opened. SendNotification also
 * stores the message type on Util.Instance, but only when it appears in
 * AppConstants.NotificationTypes.
 */
using Firebase.Messaging;
using Android.App;
using Android.Content;
using Java.Util;
using BrideLor;
using Com.Twilio.Chat;
using System.Linq;

namespace BrideLor.Droid
{
    [Service]
    [IntentFilter(new string[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FirebaseNotificationService : FirebaseMessagingService
    {
        const string TAG = "FirebaseNotificationService";

        public override void OnMessageReceived(RemoteMessage message)
        {
           
            string messageBody = string.Empty; 
            string messageType = string.Empty;
            // Because of short-circuiting, "messagetype" is looked up only if "message" was found.
            // If either key is missing, both values are rebuilt from the payload, so values read
            // directly are never mixed with payload values.
            if (!message.Data.TryGetValue("message", out messageBody) || !message.Data.TryGetValue("messagetype", out messageType))
            {
                var notificationPayload = new NotificationPayload(message.Data);
                messageBody = notificationPayload.Body;
                messageType = notificationPayload.Type.ToString();

                // An unknown type returns before any chat data is stored or any notification is
                // shown.
                if (notificationPayload.Type == NotificationPayload.NotificationPayloadType.Unknown)
                {
                    return;
                }

                try
                {                   
                    Util.Instance.ChatNotificationData = new TwilioNotificationModel
                    {
                        Author = notificationPayload.Author,
                        ChannelSid = notificationPayload.ChannelSid,
                        ChannelTitle = notificationPayload.ChannelTitle,
                        MessageSid = notificationPayload.MessageSid,
                        MessageType = notificationPayload.Type.ToString()
                    };
                }
                catch (System.Exception e)
                {
                    Logger.ReportException(e);
                    // Clearing the data on failure prevents a stale earlier chat from being used;
                    // the notification is still shown afterwards.
                    Util.Instance.ChatNotificationData = null;
                }
            }

            // The title is fixed, so only the body and type change from one message to the next.
            SendNotification("Zallaria", messageBody, messageType);
        }

        void SendNotification(string title, string messageBody, string messageType)
        {
            string channelId = "DefaultChannel";
            var notificationManager = NotificationManager.FromContext(this);

            var intent = new Intent(this, typeof(MainActivity));
            // The type travels through global state rather than an intent extra; any type not
            // listed in NotificationTypes resets it to null.
            Util.Instance.MessageType = AppConstants.NotificationTypes.Contains(messageType) ? messageType : null;
            // ClearTop brings an existing MainActivity forward and removes the activities above it
            // instead of stacking a new copy.
            intent.AddFlags(ActivityFlags.ClearTop);
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.OneShot);

            //Android Oreo O decided we needed a chanel to push a notification
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
            {
                var notificationChannel = notificationManager.GetNotificationChannel(channelId);
                // The channel is created only when missing, so later messages reuse it with the
                // importance it was first given.
                if (notificationChannel == null)
                {
                    notificationChannel = new NotificationChannel(channelId, "General", NotificationImportance.High);
                    notificationManager.CreateNotificationChannel(notificationChannel);
                }

                var notificationBuilderOreo = new Notification.Builder(this, channelId)
                    .SetSmallIcon(Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop
                        ? Resource.Drawable.fcm_push_icon
                        : Resource.Drawable.fcm_push_icon_pre)
                    .SetContentTitle(title)
                    .SetContentText(messageBody)
                    .SetAutoCancel(true)
                    .SetContentIntent(pendingIntent);

                // Every message uses notification id 0, so a new notification replaces the
                // previous one instead of adding another.
                notificationManager.Notify(0, notificationBuilderOreo.Build());
                return;
            }

            // Before Oreo, the same notification is built without a channel.
            var notificationBuilder = new Notification.Builder(this)
                    .SetSmallIcon(Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop
                        ? Resource.Drawable.fcm_push_icon
                        : Resource.Drawable.fcm_push_icon_pre)
                    .SetContentTitle(title)
                    .SetContentText(messageBody)
                    .SetAutoCancel(true)
                    .SetContentIntent(pendingIntent);


            notificationManager.Notify(0, notificationBuilder.Build());
        }
    }
}
