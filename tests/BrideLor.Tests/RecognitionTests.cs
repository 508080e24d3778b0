/*
 * Covers company news and recognition in two ways: UI tests script the app host through Phone and
 * read its screens, and HTTP tests call the recognition API at the fixture's base URL with clients
 * made by Client. Client writes a grant and session straight into the server store and sends the
 * session's access token as a bearer header. When asked, it also fetches the recognition token and
 * adds it as sgToken. Checks on stored recognitions read the store under its Sync lock. One test
 * turns off an access-profile flag in the seed data and restores it in a finally block.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using ApiServer;
using Newtonsoft.Json.Linq;
using Xunit;
using static BrideLor.Tests.Phone;

namespace BrideLor.Tests
{
    /// <summary>
    /// Company news (list, article, push) and recognition (feed with badges, delete, give), and the
    /// recognition rules the API keeps: the token of the session, filters and pages, who may give
    /// and delete what.
    /// </summary>
    [Collection("app")]
    public class RecognitionTests
    {
        readonly string baseUrl;

        public RecognitionTests(ApiFixture fixture)
        {
            // The first URL the fixture's server listens on; every HTTP client in this class is
            // based on it.
            baseUrl = fixture.Server.Urls.First();
        }

        /// <summary>
        /// Resolves the server's current store each time it is read.
        /// </summary>
        static Store Store => Store.Current;

        [Fact]
        public void CompanyNewsListsPublishedArticlesAndOpensOne()
        {
            // Two test commands: Count - 3 is the home screen after sign-in, Count - 2 the article
            // list and the last the opened article.
            var screens = Phone.RunScreens(As("employee", "tap Company News", "tap Harbor Foods opens its new Austin kitchen"));
            var home = screens[screens.Count - 3];
            var list = screens[screens.Count - 2];
            var article = screens.Last();

            // The tile's count of three matches the three titles the list shows; the three titles
            // checked as absent stay out of it.
            Assert.Contains("Company News\n3 articles", home.Replace("\r", ""));
            Assert.Contains("- [TAP Harbor Foods opens its new Austin kitchen] | Harbor Foods opens its new Austin kitchen | 2 days ago", list);
            Assert.Contains("Open enrollment starts next month", list);
            Assert.Contains("Holiday schedule", list);
            Assert.DoesNotContain("Spring picnic photos", list);
            Assert.DoesNotContain("New parking rules", list);
            Assert.DoesNotContain("Lakeside Clinic flu shots", list);
            Assert.Contains("== ArticleDetailsView", article);
            // The expected date is two days before today, written in en-US, so the check does not
            // depend on the test machine's culture.
            Assert.Contains("Published on " + DateTime.Today.AddDays(-2).ToString("MMMM d, yyyy", new System.Globalization.CultureInfo("en-US")), article);
            Assert.Contains("[TAP Kitchen floor plan.pdf]", article);
        }

        [Fact]
        public void CompanyNewsPushOpensTheArticleList()
        {
            // The quoted values keep their spaces inside the push command.
            var screen = Phone.Run(As("employee", "push messagetype=\"Company News\" message=\"New article: Holiday schedule\""));

            Assert.Contains("[NOTIFICATION", screen);
            Assert.Contains("== ArticlesListView", screen);
            Assert.Contains("Holiday schedule", screen);
        }

        [Fact]
        public void TheFeedShowsBadgesAndMyRecognitionCanBeDeleted()
        {
            // Four test commands: Count - 4 is the whole feed, Count - 3 the "Me" filter, Count -
            // 2 the remove prompt and the last the feed after confirming.
            var screens = Phone.RunScreens(As("employee", "tap Recognition", "type pkrFilter Me", "tap lblRemove", "tap Cancel Request"));
            var feed = screens[screens.Count - 4];
            var mine = screens[screens.Count - 3];
            var asked = screens[screens.Count - 2];
            var after = screens.Last();

            Assert.Contains("- Emma Reyes | Team Player | Yesterday | \"Thanks for covering the Friday payroll run.\" | - Marcus Bell | [TAP Cancel Request]", feed);
            Assert.Contains("- Nadia Okafor | Above and Beyond |", feed);
            // Removing "\r" lets "\n" show that this row ends right after its giver, with no tap
            // target after it.
            Assert.Contains("\"The catering order went out early and complete.\" | - Olivia Hart\n", feed.Replace("\r", ""));
            Assert.DoesNotContain("Great job training", mine);
            Assert.Contains("[ALERT Remove Recognition: Do you want to remove this recognition?]", asked);
            Assert.DoesNotContain("Thanks for covering the Friday payroll run.", after);
            Assert.Contains("No recognitions yet.", after);
            // The removed recognition is 9001, and it is gone from the store itself.
            lock (Store.Sync)
                Assert.DoesNotContain(Store.Recognition.Recognitions, r => r.Id == 9001);
        }

        // Another seeded employee (twoclients, at Harbor Foods) has a recognition profile too: its token, and so its tile, load.
        [Fact]
        public void AnotherEmployeesRecognitionTileLoads()
        {
            var screens = Phone.RunScreens(As("twoclients", "tap Recognition"));

            // The pattern allows either line ending and any count of new recognitions.
            Assert.Matches("Recognition\r?\n\\d+ new recognitions", screens[screens.Count - 2]);
            Assert.Contains("== RecognitionsListView", screens.Last());
        }

        // A shoutout push opens the feed on what the user received.
        [Fact]
        public void AShoutoutPushOpensTheFeedOfWhatIReceived()
        {
            var screen = Phone.Run(As("employee", "push messagetype=\"Employee Shoutout Received\" message=\"Marcus gave you a shoutout\""));

            Assert.Contains("== RecognitionsListView", screen);
            Assert.Contains("[PICKER pkrFilter: Me]", screen);
            Assert.DoesNotContain("Great job training the new shift.", screen);
            Assert.DoesNotContain("The catering order went out early and complete.", screen);
        }

        [Fact]
        public void AColleagueGetsMyRecognitionOnceItHasAMessage()
        {
            // Nine test commands: Count - 7 follows the "ma" search, Count - 3 the first Give,
            // made with a comment of three quoted spaces, and the last the second Give.
            var screens = Phone.RunScreens(As("employee", "tap Recognition", "tap GiveRecognition", "type SearchBar ma", "tap Marcus Bell",
                         "tap Customer Hero", "type recognitionComment \"   \"", "tap btnGiveRecognition",
                         "type recognitionComment Thanks for the quick schedule swap.", "tap btnGiveRecognition"));
            var found = screens[screens.Count - 7];
            var refused = screens[screens.Count - 3];
            var feed = screens.Last();

            Assert.Contains("- Marcus Bell", found);
            Assert.DoesNotContain("Marta Bellini", found);
            Assert.Contains("== GiveARecognitionView", refused);
            // The counter reads 0/300 for a comment of spaces only, and the page stays open.
            Assert.Contains("0/300", refused);
            Assert.Contains("== RecognitionsListView", feed);
            Assert.Contains("- Marcus Bell | Customer Hero | Today | \"Thanks for the quick schedule swap.\" | - Emma Reyes", feed);
            // Exactly one stored recognition goes from profile 401 to 402 with badge 3, so the
            // refused attempt added nothing; 401 is the signed-in employee's recognition profile
            // id, as the token test shows.
            lock (Store.Sync)
                Assert.Single(Store.Recognition.Recognitions, r => r.Creator == 401 && r.Recipient == 402 && r.Badge == 3);
        }

        // The badges offered are the active ones open to every department.
        [Fact]
        public void OnlyActiveBadgesOfNoDepartmentAreOffered()
        {
            var screen = Phone.Run(As("employee", "tap Recognition", "tap GiveRecognition"));

            Assert.Contains("[TAP Team Player]", screen);
            Assert.Contains("[TAP Above and Beyond]", screen);
            Assert.Contains("[TAP Customer Hero]", screen);
            Assert.DoesNotContain("Safety First", screen);
            Assert.DoesNotContain("Rookie of the Year", screen);
        }

        // Recognition shows only with a recognition flag of the access profile.
        [Fact]
        public void WithoutRecognitionAccessThereIsNoRecognition()
        {
            // The flags dictionary belongs to the shared seed, so it is set back in finally even
            // if the run throws; the assertions run only after the flag is restored.
            var flags = Store.Seed.AccessProfiles["employee"];
            flags["HasRecognitionEmployeeAccess"] = false;
            string screen;
            try
            {
                screen = Phone.Run(As("employee", "tap Menu"));
            }
            finally
            {
                flags["HasRecognitionEmployeeAccess"] = true;
            }

            Assert.Contains("[TAP Company News]", screen);
            // The check covers the whole menu screen, not a single entry.
            Assert.DoesNotContain("Recognition", screen);
        }

        // The recognition token: issued to the session's own employee, sent as sgToken, and
        // refused when missing or of another session's user.
        [Fact]
        public void RecognitionCallsNeedTheTokenOfTheSession()
        {
            using var emma = Client("employee");
            using var marcus = Client("manager");
            // A token for an employee uid other than the session's own is refused with 403; the
            // session's own uid gets one.
            Assert.Equal(HttpStatusCode.Forbidden, emma.GetAsync(Rec + "token/client/1001/employee/20002/getauthtoken").Result.StatusCode);
            var token = (string)JObject.Parse(emma.GetStringAsync(Rec + "token/client/1001/employee/20001/getauthtoken").Result)["token"];

            // Without sgToken the call gets 401, and the same token also fails under another
            // user's session.
            Assert.Equal(HttpStatusCode.Unauthorized, emma.GetAsync(Rec + "badges/getbadges").Result.StatusCode);
            marcus.DefaultRequestHeaders.Add("sgToken", token);
            Assert.Equal(HttpStatusCode.Unauthorized, marcus.GetAsync(Rec + "badges/getbadges").Result.StatusCode);
            emma.DefaultRequestHeaders.Add("sgToken", token);
            Assert.Equal(HttpStatusCode.OK, emma.GetAsync(Rec + "badges/getbadges").Result.StatusCode);
            var profile = JObject.Parse(emma.GetStringAsync(Rec + "employees/employeeprofile/1001/20001").Result);
            // The profile fetched by client and employee uid has recognition id 401, the id the
            // other tests use for this employee.
            Assert.Equal(401, (int)profile["id"]);
        }

        // The feed comes in offset pages; "Me" is what a profile received, "My Departments" what
        // its department received.
        [Fact]
        public void TheFeedPagesByOffsetAndFilters()
        {
            using var emma = Client("employee", withToken: true);
            // With limit 2, the first page returns two results and "2" as the next offset;
            // starting at offset count - 1 returns one result and a null offset. For a count of 5,
            // offset 4 returns the fifth item alone.
            var first = JObject.Parse(emma.GetStringAsync(Rec + "recognitions/getrecognitions?limit=2&offset=0").Result);
            var total = (int)first["count"];
            var last = JObject.Parse(emma.GetStringAsync(Rec + $"recognitions/getrecognitions?limit=2&offset={total - 1}").Result);
            var received = JObject.Parse(emma.GetStringAsync(Rec + "recognitions/getrecognitions?recipient=402").Result);
            // user_context selects by department: only recognition 9004 matches profile 406's
            // department.
            var department = JObject.Parse(emma.GetStringAsync(Rec + "recognitions/getrecognitions?user_context=406").Result);

            Assert.Equal(2, first["results"].Count());
            Assert.Equal("2", (string)first["offset"]);
            Assert.Single(last["results"]);
            Assert.Null(last["offset"]);
            Assert.All(received["results"], r => Assert.Equal(402, (int)r["recipient"]["id"]));
            Assert.Contains(received["results"], r => (int)r["id"] == 9003);
            Assert.Equal(new[] { 9004 }, department["results"].Select(r => (int)r["id"]));
        }

        // What the server refuses to store or delete, whatever the app checked first.
        [Theory]
        [InlineData("   ", 402, 1, HttpStatusCode.BadRequest)]
        [InlineData("Well done", 401, 1, HttpStatusCode.BadRequest)]
        [InlineData("Well done", 407, 1, HttpStatusCode.BadRequest)]
        [InlineData("Well done", 408, 1, HttpStatusCode.BadRequest)]
        [InlineData("Well done", 402, 5, HttpStatusCode.BadRequest)]
        [InlineData("Well done", 402, 4, HttpStatusCode.BadRequest)]
        public void RecognitionsTheServerRefuses(string message, int recipient, int badge, HttpStatusCode status)
        {
            // The rows are a blank message, the giver as the recipient (401), two other recipients
            // and two badges, and all of them are refused. The client carries a valid recognition
            // token, so each refusal comes from these checks.
            using var emma = Client("employee", withToken: true);
            // Badge and recipient are sent as API resource paths built from the ids.
            var body = new JObject { ["badge"] = $"/api/v/2.0/recognitionbadges/{badge}/", ["recipient"] = $"/api/v/2.0/userprofiles/{recipient}/", ["message"] = message };
            int before;
            // The count before the post lets the test show that nothing was stored.
            lock (Store.Sync)
                before = Store.Recognition.Recognitions.Count;

            var reply = emma.PostAsync(Rec + "recognitions/createrecognition", new StringContent(body.ToString(), Encoding.UTF8, "application/json")).Result;

            Assert.Equal(status, reply.StatusCode);
            lock (Store.Sync)
                Assert.Equal(before, Store.Recognition.Recognitions.Count);
        }

        [Fact]
        public void OnlyTheGiverOrRecipientMayDelete()
        {
            using var emma = Client("employee", withToken: true);

            // Recognition 9004 exists but deleting it is refused with 403, while an id the store
            // lacks gives 404; 9004 is still stored afterwards.
            Assert.Equal(HttpStatusCode.Forbidden, emma.DeleteAsync(Rec + "recognitions/deleterecognition/9004").Result.StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, emma.DeleteAsync(Rec + "recognitions/deleterecognition/1").Result.StatusCode);
            lock (Store.Sync)
                Assert.Contains(Store.Recognition.Recognitions, r => r.Id == 9004);
        }

        /// <summary>
        /// Every recognition route in this class is relative to this prefix on the fixture's base
        /// URL.
        /// </summary>
        const string Rec = "/mobilerecognitionservice/api/v1/";

        /// <summary>A client signed in as the user at their first client, with its recognition token when asked.</summary>
        HttpClient Client(string username, bool withToken = false)
        {
            // There is no HTTP sign-in: the user's first client membership gets a grant and a
            // session made directly in the store.
            var user = Store.FindUser(username);
            var membership = user.Clients[0];
            var session = Store.CreateSession(Store.CreateGrant(user, membership.ClientId));
            var client = new HttpClient { BaseAddress = new Uri(baseUrl) };
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", session.AccessToken);
            if (withToken)
            {
                // The bearer header is already set, so the token is issued for this session's own
                // employee.
                var reply = client.GetStringAsync(Rec + $"token/client/{membership.ClientId}/employee/{membership.EmployeeUid}/getauthtoken").Result;
                client.DefaultRequestHeaders.Add("sgToken", (string)JObject.Parse(reply)["token"]);
            }
            // The caller owns the client and disposes it with using.
            return client;
        }
    }
}
