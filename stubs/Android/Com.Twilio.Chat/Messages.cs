// Stand-in for Twilio Programmable Chat for Android's Messages, Message, Members, Member and NotificationPayload: a
// channel's messages in the chat service (Service.cs), in order with their index, and each member's read horizon.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Twilio.Chat
{
  public class Messages : Java.Lang.Object
  {
    readonly Channel channel;

    internal Messages(Channel channel)
    {
      this.channel = channel;
    }

    string Me => channel.Client.MyIdentity;

    public long? LastConsumedMessageIndex => channel.Data.Consumed.TryGetValue(Me, out var read) ? read : (long?)null;

    // The author has read what they send.
    public void SendMessage(Message.Options options, CallbackListener<Message> listener)
    {
      var (data, members) = ChatService.Use(channel.Client.ServiceSid, list =>
      {
        var c = list.First(x => x.Sid == channel.Sid);
        var m = new MessageData { Sid = "IM" + Guid.NewGuid().ToString("N"), Index = c.Messages.Count == 0 ? 0 : c.Messages[c.Messages.Count - 1].Index + 1, Body = options.Body, Author = Me, DateCreated = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
        c.Messages.Add(m);
        c.Consumed[Me] = m.Index;
        return (m, c.Members);
      });
      var message = new Message(data, members);
      ChatService.Post(() =>
      {
        channel.OnMessageAdded(message);
        listener?.OnSuccess(message);
      });
    }

    public void GetLastMessages(int count, CallbackListener<IList<Message>> listener)
    {
      var data = channel.Data;
      Reply(data.Messages.Skip(Math.Max(0, data.Messages.Count - count)), data.Members, listener);
    }

    // Up to count messages with an index at or before startIndex, oldest first.
    public void GetMessagesBefore(long startIndex, int count, CallbackListener<IList<Message>> listener)
    {
      var data = channel.Data;
      var before = data.Messages.Where(m => m.Index <= startIndex).ToList();
      Reply(before.Skip(Math.Max(0, before.Count - count)), data.Members, listener);
    }

    // Gives the number of messages left unread, none.
    public void SetAllMessagesConsumedWithResult(CallbackListener<long> listener)
    {
      ChatService.Use(channel.Client.ServiceSid, list =>
      {
        var c = list.First(x => x.Sid == channel.Sid);
        if (c.Messages.Count > 0)
          c.Consumed[Me] = c.Messages[c.Messages.Count - 1].Index;
        return c;
      });
      ChatService.Post(() => listener?.OnSuccess(0L));
    }

    static void Reply(IEnumerable<MessageData> messages, List<MemberData> members, CallbackListener<IList<Message>> listener)
    {
      IList<Message> result = messages.Select(m => new Message(m, members)).ToList();
      ChatService.Post(() => listener?.OnSuccess(result));
    }
  }

  public class Message : Java.Lang.Object
  {
    internal Message(MessageData data, List<MemberData> members)
    {
      Sid = data.Sid;
      MessageIndex = data.Index;
      MessageBody = data.Body;
      Author = data.Author;
      var member = members.FirstOrDefault(m => m.Identity == data.Author);
      Member = member == null ? null : new Member(member);
      DateCreatedAsDate = ChatService.Date(data.DateCreated);
      DateCreated = ChatService.Iso(data.DateCreated);
    }

    public string Sid { get; }

    public long MessageIndex { get; }

    public string MessageBody { get; }

    public string Author { get; }

    public Member Member { get; }

    public string DateCreated { get; }

    public Java.Util.Date DateCreatedAsDate { get; }

    public static Options InvokeOptions() => new Options();

    /// <summary>
    /// Only a body can be set in this stub, whereas Twilio's Options can also carry media and
    /// attributes.
    /// </summary>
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
    readonly Channel channel;

    internal Members(Channel channel)
    {
      this.channel = channel;
    }

    public IList<Member> MembersList => channel.Data.Members.Select(m => new Member(m)).ToList();
  }

  public class Member : Java.Lang.Object
  {
    internal Member(MemberData data)
    {
      Sid = data.Sid;
      Identity = data.Identity;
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
