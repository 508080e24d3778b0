using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using ApiServer;
using Xunit;

namespace BrideLor.Tests
{
    /// <summary>
    /// Sign in (password, MFA, SSO), start-up metadata, client switch, no access, password expiry,
    /// staying signed in, the home dashboard with its drawer, and sign out.
    /// </summary>
    [Collection("app")]
    public class AuthTests
    {
        static string[] SignIn(string user, string password = "Passw0rd!") =>
            new[] { "type Username " + user, "tap Next", "type Password " + password, "tap LoginButton" };

        static string[] Then(string[] first, params string[] more) => first.Concat(more).ToArray();

        /// <summary>Runs the phone with a seed switch flipped, and sets it back afterwards.</summary>
        static string RunWith(Action flip, Action restore, params string[] commands)
        {
            flip();
            try
            {
                return Phone.Run(commands);
            }
            finally
            {
                restore();
            }
        }

        static Store Store => Store.Current;

        // Typed as the README has it (the sign-in button by its text, which also heads the page)
        [Fact]
        public void TheRightPasswordOpensHome()
        {
            var screen = Phone.Run("type Username employee", "tap Next", "type Password Passw0rd!", "tap Sign In");

            Assert.Contains("== HomePage", screen);
            Assert.Contains("Emma Reyes", screen);
        }

        // Login error mapping: the server's codes and the app's own checks become the app's messages.
        [Theory]
        [InlineData("employee", "Wrong-pass1", "[ALERT Sign In Error: The username or password you entered is incorrect.]")]
        [InlineData("employee", "short", "[ALERT Sign In Error: The username or password you entered is incorrect.]")]
        [InlineData("locked", "Passw0rd!", "[ALERT Sign In Error: Your account is locked.")]
        [InlineData("expired", "Passw0rd!", "[ALERT Sign In Error: Your password has expired. Would you like to change it now?]")]
        public void RefusedSignInsShowTheAppsMessage(string user, string password, string alert)
        {
            var screen = Phone.Run(SignIn(user, password));

            Assert.Contains(alert, screen);
            Assert.Contains("== LoginView", screen);
        }

        [Fact]
        public void AnEmptyPasswordIsRefusedBeforeAsking()
        {
            var screen = Phone.Run("type Username employee", "tap Next", "tap LoginButton");

            Assert.Contains("[ALERT Sign In Error: Please enter your username and password.]", screen);
        }

        [Fact]
        public void AnUnsupportedVersionShowsTheUpdatePage()
        {
            var screen = RunWith(() => Store.Seed.Metadata.MinimumAppVersion = "99.0", () => Store.Seed.Metadata.MinimumAppVersion = "1.0");

            Assert.Contains("== UpdateAppView", screen);
            Assert.Contains("Update Required", screen);
        }

        [Fact]
        public void AnAnnouncementShowsAtStart()
        {
            var announcement = new SeedAnnouncement
            {
                AnnouncementId = "a1",
                AnnouncementTitle = "Scheduled maintenance",
                AnnouncementText = "The service is down tonight.",
                IsBlocking = true,
                DateStart = DateTimeOffset.UtcNow.AddHours(-1),
                DateEnd = DateTimeOffset.UtcNow.AddHours(1),
            };
            var screen = RunWith(() => Store.Seed.Metadata.Announcements.Add(announcement), () => Store.Seed.Metadata.Announcements.Remove(announcement));

            Assert.Contains("== AnnouncementView", screen);
            Assert.Contains("Scheduled maintenance", screen);
        }

        // A non-blocking announcement shows at start only: signed in past it, a resume (a
        // notification's tap) keeps the app's pages.
        [Fact]
        public void ANonBlockingAnnouncementDoesNotReturnOnResume()
        {
            var announcement = new SeedAnnouncement
            {
                AnnouncementId = "a2",
                AnnouncementTitle = "Office move",
                AnnouncementText = "We move next week.",
                DateStart = DateTimeOffset.UtcNow.AddHours(-1),
                DateEnd = DateTimeOffset.UtcNow.AddHours(1),
            };
            List<string> screens;
            Store.Seed.Metadata.Announcements.Add(announcement);
            try
            {
                screens = Phone.RunScreens(Then(Then(new[] { "tap Go to Sign In" }, SignIn("employee")),
                    "push message=\"Your pay is ready\" messagetype=\"Notification of Pay\""));
            }
            finally
            {
                Store.Seed.Metadata.Announcements.Remove(announcement);
            }

            Assert.Contains("== AnnouncementView", screens[0]);
            Assert.Contains("== PayView", screens.Last());
        }

