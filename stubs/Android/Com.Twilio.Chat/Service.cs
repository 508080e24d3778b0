// Stand-in for the Twilio Programmable Chat service the SDK talks to: a service instance (the access token's
// grants.chat.service_sid) keeps its channels, members, messages and each member's read horizon in a JSON file in
// the temp folder, shared by the API replacement (which creates channels) and every app process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace Com.Twilio.Chat
{
  internal class ChannelData
  {
    public string Sid { get; set; }

    public string FriendlyName { get; set; }

    // "PRIVATE" or "PUBLIC".
    public string Type { get; set; }

    public Dictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();

    // Milliseconds since 1970-01-01T00:00:00Z.
    public long DateCreated { get; set; }

    public List<MemberData> Members { get; set; } = new List<MemberData>();

    public List<MessageData> Messages { get; set; } = new List<MessageData>();

    // Each member's last read message index.
    public Dictionary<string, long> Consumed { get; set; } = new Dictionary<string, long>();
  }

  internal class MemberData
  {
    public string Sid { get; set; }

    public string Identity { get; set; }
  }

  internal class MessageData
  {
    public string Sid { get; set; }

    public long Index { get; set; }

    public string Body { get; set; }

    public string Author { get; set; }

    public long DateCreated { get; set; }
  }

  internal static class ChatService
  {
    static readonly JsonSerializerOptions Json = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };

    // Runs work on the service's channels while holding the file, and saves them afterwards when asked.
    internal static T Use<T>(string serviceSid, Func<List<ChannelData>, T> work, bool save = true)
    {
      var path = Path.Combine(Path.GetTempPath(), "chat-service-" + serviceSid + ".json");
      for (var attempt = 0; ; attempt++)
      {
        try
        {
          using (var file = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
          {
            var channels = file.Length == 0 ? new List<ChannelData>() : JsonSerializer.Deserialize<List<ChannelData>>(file, Json);
            var result = work(channels);
            if (save)
            {
              file.SetLength(0);
              file.Position = 0;
              JsonSerializer.Serialize(file, channels, Json);
            }
            return result;
          }
        }
        catch (IOException) when (attempt < 200)
        {
          Thread.Sleep(10);
        }
      }
    }

    // The SDK calls its listeners back later on the main thread, not inside the call.
    internal static void Post(Action action) => Xamarin.Forms.Device.BeginInvokeOnMainThread(action);

    internal static Java.Util.Date Date(long time) => new Java.Util.Date(time);

    internal static string Iso(long time) => DateTimeOffset.FromUnixTimeMilliseconds(time).UtcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
  }
}
