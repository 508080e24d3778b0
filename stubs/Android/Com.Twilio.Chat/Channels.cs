// Stand-in for Twilio Programmable Chat for Android's Channels, Channel, ChannelDescriptor and Paginator: views of the
// chat service's channels (Service.cs) for the client's user; listeners are called back on the main thread.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Twilio.Chat
{
  public class Channels : Java.Lang.Object
  {
    readonly ChatClient client;
    readonly Dictionary<string, Channel> views = new Dictionary<string, Channel>();

    internal Channels(ChatClient client)
    {
      this.client = client;
    }

    // The channels of the service this user is a member of.
    public IList<Channel> SubscribedChannels =>
      ChatService.Use(client.ServiceSid, list => list.Where(c => c.Members.Any(m => m.Identity == client.MyIdentity)).Select(c => c.Sid).ToList(), false)
        .Select(sid => View(sid, out _)).ToList();

    public IList<Channel> GetSubscribedChannelsSortedBy(SortCriterion criterion, SortOrder order)
    {
      // UniqueName falls through to creation date here, where the chat SDK sorts by each channel's
      // unique name.
      Func<Channel, object> key = criterion == SortCriterion.FriendlyName ? c => c.FriendlyName
        : criterion == SortCriterion.LastMessage ? c => c.LastMessageDate?.Time ?? c.DateCreatedAsDate.Time
        : c => c.DateCreatedAsDate.Time;
      var list = SubscribedChannels;
      return (order == SortOrder.Descending ? list.OrderByDescending(key) : list.OrderBy(key)).ToList();
    }

    public void GetPublicChannelsList(CallbackListener<Paginator<ChannelDescriptor>> listener)
    {
      var sids = ChatService.Use(client.ServiceSid, list => list.Where(c => c.Type == Channel.ChannelType.Public.Name).Select(c => c.Sid).ToList(), false);
      var items = sids.Select(sid => new ChannelDescriptor(View(sid, out _))).ToList();
      ChatService.Post(() => listener?.OnSuccess(new Paginator<ChannelDescriptor>(items)));
    }

    public void CreateChannel(string friendlyName, Channel.ChannelType type, CallbackListener<Channel> listener)
    {
      var sid = "CH" + Guid.NewGuid().ToString("N");
      ChatService.Use(client.ServiceSid, list =>
      {
        var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        list.Add(new ChannelData { Sid = sid, FriendlyName = friendlyName, Type = type.Name, DateCreated = now, Members = { new MemberData { Sid = "MB" + Guid.NewGuid().ToString("N"), Identity = client.MyIdentity } } });
        return sid;
      });
      var channel = View(sid, out _);
      ChatService.Post(() =>
      {
        client.OnChannelAdded(channel);
        listener?.OnSuccess(channel);
      });
    }

    // A channel this client has not seen yet (one the server added the user to) is announced as joined first.
    public void GetChannel(string channelSidOrUniqueName, CallbackListener<Channel> listener)
    {
      // Only the sid is matched here, so a channel's unique name finds nothing and gives the 404
      // error, whereas the chat SDK accepts either.
      var found = ChatService.Use(client.ServiceSid, list => list.Any(c => c.Sid == channelSidOrUniqueName
        && (c.Type == Channel.ChannelType.Public.Name || c.Members.Any(m => m.Identity == client.MyIdentity))), false);
      if (!found)
      {
        ChatService.Post(() => listener?.OnError(new ErrorInfo(404, 50300, "Channel not found")));
        return;
      }
      var channel = View(channelSidOrUniqueName, out var isNew);
      ChatService.Post(() =>
      {
        if (isNew)
          client.OnChannelJoined(channel);
        listener?.OnSuccess(channel);
      });
    }

    // One object per channel and client, so event handlers stay with it.
    Channel View(string sid, out bool isNew)
    {
      lock (views)
      {
        isNew = !views.TryGetValue(sid, out var channel);
        if (isNew)
          views[sid] = channel = new Channel(client, sid);
        return channel;
      }
    }

    public sealed class SortCriterion : JavaEnum
    {
      public static readonly SortCriterion LastMessage = new SortCriterion("LAST_MESSAGE");
      public static readonly SortCriterion FriendlyName = new SortCriterion("FRIENDLY_NAME");
      public static readonly SortCriterion UniqueName = new SortCriterion("UNIQUE_NAME");

      SortCriterion(string name) : base(name)
      {
      }
    }

    public sealed class SortOrder : JavaEnum
    {
      public static readonly SortOrder Ascending = new SortOrder("ASCENDING");
      public static readonly SortOrder Descending = new SortOrder("DESCENDING");

      SortOrder(string name) : base(name)
      {
      }
    }
  }

  public class Channel : Java.Lang.Object
  {
    internal Channel(ChatClient client, string sid)
    {
      Client = client;
      Sid = sid;
      Messages = new Messages(this);
      Members = new Members(this);
    }

    internal ChatClient Client { get; }

    internal ChannelData Data => ChatService.Use(Client.ServiceSid, list => list.First(c => c.Sid == Sid), false);

    public string Sid { get; }

    public string FriendlyName => Data.FriendlyName;

    public ChannelType Type => Data.Type == ChannelType.Public.Name ? ChannelType.Public : ChannelType.Private;

    public string DateCreated => ChatService.Iso(Data.DateCreated);

    public Java.Util.Date DateCreatedAsDate => ChatService.Date(Data.DateCreated);

    public long? LastMessageIndex => Data.Messages.LastOrDefault()?.Index;

    public Java.Util.Date LastMessageDate
    {
      get
      {
        var last = Data.Messages.LastOrDefault();
        return last == null ? null : ChatService.Date(last.DateCreated);
      }
    }

    /// <summary>
    /// Fixed at All, so SynchronizationChanged is never raised; the chat SDK moves a channel
    /// through lower statuses and raises the event on each step. TypingStarted, TypingEnded and
    /// MemberDeleted are never raised either.
    /// </summary>
    public ChannelSynchronizationStatus SynchronizationStatus => ChannelSynchronizationStatus.All;

    /// <summary>
    /// Fixed at Joined even for a public channel the user is not a member of, where the chat SDK
    /// reports Invited or NotParticipating.
    /// </summary>
    public ChannelStatus Status => ChannelStatus.Joined;

    public Attributes Attributes => new Attributes(Data.Attributes);

    public Messages Messages { get; }

    public Members Members { get; }

    public event EventHandler<SynchronizationChangedEventArgs> SynchronizationChanged;

    public event EventHandler<TypingEventArgs> TypingStarted;

    public event EventHandler<TypingEventArgs> TypingEnded;

    public event EventHandler<MemberEventArgs> MemberDeleted;

    public event EventHandler<MessageEventArgs> MessageAdded;

    public void GetMessagesCount(CallbackListener<long> listener)
    {
      long count = Data.Messages.Count;
      ChatService.Post(() => listener?.OnSuccess(count));
    }

    // Messages after the last one this user has read; all of them before anything is read.
    public void GetUnconsumedMessagesCount(CallbackListener<long> listener)
    {
      var data = Data;
      long count = data.Consumed.TryGetValue(Client.MyIdentity, out var read) ? data.Messages.Count(m => m.Index > read) : data.Messages.Count;
      ChatService.Post(() => listener?.OnSuccess(count));
    }

    // Typing reaches only members connected at that moment; other apps are not connected here.
    public void Typing()
    {
    }

    internal void OnMessageAdded(Message message) => MessageAdded?.Invoke(this, new MessageEventArgs(message));

    public sealed class ChannelType : JavaEnum
    {
      public static readonly ChannelType Public = new ChannelType("PUBLIC");
      public static readonly ChannelType Private = new ChannelType("PRIVATE");

      ChannelType(string name) : base(name)
      {
      }
    }

    public sealed class ChannelSynchronizationStatus : JavaEnum
    {
      public static readonly ChannelSynchronizationStatus None = new ChannelSynchronizationStatus("NONE");
      public static readonly ChannelSynchronizationStatus Identifier = new ChannelSynchronizationStatus("IDENTIFIER");
      public static readonly ChannelSynchronizationStatus Metadata = new ChannelSynchronizationStatus("METADATA");
      public static readonly ChannelSynchronizationStatus All = new ChannelSynchronizationStatus("ALL");
      public static readonly ChannelSynchronizationStatus Failed = new ChannelSynchronizationStatus("FAILED");

      ChannelSynchronizationStatus(string name) : base(name)
      {
      }
    }

    public sealed class ChannelStatus : JavaEnum
    {
      public static readonly ChannelStatus Invited = new ChannelStatus("INVITED");
      public static readonly ChannelStatus Joined = new ChannelStatus("JOINED");
      public static readonly ChannelStatus NotParticipating = new ChannelStatus("NOT_PARTICIPATING");

      ChannelStatus(string name) : base(name)
      {
      }
    }
  }

  // A channel's custom attributes (a JSON object, empty unless set).
  public class Attributes : Java.Lang.Object
  {
    internal Attributes(Dictionary<string, string> values)
    {
      foreach (var value in values)
        JSONObject.Put(value.Key, value.Value);
    }

    public Org.Json.JSONObject JSONObject { get; } = new Org.Json.JSONObject();
  }

  public class ChannelDescriptor : Java.Lang.Object
  {
    readonly Channel channel;

    internal ChannelDescriptor(Channel channel)
    {
      this.channel = channel;
    }

    public string Sid => channel.Sid;

    public string FriendlyName => channel.FriendlyName;

    public void GetChannel(CallbackListener<Channel> listener) => ChatService.Post(() => listener?.OnSuccess(channel));
  }

  // One page holds everything here, so there is never a next page.
  public class Paginator<T> : Java.Lang.Object
  {
    internal Paginator(IList<T> items)
    {
      Items = items;
    }

    public IList<T> Items { get; }

    public bool HasNextPage => false;

    public void RequestNextPage(CallbackListener<Paginator<T>> listener) => ChatService.Post(() => listener?.OnSuccess(new Paginator<T>(new List<T>())));
  }

  public class SynchronizationChangedEventArgs : EventArgs
  {
    public SynchronizationChangedEventArgs(Channel channel)
    {
      Channel = channel;
    }

    public Channel Channel { get; }
  }

  public class TypingEventArgs : EventArgs
  {
    public TypingEventArgs(Channel channel, Member member)
    {
      Channel = channel;
      Member = member;
    }

    public Channel Channel { get; }

    public Member Member { get; }
  }

  public class MemberEventArgs : EventArgs
  {
    public MemberEventArgs(Member member)
    {
      Member = member;
    }

    public Member Member { get; }
  }

  public class MessageEventArgs : EventArgs
  {
    public MessageEventArgs(Message message)
    {
      Message = message;
    }

    public Message Message { get; }
  }
}
