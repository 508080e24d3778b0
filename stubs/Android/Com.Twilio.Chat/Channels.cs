// Stand-in for Twilio Programmable Chat for Android's Channels, Channel, ChannelDescriptor and Paginator: channels the
// client creates are kept in its list for the process.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Twilio.Chat
{
  public class Channels : Java.Lang.Object
  {
    readonly ChatClient client;
    readonly List<Channel> channels = new List<Channel>();

    internal Channels(ChatClient client)
    {
      this.client = client;
    }

    public IList<Channel> SubscribedChannels
    {
      get
      {
        lock (channels)
          return channels.ToList();
      }
    }

    public IList<Channel> GetSubscribedChannelsSortedBy(SortCriterion criterion, SortOrder order)
    {
      Func<Channel, object> key = criterion == SortCriterion.FriendlyName ? c => c.FriendlyName
        : criterion == SortCriterion.LastMessage ? c => c.LastMessageDate?.Time ?? c.DateCreatedAsDate.Time
        : c => c.DateCreatedAsDate.Time;
      var list = SubscribedChannels;
      return (order == SortOrder.Descending ? list.OrderByDescending(key) : list.OrderBy(key)).ToList();
    }

    public void GetPublicChannelsList(CallbackListener<Paginator<ChannelDescriptor>> listener)
    {
      var items = SubscribedChannels.Where(c => c.Type == Channel.ChannelType.Public).Select(c => new ChannelDescriptor(c)).ToList();
      listener?.OnSuccess(new Paginator<ChannelDescriptor>(items));
    }

    public void CreateChannel(string friendlyName, Channel.ChannelType type, CallbackListener<Channel> listener)
    {
      var channel = new Channel(client.MyIdentity, friendlyName, type);
      lock (channels)
        channels.Add(channel);
      client.OnChannelAdded(channel);
      listener?.OnSuccess(channel);
    }

    public void GetChannel(string channelSidOrUniqueName, CallbackListener<Channel> listener)
    {
      Channel channel;
      lock (channels)
        channel = channels.FirstOrDefault(c => c.Sid == channelSidOrUniqueName);
      if (channel != null)
        listener?.OnSuccess(channel);
      else
        listener?.OnError(new ErrorInfo(404, 50300, "Channel not found"));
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
    internal Channel(string creator, string friendlyName, ChannelType type)
    {
      Sid = "CH" + Guid.NewGuid().ToString("N");
      FriendlyName = friendlyName;
      Type = type;
      DateCreatedAsDate = new Java.Util.Date();
      DateCreated = DateTimeOffset.FromUnixTimeMilliseconds(DateCreatedAsDate.Time).UtcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
      Messages = new Messages(this);
      Members = new Members();
      Members.Add(new Member(creator));
    }

    public string Sid { get; }

    public string FriendlyName { get; }

    public ChannelType Type { get; }

    public string DateCreated { get; }

    public Java.Util.Date DateCreatedAsDate { get; }

    public long? LastMessageIndex => Messages.LastIndex;

    public Java.Util.Date LastMessageDate => Messages.LastDate;

    public ChannelSynchronizationStatus SynchronizationStatus => ChannelSynchronizationStatus.All;

    public ChannelStatus Status => ChannelStatus.Joined;

    public Attributes Attributes { get; } = new Attributes();

    public Messages Messages { get; }

    public Members Members { get; }

    public event EventHandler<SynchronizationChangedEventArgs> SynchronizationChanged;

    public event EventHandler<TypingEventArgs> TypingStarted;

    public event EventHandler<TypingEventArgs> TypingEnded;

    public event EventHandler<MemberEventArgs> MemberDeleted;

    public event EventHandler<MessageEventArgs> MessageAdded;

    public void GetMessagesCount(CallbackListener<long> listener) => listener?.OnSuccess(Messages.Count);

    // Messages after the last one this user has read; all of them before anything is read.
    public void GetUnconsumedMessagesCount(CallbackListener<long> listener) =>
      listener?.OnSuccess(Messages.Count - (Messages.LastConsumedMessageIndex + 1 ?? 0));

    // Typing is shown to the other members; nobody else is connected here.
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

    public void GetChannel(CallbackListener<Channel> listener) => listener?.OnSuccess(channel);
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

    public void RequestNextPage(CallbackListener<Paginator<T>> listener) => listener?.OnSuccess(new Paginator<T>(new List<T>()));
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
