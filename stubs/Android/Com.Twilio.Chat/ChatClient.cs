// Stand-in for Twilio Programmable Chat for Android's ChatClient: a client for the identity of the access token, on the
// chat service instance the token names (Service.cs).
using System;
using System.Text;
using System.Text.Json;
using Android.Content;

namespace Com.Twilio.Chat
{
  public class ChatClient : Java.Lang.Object
  {
    ChatClient(string token, string identity, string serviceSid)
    {
      Token = token;
      ServiceSid = serviceSid;
      Users = new Users(new User(identity));
      Channels = new Channels(this);
    }

    internal string Token { get; private set; }

    internal string ServiceSid { get; }

    public static int LogLevel { get; private set; }

    public Users Users { get; }

    public string MyIdentity => Users.MyUser.Identity;

    public Channels Channels { get; }

    public FCMToken RegisteredFCMToken { get; private set; }

    /// <summary>
    /// Only ChannelAdded and ChannelJoined are ever raised in this stub, and the other events here
    /// stay silent. The Twilio SDK also raises them for updates, invitations, synchronization,
    /// connection changes, errors and token expiry.
    /// </summary>
    public event EventHandler<ChannelEventArgs> ChannelAdded;

    public event EventHandler<ChannelEventArgs> ChannelUpdated;

    public event EventHandler<ChannelEventArgs> ChannelInvited;

    public event EventHandler<ChannelEventArgs> ChannelJoined;

    public event EventHandler<ChannelEventArgs> ChannelSynchronizationChange;

    public event EventHandler<ClientSynchronizationEventArgs> ClientSynchronization;

    public event EventHandler<ConnectionStateChangeEventArgs> ConnectionStateChange;

    public event EventHandler<ErrorEventArgs> Error;

    public event EventHandler TokenAboutToExpire;

    public event EventHandler TokenExpired;

    public static void SetLogLevel(int level) => LogLevel = level;

    public static void Create(Context context, string token, ClientProperties properties, CallbackListener<ChatClient> listener)
    {
      if (string.IsNullOrEmpty(token))
      {
        ChatService.Post(() => listener?.OnError(new ErrorInfo(400, 50100, "Access token is empty")));
        return;
      }
      // The stub takes the identity and service from the token's payload without checking its
      // signature or expiry, while Twilio's service checks both and rejects a token that fails.
      if (!ReadToken(token, out var identity, out var serviceSid))
      {
        ChatService.Post(() => listener?.OnError(new ErrorInfo(401, 20101, "Invalid Access Token")));
        return;
      }
      var client = new ChatClient(token, identity, serviceSid);
      ChatService.Post(() => listener?.OnSuccess(client));
    }

    /// <summary>
    /// The stub stores the token and reports success without registering it with Twilio's push
    /// service, so no pushes follow.
    /// </summary>
    public void RegisterFCMToken(FCMToken token, StatusListener listener)
    {
      RegisteredFCMToken = token;
      ChatService.Post(() => listener?.OnSuccess());
    }

    /// <summary>
    /// The stub stores the new token unchecked, whereas the Twilio SDK sends it to the service,
    /// which can reject it.
    /// </summary>
    public void UpdateToken(string token, StatusListener listener)
    {
      Token = token;
      ChatService.Post(() => listener?.OnSuccess());
    }

    // No Twilio service runs here, so a pushed payload has nothing to fetch.
    public void HandleNotification(NotificationPayload payload)
    {
    }

    internal void OnChannelAdded(Channel channel) => ChannelAdded?.Invoke(this, new ChannelEventArgs(channel));

    internal void OnChannelJoined(Channel channel) => ChannelJoined?.Invoke(this, new ChannelEventArgs(channel));