        // Also a wrong code, which is refused
        [Fact]
        public void TheSentMfaCodeSignsInAndAWrongOneIsRefused()
        {
            using var phone = new Phone();
            Store.LastMfaCode = null;
            foreach (var command in Then(SignIn("mfauser"), "tap lblText", "tap Send Code"))
                phone.Send(command);
            var code = WaitFor(() => Store.LastMfaCode);
            phone.Send("type entryMFACode " + (code == "000000" ? "111111" : "000000"));
            phone.Send("tap Submit Code");
            phone.Send("tap OK");
            phone.Send("type entryMFACode " + code);
            phone.Send("tap Submit Code");
            var screens = phone.Screens();

            Assert.Contains(screens, s => s.Contains("== MultiFactorSelect") && s.Contains("(***) ***-0199"));
            Assert.Contains(screens, s => s.Contains("[ALERT Alert: The code you entered is not valid. Please try again.]"));
            Assert.Contains("== HomePage", screens.Last());
            Assert.Contains("Nadia Okafor", screens.Last());
        }

        [Fact]
        public void AnSsoUserSignsInThroughTheIdentityProvidersPage()
        {
            var screen = Phone.Run("type Username ssouser", "tap Next");

            Assert.Contains("== HomePage", screen);
            Assert.Contains("Sam Ito", screen);
        }

        [Fact]
        public void TheClientSwitcherChangesTheClient()
        {
            using var phone = new Phone();
            foreach (var command in Then(SignIn("twoclients"), "tap Menu", "tap ClientSelector", "tap Lakeside Clinic", "tap Menu"))
                phone.Send(command);
            var screens = phone.Screens();

            Assert.Contains(screens, s => s.Contains("== ClientSelectionView") && s.Contains("- Lakeside Clinic | ID: | 1002"));
            Assert.Contains("Lakeside Clinic\nID: 1002", screens.Last().Replace("\r", ""));
        }

        // The phone has no fingerprint hardware, so sign-in offers no fingerprint and goes home.
        [Fact]
        public void WithoutFingerprintHardwareNoFingerprintIsOffered()
        {
            var screens = Phone.RunScreens(SignIn("employee"));

            Assert.DoesNotContain(screens, s => s.Contains("TouchIdView") || s.Contains("Sign in with fingerprint"));
            Assert.Contains("== HomePage", screens.Last());
        }

