// Stand-in for Android.App notifications (NotificationManager, NotificationChannel, Notification and its Builder): posted
// notifications are kept by id, as the status bar would show them.
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
  public enum NotificationImportance
  {
    Unspecified = -1000,
    None = 0,
    Min = 1,
    Low = 2,
    Default = 3,
    High = 4,
    Max = 5,
  }

  public class NotificationChannel : Java.Lang.Object
  {
    public NotificationChannel(string id, string name, NotificationImportance importance)
    {
      Id = id;
      Name = name;
      Importance = importance;
    }

    public string Id { get; }

    public string Name { get; }

    public NotificationImportance Importance { get; }
  }

  public class Notification : Java.Lang.Object
  {
    public string ChannelId { get; private set; }

    public int SmallIcon { get; private set; }

    public string ContentTitle { get; private set; }

    public string ContentText { get; private set; }

    public bool AutoCancel { get; private set; }

    public PendingIntent ContentIntent { get; private set; }

    public class Builder : Java.Lang.Object
    {
      readonly Notification notification = new Notification();

      public Builder(Context context)
      {
      }

      public Builder(Context context, string channelId)
      {
        notification.ChannelId = channelId;
      }

      public Builder SetSmallIcon(int icon)
      {
        notification.SmallIcon = icon;
        return this;
      }

      public Builder SetContentTitle(string title)
      {
        notification.ContentTitle = title;
        return this;
      }

      public Builder SetContentText(string text)
      {
        notification.ContentText = text;
        return this;
      }

      public Builder SetAutoCancel(bool autoCancel)
      {
        notification.AutoCancel = autoCancel;
        return this;
      }

      public Builder SetContentIntent(PendingIntent intent)
      {
        notification.ContentIntent = intent;
        return this;
      }

      public Notification Build() => notification;
    }
  }

  public class NotificationManager : Java.Lang.Object
  {
    static readonly NotificationManager instance = new NotificationManager();
    readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();
    readonly Dictionary<int, Notification> active = new Dictionary<int, Notification>();

    public static NotificationManager FromContext(Context context) => instance;

    public IReadOnlyDictionary<int, Notification> ActiveNotifications => active;

    public NotificationChannel GetNotificationChannel(string channelId) => channels.TryGetValue(channelId, out var c) ? c : null;

    /// <summary>
    /// A channel whose id is already known is replaced whole here; Android keeps the existing
    /// channel and updates only some of its settings, such as its name.
    /// </summary>
    public void CreateNotificationChannel(NotificationChannel channel) => channels[channel.Id] = channel;

    public void Notify(int id, Notification notification) => active[id] = notification;

    public void Cancel(int id) => active.Remove(id);
  }
}
