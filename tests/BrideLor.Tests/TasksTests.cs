/*
 * Exercises the inbox, task and document flows end to end by feeding text steps to Phone and
 * asserting on the text each screen renders. RunScreens returns the screens in order, so the tests
 * index from the end to pick the screen left by each of their last steps. Rows counts list rows so
 * paging can be measured. SavedFile points at the folder where downloaded documents land, so their
 * contents can be read back. The app collection attribute stops xUnit from running these tests in
 * parallel with the other tests in that collection.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static BrideLor.Tests.Phone;

namespace BrideLor.Tests
{
    [Collection("app")]
    public class TasksTests
    {
        /// <summary>
        /// Counts lines that begin with "- " and contain the text anywhere after it; Multiline
        /// makes ^ match at each line start, and Regex.Escape keeps the text literal, so "Checklist
        /// item" counts every checklist row, item 130 included.
        /// </summary>
        static int Rows(string screen, string text) => Regex.Matches(screen, "^- .*" + Regex.Escape(text), RegexOptions.Multiline).Count;

        [Fact]
        public void TheInboxShowsTasksAndNotificationsFromTheMenu()
        {
            // Tasks and notifications are separate tabs of one view: the screen after Alerts holds
            // only tasks and the last one, after NotificationsLabel, only notifications, and each
            // side's text is checked to be absent from the other.
            var screens = Phone.RunScreens(As("employee", "tap Menu", "tap Alerts", "tap NotificationsLabel"));
            var tasks = screens[screens.Count - 2];
            var notifications = screens.Last();

            Assert.Contains("== TasksAndNotificationsView", tasks);
            Assert.Contains("- BENEFITS ENROLLMENT | Choose your benefits for next year", tasks);
            Assert.DoesNotContain("Today is Nadia Okafor's birthday", tasks);
            Assert.Contains("- Today - | ", notifications);
            Assert.Contains("Today is Nadia Okafor's birthday", notifications);
            Assert.Contains("Your food handler card expires soon", notifications);
            Assert.DoesNotContain("Choose your benefits for next year", notifications);
        }

        [Fact]
        public void TaskAndNotificationPushesOpenTheirTab()
        {
            // Three screens back is the first push, which lands on the tasks tab; then comes Home;
            // the last screen follows the birthday push and shows the notification list.
            var screens = Phone.RunScreens(As("employee", "push messagetype=\"Request for Feedback\" message=\"Marcus asks for your feedback\"", "tap Home", "push messagetype=\"Employee Birthday\" message=\"It is Nadia's birthday\""));

            Assert.Contains("== TasksAndNotificationsView", screens[screens.Count - 3]);
            Assert.Contains("Choose your benefits for next year", screens[screens.Count - 3]);
            Assert.Contains("== HomePage", screens[screens.Count - 2]);
            Assert.Contains("Today is Nadia Okafor's birthday", screens.Last());
        }

        [Fact]
        public void ListsComeInPagesOfAHundredAndTheNextPageShowsOnScrolling()
        {
            // The last five screens follow the last five steps: 100 rows on opening, 130 after the
            // first scroll, still 130 after a second scroll because no page is left, then 100 news
            // items, and 105 after one scroll.
            var screens = Phone.RunScreens(As("inbox", "tap Alerts", "scroll", "scroll", "tap NotificationsLabel", "scroll"));
            var n = screens.Count;

            Assert.Equal(100, Rows(screens[n - 5], "Checklist item"));
            Assert.Equal(130, Rows(screens[n - 4], "Checklist item"));
            Assert.Contains("| Checklist item 130 |", screens[n - 4]);
            Assert.Equal(130, Rows(screens[n - 3], "Checklist item"));
            Assert.Equal(100, Rows(screens[n - 2], "News item"));
            Assert.Equal(105, Rows(screens[n - 1], "News item"));
        }

        [Fact]
        public void DueDatesShowHowSoonEachTaskIsDue()
        {
            var screen = Phone.Run(As("deadlines", "tap Alerts"));
            // Up to ten days the row counts the days; at eleven it switches to a weekday, month
            // and year, so the expected text is built from today plus eleven days with en-US
            // names.
            var later = DateTime.Today.AddDays(11);
            var english = new CultureInfo("en-US");

            Assert.Contains("| Overdue task | Past due", screen);
            Assert.Contains("| Task due today | Due today", screen);
            Assert.Contains("| Task due tomorrow | Due in 1 day!", screen);
            Assert.Contains("| Task due in ten days | Due in 10 days!", screen);
            Assert.Contains($"| Task due in eleven days | Due {later.ToString("ddd", english)}, {later.ToString("MMM", english)} ", screen);
            // The year is checked as the trimmed end of that row rather than inside the exact
            // string above.
            Assert.EndsWith(later.Year.ToString(), screen.Split('\n').First(l => l.Contains("Task due in eleven days")).Trim());
        }

        [Fact]
        public void AcknowledgingADocumentAfterReadingItClosesTheTask()
        {
            // Counting from the end, n-5 is the opened document, n-3 the first tap on the
            // still-disabled button, n-2 the screen after tapping the statement, which enables
            // Acknowledge, and n-1 the list after acknowledging.
            var screens = Phone.RunScreens(As("employee", "tap Alerts", "tap Read the employee handbook", "tap lblViewDocument", "back",
                "tap btnAcknowledgeOrSign", "tap lblAcknowledgeStatement", "tap btnAcknowledgeOrSign"));
            var n = screens.Count;

            Assert.Contains("== DocumentView", screens[n - 5]);
            Assert.Contains("[WEB ", screens[n - 5]);
            Assert.Contains("\"btnAcknowledgeOrSign\" is disabled", screens[n - 3]);
            Assert.Contains("[BUTTON Acknowledge]", screens[n - 2]);
            Assert.Contains("== TasksAndNotificationsView", screens[n - 1]);
            Assert.DoesNotContain("Read the employee handbook", screens[n - 1]);
            // Viewing the document saved it; the file must start with the PDF header and hold the
            // handbook text.
            var saved = File.ReadAllText(SavedFile("DocToAcknowledge.pdf.pdf"));
            Assert.StartsWith("%PDF", saved);
            Assert.Contains("Employee handbook. Welcome to Harbor Foods.", saved);
        }

        [Fact]
        public void SigningNeedsASignature()
        {
            // The first sign attempt, four screens back, has no signature and raises the error
            // alert; after OK and a typed signature, the second attempt closes the task.
            var screens = Phone.RunScreens(As("employee", "tap Alerts", "tap Sign the direct deposit form", "tap lblAcknowledgeStatement", "tap btnAcknowledgeOrSign", "tap OK",
                "type SignatureText Emma Reyes", "tap btnAcknowledgeOrSign"));
            var n = screens.Count;

            Assert.Contains("[ALERT Error: The task could not be completed. Please try again.]", screens[n - 4]);
            Assert.Contains("== TasksAndNotificationsView", screens[n - 1]);
            Assert.DoesNotContain("Sign the direct deposit form", screens[n - 1]);
        }

        [Fact]
        public void GivingFeedbackClosesTheRequest()
        {
            var screen = Phone.Run(As("employee", "tap Alerts", "tap Feedback for Nadia Okafor", "type FeedbackEditor Nadia helps everyone.", "tap Submit"));

            Assert.Contains("== TasksAndNotificationsView", screen);
            Assert.DoesNotContain("Feedback for Nadia Okafor", screen);
        }

        [Fact]
        public void AnEmptyFeedbackIsRefused()
        {
            // Submit with an empty editor raises the alert; after OK and back, the request is
            // still in the list.
            var screens = Phone.RunScreens(As("employee", "tap Alerts", "tap Feedback for Leo Grant", "tap Submit", "tap OK", "back"));

            Assert.Contains("How does Leo treat guests?", screens[screens.Count - 4]);
            Assert.Contains("[ALERT Error: Please enter your feedback for Leo.]", screens[screens.Count - 3]);
            Assert.Contains("Feedback for Leo Grant", screens.Last());
        }

        [Fact]
        public void ApprovingAWorkflowClosesIt()
        {
            var screens = Phone.RunScreens(As("employee", "tap Alerts", "tap Approve the address change of Tara Quinn", "tap Approve"));

            // Once carriage returns are removed, the detail screen two back lists the old and new
            // street on consecutive lines.
            Assert.Contains("Street\n12 Bay Rd\n48 Hill St", screens[screens.Count - 2].Replace("\r", ""));
            Assert.Contains("Waiting on Supervisor", screens[screens.Count - 2]);
            Assert.DoesNotContain("Approve the address change of Tara Quinn", screens.Last());
        }

        [Fact]
        public void DenyingAWorkflowClosesItToo()
        {
            var screen = Phone.Run(As("employee", "tap Alerts", "tap Approve the phone change of Sam Ito", "tap Deny"));

            Assert.Contains("== TasksAndNotificationsView", screen);
            Assert.DoesNotContain("Approve the phone change of Sam Ito", screen);
        }

        [Fact]
        public void MarkingATaskCompleteClosesIt()
        {
            var screen = Phone.Run(As("employee", "tap Alerts", "tap Finish the safety course", "tap MarkComplete"));

            Assert.Contains("== TasksAndNotificationsView", screen);
            Assert.DoesNotContain("Finish the safety course", screen);
        }

        [Fact]
        public void AWebTaskOpensItsLink()
        {
            // The task detail says it can only be finished on the website, and tapping the link
            // records the opened address on screen.
            var screen = Phone.Run(As("employee", "tap Alerts", "tap Choose your benefits for next year", "tap VisitZallariaDotCom"));

            Assert.Contains("== GoToWebView", screen);
            Assert.Contains("Enrollment can only be completed on the website.", screen);
            Assert.Contains("[OPENED http://127.0.0.1/benefits/enroll]", screen);
        }

        [Fact]
        public void ANotificationShowsWhoSentItAndWhen()
        {
            var screen = Phone.Run(As("employee", "tap Alerts", "tap NotificationsLabel", "tap Your food handler card expires soon"));

            Assert.Contains("== NotificationDetailsView", screen);
            // Labels come before their values, so the sender's name follows the Sent on label.
            Assert.Contains("Sent by\nSent on\nMarcus Bell", screen.Replace("\r", ""));
        }

        [Fact]
        public void MyDocumentsOpenPdfsAndRefuseOtherFiles()
        {
            // n-5 is the document list, n-4 the alert for the spreadsheet, and n-2 the PDF with
            // its share menu; opening it leaves a copy in the saved folder named after the letter.
            var screens = Phone.RunScreens(As("employee", "tap Menu", "tap My Documents", "tap shift-schedule.xlsx", "tap OK", "tap offer-letter.pdf", "tap btnShare"));
            var n = screens.Count;

            Assert.Contains("[TAP uniform-policy.pdf] | uniform-policy.pdf", screens[n - 5]);
            Assert.Contains("[ALERT Cannot display document: Only PDF documents can be shown in the app.]", screens[n - 4]);
            Assert.Contains("== DocumentView", screens[n - 2]);
            Assert.Contains("[MENU btnShare]", screens[n - 2]);
            Assert.Contains("Offer letter for Emma Reyes.", File.ReadAllText(SavedFile("Offer_letter.pdf")));
            Assert.DoesNotContain("! ", screens[n - 1]);
        }

        [Fact]
        public void PartnerTilesOpenTheirSignOnLinks()
        {
            // Each of the last five screens answers one tap; the sign-on links carry the account
            // name as the user value, and Scheduling opens an in-app view whose Open button leads
            // to a store listing.
            var screens = Phone.RunScreens(As("partners", "tap Company Learning", "tap Recruiting", "tap My Benefits", "tap Scheduling", "tap Open"));
            var n = screens.Count;

            Assert.Contains("[OPENED http://127.0.0.1/partners/litmos/sso?user=partners]", screens[n - 5]);
            Assert.Contains("4 Active Jobs", screens[n - 4]);
            Assert.Contains("[OPENED http://127.0.0.1/partners/newton/sso?user=partners]", screens[n - 4]);
            Assert.Contains("[OPENED http://127.0.0.1/partners/bswift/sso?user=partners]", screens[n - 3]);
            Assert.Contains("== XimbleView", screens[n - 2]);
            Assert.Contains("[OPENED https://play.google.com/store/apps/details?id=com.ximble.android]", screens[n - 1]);
        }

        /// <summary>Where the app's DocumentHelper saves a downloaded document.</summary>
        static string SavedFile(string name) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), name);
    }
}
