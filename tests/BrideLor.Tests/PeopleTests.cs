/*
 * Drives the app host end to end for benefits, the company directory and a manager's team. Each
 * test builds a script of the employee or manager sign-in followed by its own taps and typing,
 * runs it on a new Phone process and checks the printed screens as text. Phone.Screens cuts the
 * output at each line starting with "> ", so screens[0] is what printed before any command and
 * each later screen follows one command. The tests therefore pick screens by their distance from
 * the end. One test also clears and reads the server's static record of directory pages served,
 * locking on that list.
 */
using System.Linq;
using Xunit;

namespace BrideLor.Tests
{
    /// <summary>
    /// Benefits, the company directory with colleague profiles, and a manager's people.
    /// </summary>
    [Collection("app")]
    public class PeopleTests
    {
        /// <summary>
        /// Four commands: user name, Next, password, login, so with As a test's own commands start
        /// at the fifth.
        /// </summary>
        static readonly string[] SignInEmployee = { "type Username employee", "tap Next", "type Password Passw0rd!", "tap LoginButton" };
        static readonly string[] SignInManager = { "type Username manager", "tap Next", "type Password Passw0rd!", "tap LoginButton" };

        /// <summary>
        /// Concat keeps order, so the sign-in runs before the given commands; As(SignInEmployee,
        /// "tap My Benefits") yields five commands.
        /// </summary>
        static string[] As(string[] signIn, params string[] commands) => signIn.Concat(commands).ToArray();

        [Fact]
        public void BenefitDetailsShowDependentsAndReachTheCarrier()
        {
            // Eight commands give nine screens: the last three follow the plan tap, the phone tap
            // and the link tap.
            var screens = Phone.RunScreens(As(SignInEmployee, "tap My Benefits", "tap Harbor Health PPO", "tap 1 (800) 555-0140", "tap https://harborhealth.example.com"));

            var details = screens[screens.Count - 3];
            Assert.Contains("== BenefitDetailsView", details);
            Assert.Contains("- Coverage Level | Employee + Family", details);
            Assert.Contains("- Lucas | Reyes | Child", details);
            Assert.Contains("- Daniel | J | Reyes | Spouse", details);
            Assert.Contains("[TAP 1 (800) 555-0140]", details);
            // The dialer and the browser are the head's services (Android intents); the page stays.
            foreach (var screen in screens.Skip(screens.Count - 2))
            {
                Assert.Contains("== BenefitDetailsView", screen);
                Assert.DoesNotContain("! ", screen);
            }
        }

        [Fact]
        public void ALifePlansDetailsListItsBeneficiaries()
        {
            var screen = Phone.Run(As(SignInEmployee, "tap My Benefits", "tap UpcomingBenefitsImage", "tap Steady Life Term"));

            Assert.Contains("== BenefitDetailsView", screen);
            Assert.Contains("- Daniel | J | Reyes | Spouse | Type: | Primary | Allocation: | 100", screen);
            Assert.Contains("- Lucas | Reyes | Child | Type: | Contingent | Allocation: | 100", screen);
        }

        [Fact]
        public void BenefitsGroupCurrentAndUpcomingElectionsWithWaivedLast()
        {
            var screens = Phone.RunScreens(As(SignInEmployee, "tap My Benefits", "tap Vision", "tap UpcomingBenefitsImage"));

            // With three test commands, Count - 3 is the list right after opening My Benefits,
            // before the waived row is tapped.
            var current = screens[screens.Count - 3];
            // The total counts the current elections that are not waived: 85.50 + 12.25.
            Assert.Contains("$97.75", current);
            // Rows are the lines that start with "- ", and Assert.Equal checks their order too, so
            // the waived election must come after both priced ones.
            var rows = current.Split('\n').Where(l => l.StartsWith("- ")).Select(l => l.Trim()).ToList();
            Assert.Equal(new[] { "- Medical | ($85.50) | Harbor Health PPO", "- Dental | ($12.25) | BrightSmile Dental", "- Vision | Waived" }, rows);
            // A waived election opens nothing.
            Assert.Contains("== BenefitsView", screens[screens.Count - 2]);
            Assert.DoesNotContain("BenefitDetailsView", screens[screens.Count - 2]);

            // The last screen follows the tap on the upcoming image and lists only the future
            // election, not the current ones.
            var upcoming = screens.Last();
            Assert.Contains("Upcoming elections", upcoming);
            Assert.Contains("- Life | ($9.80) | Steady Life Term | As of 1/1/2030", upcoming);
            Assert.DoesNotContain("Harbor Health PPO", upcoming);
        }

        [Fact]
        public void APercentageContributionIsShownApartFromTheTotal()
        {
            var screen = Phone.Run(As(SignInManager, "tap Menu", "tap Benefits"));

            // The asterisk on the total points at the footnote: the percentage contribution has no
            // dollar amount and is left out of the sum.
            Assert.Contains("$64.00*", screen);
            Assert.Contains("- Retirement | (5%) | Harbor Foods 401(k)", screen);
            Assert.Contains("* Percentage contributions are not included in the total.", screen);
        }

