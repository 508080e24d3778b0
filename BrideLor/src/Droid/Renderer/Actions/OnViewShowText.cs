/*
 * Toolbar action that swaps the logo image for a title text: the image is hidden at once, and the
 * text is set, styled and faded in. The text view is restyled on every run, so its font, size 18
 * and gray color are applied again even when only the title changes.
 */
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using BrideLor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace BrideLor.Droid.Renderer.Actions
{
    public class OnViewShowText : IRendererAction
    {
        /// <summary>
        /// Alpha values for AlphaAnimation, 0 transparent and 1 opaque, not Android view states.
        /// </summary>
        private const int Gone = 0;
        private const int Visible = 1;
        private const int FadeDurationInMilliSeconds = 300;

        private readonly CustomNavigationPage _navigationPage;
        private readonly ToolbarInfo _toolbar;
        private readonly string _newTitleText;

        public OnViewShowText(CustomNavigationPage navigationPage, ToolbarInfo toolbar, string newTitleText)
        {
            _navigationPage = navigationPage;
            _toolbar = toolbar;
            _newTitleText = newTitleText;
        }

        public void Execute()
        {
            if (_toolbar == null || _navigationPage == null)
            {
                return;
            }

            if (_toolbar.ToolbarImage != null && _toolbar.ToolbarImage.Visibility != ViewStates.Gone)
            {
                // A zero duration makes the image's fade-out instant before it is hidden.
                Fade(_toolbar.ToolbarImage, Visible, Gone, 0);
                _toolbar.ToolbarImage.Visibility = ViewStates.Gone;
            }

            if (_toolbar.ToolbarText != null)
            {
                _toolbar.ToolbarText.Text = _newTitleText;
                _toolbar.ToolbarText.Typeface = MainActivity.fontBook;
                // TextView.TextSize is in scaled pixels, so 18 follows the user's font scale.
                _toolbar.ToolbarText.TextSize = 18;
                _toolbar.ToolbarText.SetTextColor(Color.Gray.ToAndroid());
                _toolbar.ToolbarText.Visibility = ViewStates.Visible;
                Fade(_toolbar.ToolbarText, Gone, Visible, FadeDurationInMilliSeconds);
            }
        }

        private void Fade(Android.Views.View view, int from, int to, int durationInMilliSeconds)
        {
            var animation = new AlphaAnimation(from, to) { Duration = durationInMilliSeconds };
            view.StartAnimation(animation);
        }
    }
}
