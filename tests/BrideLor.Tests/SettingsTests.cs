/*
 * Drives the host through the settings, notification preference, feedback and About pages as a
 * signed-in seeded user, then checks the printed screens and, for feedback, what the server
 * stored. Each test builds its command list with Commands, which puts SignIn's four steps first.
 * Most tests pick a screen with After, by the command that produced it, rather than by index. The
 * fingerprint test keeps one folder across three Phone runs so that saved settings behave like a
 * restart, and the feedback tests read and reset ApiServer.Store.LastFeedback, a static shared
 * with every test in the app collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace BrideLor.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so reads of the static Store here do
    /// not overlap with other tests of the app collection.
    /// </summary>
    [Collection("app")]
    public class SettingsTests
    {
        static string[] SignIn(string user) =>
            new[] { "type Username " + user, "tap Next", "type Password Passw0rd!", "tap LoginButton" };

        static string[] Commands(string user, params string[] more) => SignIn(user).Concat(more).ToArray();

        /// <summary>
        /// Phone.Screens starts each screen at the echoed "&gt; " line and ends every line with
        /// Environment.NewLine, so the appended NewLine makes the match exact: After(screens, "tap
        /// Settings") finds "&gt; tap Settings" but not a longer command with the same start. Last
        /// picks the latest of repeated commands, and a command that never ran throws
        /// InvalidOperationException.
        /// </summary>
        static string After(List<string> screens, string command) => screens.Last(s => s.StartsWith("> " + command + Environment.NewLine));

        [Fact]
        public void TheLanguageSwitchesToSpanishAndBack()
        {
            using var phone = new Phone();
            // Once Spanish is chosen, the menu entry reads Configuración, so the second visit taps
            // it by that label.
            foreach (var command in Commands("employee", "tap Menu", "tap Settings", "type LanguagePicker Español",
                "tap Menu", "tap Configuración", "type LanguagePicker English", "tap Menu", "tap Settings"))
                phone.Send(command);
            var screens = phone.Screens();

            var spanish = After(screens, "tap Configuración");
            Assert.Contains("== SettingsView", spanish);
            Assert.Contains("INICIO DE SESIÓN Y SEGURIDAD", spanish);
            Assert.Contains("Cambiar contraseña", spanish);
            Assert.Contains("Preferencias de notificación", spanish);
            Assert.Contains("[PICKER LanguagePicker: Español]", spanish);
            Assert.DoesNotContain("(en-us)", spanish);
            // This phone has no fingerprint reader, so the page offers no fingerprint sign-in.
            Assert.DoesNotContain("FingerprintToggle", spanish);

            var english = screens.Last();
            Assert.Contains("Change password", english);
            Assert.Contains("[PICKER LanguagePicker: English]", english);
        }

        [Fact]
        public void ChangePasswordOpensItsWebPage()
        {
            var screen = Phone.Run(Commands("employee", "tap Menu", "tap Settings", "tap ChangePassword"));

            Assert.Contains("== WebViewPage", screen);
            Assert.Contains("/Accounts/MyAccount/ChangePassword?mobile=true&returnUrl=/Accounts/MyAccount/success?text=Your+password+has+been+changed.]", screen);
        }

        [Fact]
        public void FingerprintAndPushChoicesSurviveARestart()
        {
            // Given a folder, Phone leaves it in place on Dispose, so the three runs below share
            // settings.json and accounts.json like one phone restarted. Only the finally block
            // deletes it.
            var folder = Path.Combine(Path.GetTempPath(), "bridelor-test-" + Guid.NewGuid().ToString("N"));
            var reader = new Dictionary<string, string> { ["BRIDELOR_FINGERPRINT"] = "match" };
            try
            {
                var screens = Run(folder, reader, Commands("manager", "tap No, thanks", "tap Menu", "tap Settings", "type FingerprintToggle on",
                    "tap NotificationPreferences", "type MasterSwitch off", "tap OK"));
                // The text under the switch follows it once the scan matches.
                Assert.Contains("[SWITCH FingerprintToggle: on]" + Environment.NewLine + "Turn off to stop signing in with your fingerprint.", After(screens, "type FingerprintToggle on"));

                // Restarted: the stored fingerprint sign-in opens home by itself.
                screens = Run(folder, reader, "tap Menu", "tap Settings", "type FingerprintToggle off", "tap NotificationPreferences", "type MasterSwitch on");
                // This run sends no sign-in, so these switch states can only come from what the
                // first run saved.
                Assert.Contains("[SWITCH FingerprintToggle: on]", After(screens, "tap Settings"));
                Assert.Contains("[SWITCH MasterSwitch: off]", After(screens, "tap NotificationPreferences"));

                // Only the password is typed, so the test counts on the user name kept from the
                // earlier runs. screens[0], printed before any command, shows the sign-in page
                // because the second run turned fingerprint sign-in off.
                screens = Run(folder, reader, "type Password Passw0rd!", "tap LoginButton", "tap Menu", "tap Settings", "tap NotificationPreferences");
                Assert.Contains("== LoginView", screens[0]);
                Assert.Contains("[SWITCH FingerprintToggle: off]", After(screens, "tap Settings"));
                Assert.Contains("[SWITCH MasterSwitch: on]", screens.Last());
                // Turning the master switch off and back on leaves the per-type switch under Time
                // off approved on.
                Assert.Contains("Time off approved" + Environment.NewLine + "[SWITCH PrefSwitch: on]", screens.Last());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // Signed in without remembering the user name, the stored name is not the user's; turning
        // fingerprint sign-in on still asks for the scan.
        [Fact]
        public void FingerprintIsScannedForAUserWhoseNameIsNotRemembered()
        {
            using var phone = new Phone(environment: new Dictionary<string, string> { ["BRIDELOR_FINGERPRINT"] = "match" });
            // Remember-me is switched off after the password and before LoginButton, so this
            // sign-in does not keep the user name.
            foreach (var command in new[] { "type Username employee", "tap Next", "type Password Passw0rd!", "type RememberMeSwitch off", "tap LoginButton",
                "tap No, thanks", "tap Menu", "tap Settings", "type FingerprintToggle on" })
                phone.Send(command);

            Assert.Contains("[SWITCH FingerprintToggle: on]" + Environment.NewLine + "Turn off to stop signing in with your fingerprint.", phone.Screens().Last());
        }

        /// <summary>
        /// Like Phone.RunScreens, but with a chosen folder and extra host variables; it returns
        /// every screen so callers can use After. The other tests call Phone.Run by its full name
        /// to get only the last screen.
        /// </summary>
        static List<string> Run(string folder, Dictionary<string, string> environment, params string[] commands)
        {
            using var phone = new Phone(folder, environment);
            foreach (var command in commands)
                phone.Send(command);
            return phone.Screens();
        }

        [Fact]
        public void PushPreferencesAreKeptPerMessageType()
        {
            // Every preference row uses the id PrefSwitch. The assertions expect the off command
            // to change only the row under Time off approved, and the second visit shows the
            // choice was kept.
            var screen = Phone.Run(Commands("employee", "tap Menu", "tap Settings", "tap NotificationPreferences", "type PrefSwitch off",
                "tap Menu", "tap Settings", "tap NotificationPreferences"));

            Assert.Contains("TIME OFF", screen);
            Assert.Contains("Time off approved" + Environment.NewLine + "[SWITCH PrefSwitch: off]", screen);
            Assert.Contains("Time off denied" + Environment.NewLine + "[SWITCH PrefSwitch: on]", screen);
            Assert.Contains("[SWITCH MasterSwitch: on]", screen);
        }

        [Fact]
        public void TurningAllNotificationsOffAsksFirstAndCancelKeepsThem()
        {
            var screens = Phone.RunScreens(Commands("twoclients", "tap Menu", "tap Settings", "tap NotificationPreferences", "type MasterSwitch off",
                "tap Cancel", "tap Menu", "tap Settings", "tap NotificationPreferences"));

            Assert.Contains("[ALERT Turn Off Notifications?: You will not receive any notifications from this app.] [OK] [Cancel]", After(screens, "type MasterSwitch off"));
            Assert.Contains("[SWITCH MasterSwitch: on]", screens.Last());
            Assert.Contains("Company news" + Environment.NewLine + "[SWITCH PrefSwitch: on]", screens.Last());
        }

        [Fact]
        public void FeedbackIsSentAndStored()
        {
            var screen = Phone.Run(Commands("employee", "tap Menu", "tap Feedback", "type TitleEntry Dark mode",
                "type DescriptionEditor Please add a dark theme.", "tap btnSubmit"));

            Assert.Contains("Your idea was submitted.", screen);
            Assert.DoesNotContain("[FIELD Title", screen);
            // LastFeedback is static and holds whatever the server received last, so this check
            // depends on no other feedback arriving between the submit and here.
            var idea = ApiServer.Store.LastFeedback;
            Assert.Equal("Dark mode", idea.Name);
            Assert.Equal("Please add a dark theme.", idea.Description);
            Assert.Equal("emma.reyes@example.com", idea.CreatedBy);
            Assert.Equal("employee", idea.Username);
            Assert.StartsWith("android,", idea.Tags);
        }

        [Fact]
        public void FeedbackWithoutADescriptionIsNotSent()
        {
            // Cleared first so that feedback left over from an earlier test cannot fail the Null
            // check below.
            ApiServer.Store.LastFeedback = null;

            // Submit is tapped twice, first with nothing filled in and then with a title only; the
            // test expects neither attempt to send.
            var screen = Phone.Run(Commands("manager", "tap Menu", "tap Feedback", "tap btnSubmit", "type TitleEntry Only a title", "tap btnSubmit"));

            Assert.Contains("[FIELD Title: Only a title]", screen);
            Assert.DoesNotContain("Your idea was submitted.", screen);
            Assert.Null(ApiServer.Store.LastFeedback);
        }

        [Fact]
        public void AboutRatesTheAppAndOpensTheFaq()
        {
            var screens = Phone.RunScreens(Commands("employee", "tap Menu", "tap About", "tap RateThisApp", "tap FAQ",
                "tap How do I suggest a new feature?", "tap SubmitAppFeedback"));

            Assert.Contains("[OPENED https://play.google.com/store/apps/details?id=", After(screens, "tap RateThisApp"));
            var faq = After(screens, "tap FAQ");
            Assert.Contains("== FaqView", faq);
            Assert.Contains("How do I change the language?", faq);
            Assert.Contains("== FeedbackView", screens.Last());
        }

        [Fact]
        public void TermsOfUseLeadToThePrivacyPolicy()
        {
            var screens = Phone.RunScreens(Commands("employee", "tap Menu", "tap About", "tap ViewTermsOfUse",
                "tap Consent to use of your information", "tap View privacy policy"));

            Assert.Contains("Your account", After(screens, "tap ViewTermsOfUse"));
            Assert.Contains("== PrivacyPolicyView", screens.Last());
            Assert.Contains("What we collect", screens.Last());
            Assert.Contains("Your choices", screens.Last());
        }
    }
}