    // An access token is a JWT whose payload holds grants.identity and grants.chat.service_sid.
    static bool ReadToken(string token, out string identity, out string serviceSid)
    {
      identity = serviceSid = null;
      try
      {
        var parts = token.Split('.');
        if (parts.Length < 2)
          return false;
        var payload = parts[1].Replace('-', '+').Replace('_', '/');
        payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
        using (var json = JsonDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload))))
        {
          if (json.RootElement.TryGetProperty("grants", out var grants) && grants.TryGetProperty("identity", out var id)
              && grants.TryGetProperty("chat", out var chat) && chat.TryGetProperty("service_sid", out var sid))
          {
            identity = id.GetString();
            serviceSid = sid.GetString();
          }
        }
      }
      catch (Exception)
      {
      }
      return !string.IsNullOrEmpty(identity) && !string.IsNullOrEmpty(serviceSid);
    }

    public sealed class FCMToken : Java.Lang.Object
    {
      public FCMToken(string token)
      {
        Token = token;
      }

      public string Token { get; }
    }

    public sealed class ClientProperties : Java.Lang.Object
    {
      ClientProperties()
      {
      }

      public sealed class Builder : Java.Lang.Object
      {
        public ClientProperties CreateProperties() => new ClientProperties();
      }
    }

    public sealed class SynchronizationStatus : JavaEnum
    {
      public static readonly SynchronizationStatus Started = new SynchronizationStatus("STARTED");
      public static readonly SynchronizationStatus ChannelsListCompleted = new SynchronizationStatus("CHANNELS_LIST_COMPLETED");
      public static readonly SynchronizationStatus Completed = new SynchronizationStatus("COMPLETED");
      public static readonly SynchronizationStatus Failed = new SynchronizationStatus("FAILED");

      SynchronizationStatus(string name) : base(name)
      {
      }
    }

    public sealed class ClientConnectionState : JavaEnum
    {
      public static readonly ClientConnectionState Unknown = new ClientConnectionState("UNKNOWN");
      public static readonly ClientConnectionState Disconnected = new ClientConnectionState("DISCONNECTED");
      public static readonly ClientConnectionState Connected = new ClientConnectionState("CONNECTED");
      public static readonly ClientConnectionState Connecting = new ClientConnectionState("CONNECTING");
      public static readonly ClientConnectionState Denied = new ClientConnectionState("DENIED");
      public static readonly ClientConnectionState Error = new ClientConnectionState("ERROR");

      ClientConnectionState(string name) : base(name)
      {
      }
    }
  }

  // A Java enum constant as the binding shows it: compared by reference, printed by its Java name.
  public abstract class JavaEnum : Java.Lang.Object
  {
    protected JavaEnum(string name)
    {
      Name = name;
    }

    public string Name { get; }

    public override string ToString() => Name;
  }

  public class Users : Java.Lang.Object
  {
    internal Users(User myUser)
    {
      MyUser = myUser;
    }

    public User MyUser { get; }
  }

  public class User : Java.Lang.Object
  {
    internal User(string identity)
    {
      Identity = identity;
      FriendlyName = identity;
    }

    public string Identity { get; }

    public string FriendlyName { get; set; }
  }

  public class ChannelEventArgs : EventArgs
  {
    public ChannelEventArgs(Channel channel)
    {
      Channel = channel;
    }

    public Channel Channel { get; }
  }

  public class ClientSynchronizationEventArgs : EventArgs
  {
    public ClientSynchronizationEventArgs(ChatClient.SynchronizationStatus status)
    {
      Status = status;
    }

    public ChatClient.SynchronizationStatus Status { get; }
  }

  public class ConnectionStateChangeEventArgs : EventArgs
  {
    public ConnectionStateChangeEventArgs(ChatClient.ClientConnectionState state)
    {
      State = state;
    }

    public ChatClient.ClientConnectionState State { get; }
  }

  public class ErrorEventArgs : EventArgs
  {
    public ErrorEventArgs(ErrorInfo errorInfo)
    {
      ErrorInfo = errorInfo;
    }

    public ErrorInfo ErrorInfo { get; }
  }
}
