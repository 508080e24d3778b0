/*
 * Toolbar action that brings the logo image back and hides the title text, each with a short alpha
 * fade. Each view changes only when it is in the opposite state, so running the action on a
 * toolbar already showing the image does nothing.
 */
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace BrideLor.Droid.Renderer.Actions
{
    public class OnViewShowImage : IRendererAction
    {
        /// <summary>
        /// These are alpha values, not view states: 0 is transparent and 1 is opaque, so Fade(view,
        /// Gone, Visible, ...) fades in.
        /// </summary>
        private const int Gone = 0;
        private const int Visible = 1;
        private const int FadeDurationInMilliSeconds = 300;

        private readonly CustomNavigationPage _navigationPage;
        private readonly ToolbarInfo _toolbar;

        public OnViewShowImage(CustomNavigationPage navigationPage, ToolbarInfo toolbar)
        {
            _navigationPage = navigationPage;
            _toolbar = toolbar;
        }

        public void Execute()
        {
            if (_toolbar == null || _navigationPage == null)
            {
                return;
            }

            if (_toolbar.ToolbarImage != null && _toolbar.ToolbarImage.Visibility == ViewStates.Gone)
            {
                _toolbar.ToolbarImage.Visibility = ViewStates.Visible;
                Fade(_toolbar.ToolbarImage, Gone, Visible, FadeDurationInMilliSeconds);
            }

            if (_toolbar.ToolbarText != null && _toolbar.ToolbarText.Visibility == ViewStates.Visible)
            {
                Fade(_toolbar.ToolbarText, Visible, Gone, FadeDurationInMilliSeconds);
                _toolbar.ToolbarText.Visibility = ViewStates.Gone;
                // Clearing the text leaves the title empty until OnViewShowText sets a new one.
                _toolbar.ToolbarText.Text = string.Empty;
            }
        }

        private void Fade(Android.Views.View view, int from, int to, int durationInMilliSeconds)
        {
            var animation = new AlphaAnimation(from, to) { Duration = durationInMilliSeconds };
            view.StartAnimation(animation);
        }
    }
}
