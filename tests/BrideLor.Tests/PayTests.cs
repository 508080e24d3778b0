/*
 * Signs in an employee or a pay-documents user and walks the pay overview, the stub history, the
 * stub details, PDFs, the SSN step-up before tax documents, and the earned-wage link. Each test
 * then checks the screen text. Expected check dates come from seed.pay.json through CheckDate, so
 * they follow the current date. Screens are indexed from the start: screens[i] follows the i-th
 * command, so after a four-command sign-in, screens[4] is home.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BrideLor.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so these tests never run alongside the
    /// other "app" tests that share the same app.
    /// </summary>
    [Collection("app")]
    public class PayTests
    {
        static readonly CultureInfo EnUs = new CultureInfo("en-US");

        /// <summary>
        /// Sign-in command lists for the regular employee and the pay-documents-only user.
        /// </summary>
        static readonly string[] SignInEmployee = { "type Username employee", "tap Next", "type Password Passw0rd!", "tap LoginButton" };
        static readonly string[] SignInPayDocs = { "type Username paydocs", "tap Next", "type Password Passw0rd!", "tap LoginButton" };

        /// <summary>
        /// The SSN is typed across three fields and then submitted; the two lists differ only in
        /// the last group.
        /// </summary>
        static readonly string[] EnterRightSsn = { "type entrySSN1 123", "type entrySSN2 45", "type entrySSN3 6789", "tap btnSubmit" };
        static readonly string[] EnterWrongSsn = { "type entrySSN1 123", "type entrySSN2 45", "type entrySSN3 0000", "tap btnSubmit" };

        /// <summary>
        /// The check date of a seeded employee's stub (0 is the newest), as the API replacement
        /// lays out the schedule from seed.pay.json.
        /// </summary>
        static DateTime CheckDate(long employeeUid, int index)
        {
            var seed = JObject.Parse(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "seed.pay.json")));
            var employee = seed["employees"].First(e => (long)e["employeeUid"] == employeeUid);
            var today = DateTime.Today;
            // The newest check date is today minus newestCheckDaysAgo, capped at DayOfYear - 1 so
            // it never falls before January 1. For example, on January 3 a seed value of 10 is
            // capped to 2, which gives January 1.
            var newest = today.AddDays(-Math.Min((int)employee["newestCheckDaysAgo"], today.DayOfYear - 1));
            // Each older stub is one periodDays step further back; for example, with periodDays
            // 14, index 2 is 28 days before the newest.
            return newest.AddDays(-index * (int)employee["periodDays"]);
        }

        /// <summary>
        /// A history row is "- " followed by the long date; replacing "- " with "tap " turns the
        /// row into a command that taps it.
        /// </summary>
        static string Row(DateTime checkDate) => "- " + checkDate.ToString("D", EnUs);

        /// <summary>
        /// Flattens single commands and command arrays in order; any other argument type makes the
        /// cast throw.
        /// </summary>
        static string[] Commands(params object[] parts) =>
            parts.SelectMany(p => p is string[] list ? list : new[] { (string)p }).ToArray();

        /// <summary>
        /// DoNotVerify returns the path even if the folder does not exist yet.
        /// </summary>
        static string Documents(string name) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.DoNotVerify), name);

        // The pay overview from the menu, with the next pay date the home tile also shows.
        [Fact]
        public void PayOverviewShowsNextPayDateAndThisYearsStubs()
        {
            var screens = Phone.RunScreens(Commands(SignInEmployee, "tap Menu", "tap Pay"));
            // The next pay date is 14 days after the newest check.
            var nextCheck = CheckDate(20001, 0).AddDays(14).ToString("dddd, MMM d", EnUs);

            Assert.Contains("Next Paycheck\n" + nextCheck, screens[4].Replace("\r", ""));
            var pay = screens.Last();
            Assert.Contains("== PayView", pay);
            Assert.Contains("NEXT PAYCHECK ON\n" + nextCheck, pay.Replace("\r", ""));
            Assert.Contains("[TAP Tax Documents]", pay);
            Assert.Contains(Row(CheckDate(20001, 0)), pay);
        }

        // History, one stub's details (earnings, deductions, taxes, the pie chart), next and previous.
        [Fact]
        public void AStubFromTheHistoryOpensWithItsDetailsAndPagesToTheNextAndPrevious()
        {
            // Screen 6 is the history, 7 the chosen stub, 8 the expanded stub, 9 the older stub,
            // and 10 and 11 the stub again and the newest stub.
            var screens = Phone.RunScreens(Commands(SignInEmployee, "tap Pay", "tap View All Pay Stubs", Row(CheckDate(20001, 1)).Replace("- ", "tap "), "tap Expand All", "tap prevPayCheck", "tap nextPayCheck", "tap nextPayCheck"));

            var history = screens[6];
            Assert.Contains("== PayDetailsHistoryView", history);
            Assert.Contains(Row(CheckDate(20001, 7)), history);
            var details = screens[8];
            Assert.Contains(CheckDate(20001, 1).ToString("D", EnUs), details);
            Assert.Contains("- Regular 80 hours @ $24.50 | 1,960.00", details);
            Assert.Contains("- Medical | 85.00", details);
            Assert.Contains("- Federal Income Tax | 196.00", details);
            // The three slices add up to the 1,960.00 gross pay: 183 + 424.34 + 1352.66 = 1960.00.
            Assert.Contains("[CHART Deductions 183, Taxes 424.34, Net Wages 1352.66]", details);
            Assert.Contains(CheckDate(20001, 2).ToString("D", EnUs), screens[9]);
            Assert.Contains(CheckDate(20001, 1).ToString("D", EnUs), screens[10]);
            Assert.Contains(CheckDate(20001, 0).ToString("D", EnUs), screens[11]);
            // The newest stub has no next arrow.
            Assert.DoesNotContain("[IMAGE nextPayCheck]", screens[11]);
        }

        // The stub's PDF comes from the API replacement and is shared through the head.
        [Fact]
        public void AStubsPdfOpensAndIsShared()
        {
            var name = "PayStub_" + CheckDate(20001, 1).ToString("yyyyMMdd") + ".pdf";
            // The file is removed first, so the checks below read a PDF written by this run.
            File.Delete(Documents(name));

            var screen = Phone.Run(Commands(SignInEmployee, "tap Pay", Row(CheckDate(20001, 1)).Replace("- ", "tap "), "tap View PDF", "tap btnShare"));

            Assert.Contains("== DocumentPdfView", screen);
            Assert.Contains($"[SHARED Share via: {Documents(name)}]", screen);
            // The PDF is read as ASCII text to check its header and the net pay line.
            var pdf = Encoding.ASCII.GetString(File.ReadAllBytes(Documents(name)));
            Assert.StartsWith("%PDF-", pdf);
            Assert.Contains("Net pay: $1,352.66", pdf);
        }

        // A tax document behind the step-up; once verified, the sign-in is not asked again.
        [Fact]
        public void TheRightSsnOpensTheTaxDocumentAndIsNotAskedAgain()
        {
            var year = DateTime.Today.Year - 1;
            using var phone = new Phone();
            // Screen 7 asks for the SSN, the fourth SSN command gives screen 11 with the PDF, back
            // gives screen 12, and reopening the W-2 gives screen 13 without asking again.
            foreach (var command in Commands(SignInEmployee, "tap Pay", "tap Tax Documents", $"tap {year} W-2", EnterRightSsn, "back", $"tap {year} W-2"))
                phone.Send(command);
            var screens = phone.Screens();

            Assert.Contains("== SsnInputView", screens[7]);
            Assert.Contains("== DocumentPdfView", screens[11]);
            Assert.Contains("== TaxDocumentSummaryView", screens[12]);
            Assert.Contains("== DocumentPdfView", screens[13]);
            Assert.StartsWith("%PDF-", File.ReadAllText(Documents($"W2_{year}.pdf")));
        }

        // A pay-documents-only user finds a stub in the document history and opens its PDF.
        [Fact]
        public void APayDocumentsUserSearchesTheDocumentHistoryAndOpensAStub()
        {
            var stub = CheckDate(20007, 2);
            // Screen 4 is home with its recent stubs, 5 is the history, 6 the search result and 7
            // the opened stub; the search uses the full month name and day.
            var screens = Phone.RunScreens(Commands(SignInPayDocs, "tap View All Pay Stubs", "type searchPaystubs " + stub.ToString("MMMM d", EnUs), Row(stub).Replace("- ", "tap ")));

            Assert.Contains("Recent Pay Stubs", screens[4]);
            Assert.Contains(Row(CheckDate(20007, 0)), screens[4]);
            Assert.Contains("== PayDocumentHistoryView", screens[5]);
            Assert.Contains(Row(stub), screens[6]);
            Assert.DoesNotContain(Row(CheckDate(20007, 0)), screens[6]);
            Assert.Contains("== DocumentPdfView", screens[7]);
        }

        // The earned-wage tile opens the link the API replacement generated.
        [Fact]
        public void TheEarnedWagesTileOpensItsLink()
        {
            var screen = Phone.Run(Commands(SignInEmployee, "tap Access Earned Wages"));

            // Only the link's prefix and the employer parameter are fixed; the user value is not
            // checked.
            Assert.Contains("[OPENED https://earnedwages.example/connect?user=", screen);
            Assert.Contains("&employer=1001&", screen);
        }

        [Fact]
        public void TheDetailsTotalTakeHomePayAndTimeOffAndYearToDateRunFromJanuary()
        {
            var stub = CheckDate(20001, 1);
            // The pay period ends 5 days before the check date and starts 13 days before that, for
            // 14 days in total.
            var periodEnd = stub.AddDays(-5);

            var screens = Phone.RunScreens(Commands(SignInEmployee, "tap Pay", Row(stub).Replace("- ", "tap "), "tap Expand All", "tap Show Year to Date"));

            var details = screens[7];
            Assert.Contains($"{periodEnd.AddDays(-13).ToString("MMM dd, yyyy", EnUs)} - {periodEnd.ToString("MMM dd, yyyy", EnUs)}", details);
            Assert.Contains("- Savings x4821 | 100.00", details);
            // Take-home pay is net pay less the 100.00 savings deposit: 1,352.66 - 100.00 =
            // 1,252.66. The pattern allows a trailing 0 and either line ending.
            Assert.Matches(@"- Net Pay \| 1,252\.660?\r?\n- 1,352\.66", details);
            Assert.Contains("Time Off Earned\n4.62", details.Replace("\r", ""));
            Assert.Contains("[TAP Collapse All]", details);
            var ytd = screens[8];
            // Year-to-date starts on January 1 of the period end's year, not of the check date's
            // year.
            Assert.Contains($"Jan 01, {periodEnd.Year} - {periodEnd.ToString("MMM dd, yyyy", EnUs)}", ytd);
            Assert.Contains("[TAP Show Pay Period]", ytd);
        }

        [Fact]
        public void TheOldestStubHasNoPreviousAndTheNextOneHasBoth()
        {
            // Screen 7 is the oldest of eight stubs and screen 8 the one after it.
            var screens = Phone.RunScreens(Commands(SignInEmployee, "tap Pay", "tap View All Pay Stubs", Row(CheckDate(20001, 7)).Replace("- ", "tap "), "tap nextPayCheck"));

            Assert.DoesNotContain("[IMAGE prevPayCheck]", screens[7]);
            Assert.Contains("[IMAGE nextPayCheck]", screens[7]);
            Assert.Contains(CheckDate(20001, 6).ToString("D", EnUs), screens[8]);
            Assert.Contains("[IMAGE prevPayCheck]", screens[8]);
            Assert.Contains("[IMAGE nextPayCheck]", screens[8]);
        }

        [Fact]
        public void AWrongSsnIsRefusedAndNoOpensNothing()
        {
            var year = DateTime.Today.Year - 1;
            using var phone = new Phone();
            // The fourth SSN command gives the alert on screen 11, and "tap No" returns to the
            // summary on screen 12.
            foreach (var command in Commands(SignInEmployee, "tap Pay", "tap Tax Documents", $"tap {year} W-2", EnterWrongSsn, "tap No"))
                phone.Send(command);
            var screens = phone.Screens();

            Assert.Contains("[ALERT Verification Error: We could not verify your identity. Do you want to try again?]", screens[11]);
            Assert.Contains("== TaxDocumentSummaryView", screens[12]);
            Assert.DoesNotContain("DocumentPdfView", string.Concat(screens));
        }

        [Fact]
        public void ThreeWrongSsnsSignTheUserOut()
        {
            var year = DateTime.Today.Year - 1;
            // After the third wrong SSN, "tap OK" on the last alert ends at the sign-in page.
            var screen = Phone.Run(Commands(SignInEmployee, "tap Pay", "tap Tax Documents", $"tap {year} W-2",
                EnterWrongSsn, "tap Yes", EnterWrongSsn, "tap Yes", EnterWrongSsn, "tap OK"));

            Assert.Contains("== LoginView", screen);
        }

        [Fact]
        public void WithoutScheduledPayTheTileAndOverviewSaySo()
        {
            using var phone = new Phone();
            foreach (var command in new[] { "type Username manager", "tap Next", "type Password Passw0rd!", "tap LoginButton", "tap Pay" })
                phone.Send(command);
            var screens = phone.Screens();

            // The manager has no scheduled pay: screen 4 is the home tile and screen 5 the pay
            // overview.
            Assert.Contains("Next Paycheck\nNot scheduled", screens[4].Replace("\r", ""));
            Assert.Contains("No pay stubs this year.", screens[5]);
            Assert.DoesNotContain("Tax Documents", screens[5]);
            Assert.DoesNotContain("View All Pay Stubs", screens[5]);
        }
    }
}
