using System.Linq;
using ApiServer;
using Xunit;

namespace BrideLor.Tests
{
    /// <summary>
    /// The Android head: its services answer the pages after start, the device registers for
    /// pushes, and a push message opens the page it names.
    /// </summary>
    [Collection("app")]
    public class HeadTests
    {
        static readonly string[] ManagerSignIn = { "type Username manager", "tap Next", "type Password Passw0rd!", "tap LoginButton" };

        [Fact]
        public void APushForATimeOffRequestOpensTheTimeOffRequestsOfManageEmployees()
        {
            var screen = Phone.Run(ManagerSignIn.Append("push message=\"Ana asked for a day off\" messagetype=\"Time Off Request Created\"").ToArray());

            Assert.Contains("[NOTIFICATION Zallaria: Ana asked for a day off]", screen);
            Assert.Contains("== ManageEmployeesSwitcherView", screen);
            Assert.Matches("(?i)time ?off ?requests", screen);
        }

        [Fact]
        public void APushOpensNothingWithoutASessionOrAKnownType()
        {
            using var phone = new Phone();
            phone.Send("push message=\"Your pay is ready\" messagetype=\"Notification of Pay\"");
            foreach (var command in ManagerSignIn)
                phone.Send(command);
            phone.Send("push message=\"Hello\" messagetype=\"Something else\"");
            phone.Send("push title=Hello");
            var screens = phone.Screens();

            // Before sign-in the notification shows, but its tap leaves the sign-in page.
            Assert.Contains("[NOTIFICATION Zallaria: Your pay is ready]", screens[1]);
            Assert.Contains("== LoginView", screens[1]);
            // The pay push waited for the session: once signed in, the loaded Pay tile opens its page.
            Assert.Contains("== PayView", screens[5]);
            // A type the app does not know shows its notification and keeps the page.
            Assert.Contains("[NOTIFICATION Zallaria: Hello]", screens[6]);
            Assert.Contains("== PayView", screens[6]);
            // A message with neither a type nor a chat payload shows no notification.
            Assert.Contains("! no notification was shown", screens[7]);
        }

        [Fact]
        public void AfterStartTheHeadsServicesRegisterTheDeviceAndRateTheApp()
        {
            Store.LastDeviceRegistration = null;

            var screen = Phone.Run("type Username employee", "type RememberMeSwitch on", "tap Next", "type Password Passw0rd!", "tap LoginButton",
                "tap Menu", "tap About", "tap RateThisApp");

            // Home registers a remembered user's device for pushes with the Firebase token.
            var registration = Store.LastDeviceRegistration;
            Assert.NotNull(registration);
            Assert.Equal("employee", registration.Username);
            Assert.Equal("gcm", registration.Platform);
            Assert.False(string.IsNullOrEmpty(registration.DeviceToken));
            Assert.Equal("7001", registration.Fields["tags.userId"]);
            Assert.Equal("1001", registration.Fields["tags.clientId"]);
            // About's "Rate this app" opens the store page.
            Assert.Contains("[OPENED https://play.google.com/store/apps/details?id=com.zallaria.perform]", screen);
        }
    }
}
