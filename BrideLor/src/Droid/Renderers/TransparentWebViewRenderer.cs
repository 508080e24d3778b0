/*
 * Configures the native Android WebView behind EmailWebView for pinch zoom without on-screen
 * buttons, pages fitted to the screen width, and a transparent background.
 */
using Android.Content;
using Android.Graphics;
using BrideLor;
using BrideLor.Droid;
using BrideLor.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(EmailWebView), typeof(TransparentWebViewRenderer))]
namespace BrideLor.Droid.Renderers
{
    /// <summary>
    /// Renderer for EmailWebView.
    /// </summary>
    public class TransparentWebViewRenderer : WebViewRenderer
    {
        public TransparentWebViewRenderer(Context context):base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                Control.Settings.BuiltInZoomControls = true;
                // Built-in zoom turns on pinch gestures, and hiding the display controls removes
                // the on-screen zoom buttons.
                Control.Settings.DisplayZoomControls = false;
                // Overview mode with a wide viewport zooms out so the full page width fits the
                // screen.
                Control.Settings.LoadWithOverviewMode = true;
                Control.Settings.UseWideViewPort = true;
            }

            // A transparent background lets the parent's colour show behind the page.
            Control?.SetBackgroundColor(Android.Graphics.Color.Transparent);
        }
    }
}