        [Fact]
        public void ADirectoryColleagueIsFoundOpenedCalledAndEmailed()
        {
            // Five test commands: Count - 4 follows the two-letter search, Count - 3 the tap on
            // the result, and the last two the taps on the phone number and the email address.
            var screens = Phone.RunScreens(As(SignInEmployee, "tap Company Directory", "type SearchBar rey", "tap Emma Reyes", "tap 512-555-0101", "tap emma.reyes@example.com"));

            Assert.Contains("- Emma Reyes | Payroll Specialist", screens[screens.Count - 4]);
            var profile = screens[screens.Count - 3];
            Assert.Contains("== EmployeeProfileView", profile);
            Assert.Contains("[TAP Marcus Bell]", profile);
            Assert.Contains("100 - Finance", profile);
            // The dashed phone number is opened as a tel: URI of its ten digits with a +1 prefix.
            Assert.Contains("[OPENED tel:+15125550101]", screens[screens.Count - 2]);
            Assert.Contains("[OPENED mailto:emma.reyes@example.com]", screens.Last());
        }

        [Fact]
        public void TheDirectoryShowsItsFirstPageByLastNameAndFetchesTheNext()
        {
            // The list is static and still holds what earlier tests asked for, so it is emptied
            // first; both the clear and the later read lock on the list itself.
            lock (ApiServer.Store.DirectoryPagesServed)
                ApiServer.Store.DirectoryPagesServed.Clear();

            var screen = Phone.Run(As(SignInEmployee, "tap Company Directory"));

            // Each row keeps only its text before the first "|", the name, so job titles play no
            // part in the comparison.
            var rows = screen.Split('\n').Where(l => l.StartsWith("- ")).Select(l => l.Split('|')[0].Trim()).ToList();
            Assert.Equal(new[] { "- Marcus Bell", "- Paula Diaz", "- Ella Frost", "- Leo Grant", "- Olivia Hart" }, rows);
            // Page 2 was requested as well, though the screen shows only the first page's five
            // rows.
            lock (ApiServer.Store.DirectoryPagesServed)
                Assert.Equal(new[] { 1, 2 }, ApiServer.Store.DirectoryPagesServed);
        }

        [Fact]
        public void DirectorySearchNeedsTwoLettersAndShowsTheEmptyStateWhenNothingMatches()
        {
            // Four test commands: Count - 3 follows the one-letter search, Count - 2 the "zz"
            // search, and the last the tap on the empty-state row.
            var screens = Phone.RunScreens(As(SignInEmployee, "tap Company Directory", "type SearchBar r", "type SearchBar zz", "tap No results found"));

            // One letter leaves the directory as it was.
            Assert.Contains("- Marcus Bell | Operations Manager", screens[screens.Count - 3]);
            Assert.Contains("- No results found", screens[screens.Count - 2]);
            Assert.DoesNotContain("- Marcus Bell", screens[screens.Count - 2]);
            // The empty-state row opens nothing.
            Assert.DoesNotContain("EmployeeProfileView", screens.Last());
        }

        [Fact]
        public void AManagerSeesTheTeamSearchesAndSwitchesToAllPeople()
        {
            // Five test commands: Count - 5 is the team list, Count - 4 the "fr" search, Count - 3
            // the cleared search (typing nothing), Count - 2 the opened switcher and the last the
            // All People list.
            var screens = Phone.RunScreens(As(SignInManager, "tap My Team", "type SearchBar fr", "type SearchBar", "tap SwitcherTouchArea", "tap All People"));

            var team = screens[screens.Count - 5];
            var rows = team.Split('\n').Where(l => l.StartsWith("- ")).Select(l => l.Trim()).ToList();
            // Direct reports by last name, a page of five.
            Assert.Equal(new[] { "- Paula Diaz", "- Sam Ito", "- Evan Moss", "- Nadia Okafor", "- Tara Quinn" }, rows);
            // The two letters match the start of a report's last name.
            Assert.Contains("- Ella Frost", screens[screens.Count - 4]);
            Assert.Contains("- All People | View everyone", screens[screens.Count - 2]);

            var all = screens.Last();
            Assert.Contains("== ManageEmployeesSwitcherView", all);
            Assert.Contains("All People", all);
            // Everyone at the client, without the manager himself.
            var people = all.Split('\n').Where(l => l.StartsWith("- ")).Select(l => l.Trim()).ToList();
            Assert.Equal(new[] { "- Paula Diaz", "- Ella Frost", "- Leo Grant", "- Olivia Hart" }, people);
        }

        [Fact]
        public void TeamSearchFindsByEmployeeNumberAndReportsNoMatch()
        {
            // Three test commands: Count - 2 follows the search by an employee number, and the
            // last follows the search for letters that match no one.
            var screens = Phone.RunScreens(As(SignInManager, "tap My Team", "type SearchBar 103", "type SearchBar qq"));

            Assert.Contains("- Nadia Okafor", screens[screens.Count - 2]);
            Assert.Contains("- No results found", screens.Last());
        }
    }
}
