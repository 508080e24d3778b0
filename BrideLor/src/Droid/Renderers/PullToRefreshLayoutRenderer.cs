// The head's renderer for the shared PullToRefreshLayout: plain, it adds no native pull gesture of its own.
using Android.Content;
using BrideLor;
using BrideLor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PullToRefreshLayout), typeof(PullToRefreshLayoutRenderer))]
namespace BrideLor.Droid
{
    public class PullToRefreshLayoutRenderer : VisualElementRenderer<PullToRefreshLayout>
    {
        public PullToRefreshLayoutRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Called once at start-up (MainActivity) so the renderer is linked in; nothing to set up.
        /// </summary>
        public static void Init()
        {
        }
    }
}