        // With a fingerprint reader: sign-in offers TouchIdView; enabling signs in with the
        // stored refresh token. Restarted and signed out, the page's fingerprint link signs in with it again.
        [Fact]
        public void TheAcceptedFingerprintOfferSignsInWithTheStoredRefreshToken()
        {
            var folder = Path.Combine(Path.GetTempPath(), "bridelor-test-" + Guid.NewGuid().ToString("N"));
            try
            {
                var screens = RunWithReader(folder, Then(SignIn("employee"), "tap Enable Fingerprint"));
                Assert.Contains("== TouchIdView", After(screens, "tap LoginButton"));
                Assert.Contains("[BUTTON Enable Fingerprint]", After(screens, "tap LoginButton"));
                Assert.Contains("== HomePage", screens.Last());
                var token = StoredRefreshToken(folder);
                Assert.Equal("employee", Store.FindGrant(token).User.Username);

                screens = RunWithReader(folder, "tap Menu", "tap Sign Out", "tap Yes", "tap Sign in with fingerprint");
                Assert.Contains("[TAP Sign in with fingerprint]", After(screens, "tap Yes"));
                Assert.Contains("== HomePage", screens.Last());
                Assert.Contains("Emma Reyes", screens.Last());
                Assert.NotEqual(token, StoredRefreshToken(folder));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // Declined: "No, thanks" goes home once its content is loaded (the recognition token among it).
        [Fact]
        public void TheDeclinedFingerprintOfferGoesHomeWithItsTiles()
        {
            var screen = RunWithReader(null, Then(SignIn("employee"), "tap No, thanks")).Last();

            Assert.Contains("== HomePage", screen);
            Assert.Matches("Recognition\r?\n\\d+ new recognitions", screen);
        }

        // A stored refresh token the server no longer takes (here it expired): Authenticate answers
        // LoginInfoInvalid, the app says the saved sign-in expired and drops the token, so the
        // fingerprint link keeps asking for the password, which signs in.
        [Fact]
        public void AnExpiredStoredRefreshTokenAsksForThePassword()
        {
            var folder = Path.Combine(Path.GetTempPath(), "bridelor-test-" + Guid.NewGuid().ToString("N"));
            const string expired = "[ALERT Fingerprint Sign In: Your saved sign in has expired. Please sign in with your password.]";
            try
            {
                RunWithReader(folder, Then(SignIn("employee"), "tap Enable Fingerprint"));
                Store.FindGrant(StoredRefreshToken(folder)).Expires = DateTimeOffset.UtcNow.AddMinutes(-1);

                var screens = RunWithReader(folder, "tap OK", "tap Sign in with fingerprint", "tap OK", "type Password Passw0rd!", "tap LoginButton");
                Assert.Contains(expired, screens[0]);
                Assert.Contains("== LoginView", screens[0]);
                Assert.Contains(expired, After(screens, "tap Sign in with fingerprint"));
                Assert.Contains("== HomePage", screens.Last());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Runs the phone kept in folder, with an enrolled fingerprint reader whose scans match.</summary>
        static List<string> RunWithReader(string folder, params string[] commands)
        {
            using var phone = new Phone(folder, new Dictionary<string, string> { ["BRIDELOR_FINGERPRINT"] = "match" });
            foreach (var command in commands)
                phone.Send(command);
            return phone.Screens();
        }

        static string StoredRefreshToken(string folder)
        {
            using var settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "settings.json")));
            return settings.RootElement.GetProperty("refreshTokenForFP").GetString();
        }

        static string After(List<string> screens, string command) => screens.Last(s => s.StartsWith("> " + command + Environment.NewLine));

        [Fact]
        public void AUserWithoutPermissionsGetsTheNoAccessPage()
        {
            var screen = Phone.Run(SignIn("noaccess"));

            Assert.Contains("== NoAccessView", screen);
            Assert.Contains("[TAP Sign Out]", screen);
        }

        [Fact]
        public void AnExpiringPasswordOffersTheChangePasswordPage()
        {
            var screens = Phone.RunScreens(Then(SignIn("expiring"), "tap Yes"));

            Assert.Contains(screens, s => s.Contains("[ALERT Alert: Your password expires in 3 days. Would you like to change it now?]"));
            Assert.Contains("== WebViewPage", screens.Last());
        }

        // Also the refresh window: a token with less than four minutes left is refreshed
        // before a call, one with more is not. (A user without recognition: after each refresh the
        // app fetches a recognition token, whose call would refresh a token this short again.)
        [Theory]
        [InlineData(200, true)]
        [InlineData(1200, false)]
        public void ATokenIsRefreshedOnlyCloseToItsExpiry(int lifetimeSeconds, bool refreshed)
        {
            var before = Store.Refreshes;
            var screen = RunWith(() => Store.Seed.TokenLifetimeSeconds = lifetimeSeconds, () => Store.Seed.TokenLifetimeSeconds = 1200, SignIn("paydocs"));

            Assert.Contains("== HomePage", screen);
            Assert.Equal(refreshed, Store.Refreshes > before);
        }

        // A refresh refused while signing in (a short token, its refresh token already expired):
        // the app says the saved sign-in expired and shows the sign-in page, and nothing else.
        [Fact]
        public void ARefusedRefreshWhileSigningInShowsOnlyTheExpiredMessage()
        {
            var screen = RunWith(() => { Store.Seed.TokenLifetimeSeconds = 200; Store.Seed.RefreshTokenLifetimeDays = -1; },
                () => { Store.Seed.TokenLifetimeSeconds = 1200; Store.Seed.RefreshTokenLifetimeDays = 30; }, SignIn("employee"));

            // The alert is the only one: the page follows it.
            Assert.Contains("[ALERT Alert: Your saved sign in has expired. Please sign in with your password.] [OK]" + Environment.NewLine + "== LoginView", screen);
        }

        // Session expiry: a call after the token has expired (here the client switch's
        // ExchangeAccessToken) asks to sign in again.
        [Fact]
        public void AnExpiredSessionAsksToSignInAgain()
        {
            using var phone = new Phone();
            Store.Seed.TokenLifetimeSeconds = 4;
            try
            {
                foreach (var command in Then(SignIn("twoclients"), "tap Menu", "tap ClientSelector"))
                    phone.Send(command);
                Thread.Sleep(20000);
            }
            finally
            {
                Store.Seed.TokenLifetimeSeconds = 1200;
            }
            phone.Send("tap Lakeside Clinic");
            phone.Send("tap OK");
            var screens = phone.Screens();

            Assert.Contains(screens, s => s.Contains("[ALERT Alert: Your saved sign in has expired. Please sign in with your password.]"));
            Assert.Contains("== LoginView", screens.Last());
        }

        [Fact]
        public void HomeShowsTheGreetingTilesAndTheDrawer()
        {
            var screens = Phone.RunScreens(Then(SignIn("employee"), "tap Menu"));
            var home = screens[screens.Count - 2];

            Assert.Matches("Good (morning|afternoon|evening)", home);
            Assert.Contains("[TAP Time Card]", home);
            Assert.Contains("[TAP Time Off]", home);
            Assert.Contains("== NavigationListView: Menu", screens.Last());
            Assert.Contains("[TAP Sign Out]", screens.Last());
        }

        [Fact]
        public void APayDocumentsOnlyUserGetsTheLimitedHome()
        {
            var screen = Phone.Run(SignIn("paydocs"));

            Assert.Contains("== HomePage", screen);
            Assert.Contains("Paula Diaz", screen);
            Assert.DoesNotContain("[TAP Time Card]", screen);
        }

        [Theory]
        [InlineData("tap Menu", "tap Sign Out")]
        [InlineData("back", null)]
        public void SigningOutReturnsToTheSignInPage(string first, string second)
        {
            var commands = Then(SignIn("employee"), first);
            if (second != null)
                commands = Then(commands, second);
            var screen = Phone.Run(Then(commands, "tap Yes"));

            Assert.Contains("== LoginView", screen);
            Assert.Contains("[FIELD Username: employee]", screen);
        }

        static string WaitFor(Func<string> read)
        {
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                var value = read();
                if (value != null)
                    return value;
                Thread.Sleep(100);
            }
            throw new TimeoutException("The MFA code was not sent.");
        }
    }
}
