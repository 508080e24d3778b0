/*
 * Launches the app and checks the sign-in page's rendered text: the username field, the refusal of
 * an empty name, and the password step that follows a typed name.
 */
using Xunit;

namespace BrideLor.Tests
{
    [Collection("app")]
    public class StartTests
    {
        [Fact]
        public void StartShowsTheSignInPage()
        {
            var screen = Phone.Run();

            Assert.Contains("== LoginView", screen);
            Assert.Contains("[FIELD Username: ]", screen);
            Assert.Contains("[BUTTON Next]", screen);
        }

        [Fact]
        public void AnEmptyUserNameIsRefused()
        {
            var screen = Phone.Run("tap LoginButton");

            Assert.Contains("[ALERT Sign In Error: Please enter your username or email.]", screen);
            Assert.DoesNotContain("[FIELD Password", screen);
        }

        [Fact]
        public void AUserNameLeadsToThePasswordStep()
        {
            // The password field appears only after a name is typed and Next is tapped, which the
            // empty-name test never reaches.
            var screen = Phone.Run("type Username employee", "tap Next");

            Assert.Contains("[FIELD Password: ]", screen);
            Assert.Contains("[BUTTON Sign In]", screen);
        }
    }
}
