using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// A WebView the Android renderer shows with a transparent background and pinch zoom.
    /// </summary>
    public class EmailWebView : WebView
    {
    }
}
