// Stand-in for Firebase (FirebaseApp, Messaging, Iid): no Google servers here. The instance id token is made once per
// process; a test or the start program hands a message to a FirebaseMessagingService by calling OnMessageReceived.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Firebase
{
  public sealed class FirebaseApp : Java.Lang.Object
  {
    static FirebaseApp instance;

    FirebaseApp(Context context)
    {
      ApplicationContext = context;
    }

    public Context ApplicationContext { get; }

    public static FirebaseApp Instance => instance;

    public static FirebaseApp InitializeApp(Context context) => instance ??= new FirebaseApp(context?.ApplicationContext ?? context);
  }
}

namespace Firebase.Messaging
{
  public sealed class RemoteMessage : Java.Lang.Object, IParcelable
  {
    readonly Notification notification;

    RemoteMessage(IDictionary<string, string> data, Notification notification)
    {
      Data = data;
      this.notification = notification;
    }

    public IDictionary<string, string> Data { get; }

    public string From { get; private set; }

    public string MessageId { get; private set; }

    public Notification GetNotification() => notification;

    public sealed class Notification : Java.Lang.Object
    {
      public Notification(string title, string body)
      {
        Title = title;
        Body = body;
      }

      public string Title { get; }

      public string Body { get; }
    }

    public sealed class Builder : Java.Lang.Object
    {
      readonly Dictionary<string, string> data = new Dictionary<string, string>();
      readonly string to;
      string messageId;
      Notification notification;

      public Builder(string to)
      {
        this.to = to;
      }

      public Builder AddData(string key, string value)
      {
        data[key] = value;
        return this;
      }

      public Builder SetMessageId(string messageId)
      {
        this.messageId = messageId;
        return this;
      }

      // Not on Firebase's builder (only the server sets a notification part); here it stands for one.
      public Builder SetNotification(string title, string body)
      {
        notification = new Notification(title, body);
        return this;
      }

      /// <summary>
      /// The stub copies the builder's destination into From, while on a message Firebase delivers,
      /// From holds the sender.
      /// </summary>
      public RemoteMessage Build() => new RemoteMessage(data, notification) { From = to, MessageId = messageId };
    }
  }

  public abstract class FirebaseMessagingService : Android.App.Service
  {
    public virtual void OnMessageReceived(RemoteMessage message)
    {
    }

    public virtual void OnNewToken(string token)
    {
    }
  }

  public sealed class FirebaseMessaging : Java.Lang.Object
  {
    readonly HashSet<string> topics = new HashSet<string>();

    public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

    public IReadOnlyCollection<string> Topics => topics;

    /// <summary>
    /// The stub only records the topic in this process and sends nothing to Firebase, so no topic
    /// messages arrive, unlike the real subscription.
    /// </summary>
    public void SubscribeToTopic(string topic)
    {
      lock (topics)
        topics.Add(topic);
    }
  }
}

namespace Firebase.Iid
{
  public abstract class FirebaseInstanceIdService : Android.App.Service
  {
    public virtual void OnTokenRefresh()
    {
    }
  }

  public sealed class FirebaseInstanceId : Java.Lang.Object
  {
    public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

    public string Token { get; } = Guid.NewGuid().ToString("N");
  }
}
