using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ApiServer;
using Newtonsoft.Json.Linq;
using Xunit;
using static BrideLor.Tests.Phone;

namespace BrideLor.Tests
{
    [Collection("app")]
    public class ChatTests
    {
        /// <summary>
        /// The chat identity of a seeded user (seed.chat.json).
        /// </summary>
        static string ChatId(string username)
        {
            var seed = JObject.Parse(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "seed.chat.json")));
            return (string)seed["chatUsers"].First(u => (string)u["username"] == username)["chatUserId"];
        }

        /// <summary>
        /// The chat service's personal channels between the two users.
        /// </summary>
        static ChatChannelData[] Between(string a, string b) =>
            Store.Current.Chat.Channels.Where(c => c.Members.Count == 2 && c.Members.Any(m => m.Identity == ChatId(a)) && c.Members.Any(m => m.Identity == ChatId(b))).ToArray();

        static bool HasRow(string screen, string row) => Regex.IsMatch(screen, "^" + Regex.Escape(row) + "\r?$", RegexOptions.Multiline);

        static string[] Run(params string[] commands)
        {
            using var phone = new Phone();
            foreach (var command in commands)
                phone.Send(command);
            return phone.Screens().ToArray();
        }

        // The menu's Chat opens the list of conversations, each with the colleague and the last message.
        [Fact]
        public void TheMenusChatListsConversationsWithTheirLastMessage()
        {
            var screen = Phone.Run(As("employee", "tap Menu", "tap Chat"));
            var last = Between("employee", "manager").Single().Messages.Last().Body;

            Assert.Contains("== ChatListView", screen);
            Assert.Contains("[TAP New Chat]", screen);
            Assert.True(HasRow(screen, "- Marcus Bell | " + last), screen);
        }

        // A chat push, as Twilio sends it or under its Twilio type name, opens the conversations when tapped.
        [Fact]
        public void AChatMessagePushOpensTheConversations()
        {
            var screens = Run(As("employee", "push twi_message_type=twilio.channel.new_message twi_body=\"Are you in today?\"", "tap Home",
                "push messagetype=twilio.channel.new_message message=\"Running late\""));

            Assert.Contains("[NOTIFICATION Zallaria: Are you in today?]", screens[5]);
            Assert.Contains("== ChatListView", screens[5]);
            Assert.Contains("== HomePage", screens[6]);
            Assert.Contains("== ChatListView", screens[7]);
        }

        // Search the directory (no match shows the empty state), pick a colleague and send the first message.
        [Fact]
        public void ASearchedColleagueGetsANewConversationWithTheFirstMessage()
        {
            var screens = Run(As("employee", "tap Chat", "tap New Chat", "type SearchBar zzz", "type SearchBar sam",
                "tap Sam Ito", "type MessageInput Hello Sam", "tap slChat", "back", "tap Chat"));

            var directory = screens[6];
            Assert.Contains("== ChatDirectorySearchView", directory);
            Assert.True(HasRow(directory, "- Marcus Bell") && HasRow(directory, "- Sam Ito") && HasRow(directory, "- Tara Quinn"), directory);
            Assert.Contains("No results found", screens[7]);
            Assert.DoesNotMatch("(?m)^- ", screens[7]);
            Assert.True(HasRow(screens[8], "- Sam Ito") && !HasRow(screens[8], "- Marcus Bell"), screens[8]);
            Assert.Contains("Send a message\nto start a chat with\nSam Ito", screens[9].Replace("\r", ""));
            Assert.True(HasRow(screens[11], "- Hello Sam"), screens[11]);
            // The sender has read what they sent.
            Assert.True(HasRow(screens[13], "- Sam Ito | Hello Sam"), screens[13]);

            var channel = Between("employee", "ssouser").Single();
            var message = channel.Messages.Single();
            Assert.Equal(("Hello Sam", ChatId("employee")), (message.Body, message.Author));
        }

        // Older messages load above the last fifteen; a sent message shows at once and is unread for the other
        // member, on their own phone, until they open the conversation.
        [Fact]
        public void SentMessagesShowAndAreUnreadForTheOtherMemberUntilOpened()
        {
            var text = "On my way " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var sent = Run(As("employee", "tap Chat", "tap Marcus Bell", "tap Load older messages", "type MessageInput " + text, "tap slChat"));

            Assert.Contains("[BUTTON Load older messages]", sent[6]);
            Assert.DoesNotContain("Morning Emma, are you in today?", sent[6]);
            Assert.True(HasRow(sent[7], "- MB | Morning Emma, are you in today?"), sent[7]);
            Assert.DoesNotContain("[BUTTON Load older messages]", sent[7]);
            Assert.True(HasRow(sent[9], "- " + text), sent[9]);

            var read = Run(As("manager", "tap Chat", "tap Emma Reyes", "back", "tap Chat"));

            Assert.True(HasRow(read[5], "- Emma Reyes | 1 | " + text), read[5]);
            Assert.True(HasRow(read[6], "- ER | " + text), read[6]);
            Assert.True(HasRow(read[8], "- Emma Reyes | " + text), read[8]);
            var channel = Between("employee", "manager").Single();
            Assert.Equal(channel.Messages.Last().Index, channel.Consumed[ChatId("manager")]);
        }

        // The directory leaves the signed-in user out, in the list and in a search; a colleague already chatted with
        // opens that conversation instead of a new one.
        [Fact]
        public void TheDirectoryLeavesOutTheUserAndReopensAnExistingConversation()
        {
            var screens = Run(As("employee", "tap Chat", "tap New Chat", "type SearchBar Emma", "type SearchBar Marcus", "tap Marcus Bell"));

            Assert.False(HasRow(screens[6], "- Emma Reyes"), screens[6]);
            Assert.Contains("No results found", screens[7]);
            Assert.DoesNotContain("Send a message", screens[9]);
            Assert.True(HasRow(screens[9], "- See you tomorrow.") || screens[9].Contains("[BUTTON Load older messages]"), screens[9]);
            Assert.Single(Between("employee", "manager"));
        }

        // A user with chat in their access but no chat account gets no chat client: the list offers a retry.
        [Fact]
        public void AUserWithoutAChatAccountSeesTheListsRetry()
        {
            var screen = Phone.Run(As("expiring", "tap No", "tap Chat"));

            Assert.Contains("== ChatListView", screen);
            Assert.Contains("Your chats could not be loaded.", screen);
            Assert.Contains("Tap to retry.", screen);
        }
    }
}
