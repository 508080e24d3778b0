// Stand-in for Twilio Programmable Chat for Android's Messages, Message, Members, Member and NotificationPayload: a
// channel's messages are kept in order with their index.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Twilio.Chat
{
  public class Messages : Java.Lang.Object
  {
    readonly Channel channel;
    readonly List<Message> messages = new List<Message>();

    internal Messages(Channel channel)
    {
      this.channel = channel;
    }

    public long? LastConsumedMessageIndex { get; private set; }

    internal long Count
    {
      get
      {
        lock (messages)
          return messages.Count;
      }
    }

    internal long? LastIndex
    {
      get
      {
        lock (messages)
          return messages.Count == 0 ? (long?)null : messages[messages.Count - 1].MessageIndex;
      }
    }

    internal Java.Util.Date LastDate
    {
      get
      {
        lock (messages)
          return messages.Count == 0 ? null : messages[messages.Count - 1].DateCreatedAsDate;
      }
    }

    public void SendMessage(Message.Options options, CallbackListener<Message> listener)
    {
      Message message;
      lock (messages)
      {
        var author = channel.Members.MembersList.FirstOrDefault();
        message = new Message(messages.Count, options.Body, author);
        messages.Add(message);
      }
      channel.OnMessageAdded(message);
      listener?.OnSuccess(message);
    }

    public void GetLastMessages(int count, CallbackListener<IList<Message>> listener)
    {
      List<Message> result;
      lock (messages)
        result = messages.Skip(Math.Max(0, messages.Count - count)).ToList();
      listener?.OnSuccess(result);
    }

    // Up to count messages with an index at or before startIndex, oldest first.
    public void GetMessagesBefore(long startIndex, int count, CallbackListener<IList<Message>> listener)
    {
      List<Message> result;
      lock (messages)
      {
        var before = messages.Where(m => m.MessageIndex <= startIndex).ToList();
        result = before.Skip(Math.Max(0, before.Count - count)).ToList();
      }
      listener?.OnSuccess(result);
    }

    public void SetAllMessagesConsumedWithResult(CallbackListener<long> listener)
    {
      LastConsumedMessageIndex = LastIndex;
      listener?.OnSuccess(LastConsumedMessageIndex ?? 0);
    }
  }

  public class Message : Java.Lang.Object
  {
    internal Message(long index, string body, Member member)
    {
      Sid = "IM" + Guid.NewGuid().ToString("N");
      MessageIndex = index;
      MessageBody = body;
      Member = member;
      Author = member?.Identity;
      DateCreatedAsDate = new Java.Util.Date();
      DateCreated = DateTimeOffset.FromUnixTimeMilliseconds(DateCreatedAsDate.Time).UtcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
    }

    public string Sid { get; }

    public long MessageIndex { get; }

    public string MessageBody { get; }

    public string Author { get; }

    public Member Member { get; }

    public string DateCreated { get; }

    public Java.Util.Date DateCreatedAsDate { get; }

    public static Options InvokeOptions() => new Options();

    public sealed class Options : Java.Lang.Object
    {
      internal Options()
      {
      }

      internal string Body { get; private set; }

      public Options WithBody(string body)
      {
        Body = body;
        return this;
      }
    }
  }

  public class Members : Java.Lang.Object
  {
    readonly List<Member> members = new List<Member>();

    internal Members()
    {
    }

    public IList<Member> MembersList
    {
      get
      {
        lock (members)
          return members.ToList();
      }
    }

    internal void Add(Member member)
    {
      lock (members)
        members.Add(member);
    }
  }

  public class Member : Java.Lang.Object
  {
    internal Member(string identity)
    {
      Sid = "MB" + Guid.NewGuid().ToString("N");
      Identity = identity;
    }

    public string Sid { get; }

    public string Identity { get; }
  }

  // The data of a Twilio chat push message, read from its "twi_*" and related keys.
  public class NotificationPayload : Java.Lang.Object
  {
    readonly IDictionary<string, string> data;

    public NotificationPayload(IDictionary<string, string> data)
    {
      this.data = data ?? new Dictionary<string, string>();
    }

    public NotificationPayloadType Type
    {
      get
      {
        switch (Get("twi_message_type"))
        {
          case "twilio.channel.new_message": return NotificationPayloadType.NewMessage;
          case "twilio.channel.added_to_channel": return NotificationPayloadType.AddedToChannel;
          case "twilio.channel.invited_to_channel": return NotificationPayloadType.InvitedToChannel;
          case "twilio.channel.removed_from_channel": return NotificationPayloadType.RemovedFromChannel;
          default: return NotificationPayloadType.Unknown;
        }
      }
    }

    public string Body => Get("twi_body");

    public string Title => Get("twi_title");

    public string Author => Get("author");

    public string ChannelSid => Get("channel_id");

    public string ChannelTitle => Get("channel_title");

    public string MessageSid => Get("message_sid");

    string Get(string key) => data.TryGetValue(key, out var value) ? value : string.Empty;

    public sealed class NotificationPayloadType : JavaEnum
    {
      public static readonly NotificationPayloadType Unknown = new NotificationPayloadType("UNKNOWN");
      public static readonly NotificationPayloadType NewMessage = new NotificationPayloadType("NEW_MESSAGE");
      public static readonly NotificationPayloadType AddedToChannel = new NotificationPayloadType("ADDED_TO_CHANNEL");
      public static readonly NotificationPayloadType InvitedToChannel = new NotificationPayloadType("INVITED_TO_CHANNEL");
      public static readonly NotificationPayloadType RemovedFromChannel = new NotificationPayloadType("REMOVED_FROM_CHANNEL");

      NotificationPayloadType(string name) : base(name)
      {
      }
    }
  }
}
