/*
 * Backs the About screen by exposing the version text and three commands. Each command logs an
 * analytics event, then either pushes the FAQ or terms page onto the owning view's navigation
 * stack or asks a platform-resolved service to show the rate prompt.
 */
using BrideLor.ViewModels;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor
{
    public class AboutAppViewModel : ViewModelBase
    {
        /// <summary>
        /// Kept so the commands can push pages onto this view's Navigation stack.
        /// </summary>
        AboutAppView _aboutAppView;

        public ICommand FAQClicked { get; protected set; }

        public ICommand ViewTermsOfUseClicked { get; protected set; }

        public ICommand RateThisAppClicked { get; protected set; }

        /// <summary>
        /// Version and build number joined by a single space.
        /// </summary>
        public string AppVersion => BrideLorMainApp.AppVersion + " " + BrideLorMainApp.AppBuildNumber;

        public AboutAppViewModel(AboutAppView aboutAppView)
        {
            _aboutAppView = aboutAppView;

            FAQClicked = new Command(param =>
            {
                Logger.TrackEvent("User Clicked FAQ");

                // PushAsync is not awaited, so this Busy scope ends as soon as the push has been
                // started.
                using (new Busy(this))
                {
                    // Passing false turns off the push animation.
                    _aboutAppView.Navigation.PushAsync(new FaqView(), false);
                }
            });

            RateThisAppClicked = new Command(param =>
            {
                Logger.TrackEvent("User Clicked Rate this App");

                using (new Busy(this))
                {
                    DependencyService.Get<IRateThisApp>().ShowRateThisApp();
                }
            });

            ViewTermsOfUseClicked = new Command(param =>
            {
                Logger.TrackEvent("User Clicked Terms of Use");

                using (new Busy(this))
                {
                    _aboutAppView.Navigation.PushAsync(new TermsOfUseView(), false);
                }
            });
        }
    }
}
