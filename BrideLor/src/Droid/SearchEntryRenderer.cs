/*
 * Android renderer for SearchEntry that replaces the native entry's background with a transparent
 * drawable, which removes the default Android underline so only the text shows.
 */
using Android.Content;
using Android.Graphics.Drawables;
using BrideLor;
using BrideLor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(SearchEntry), typeof(SearchEntryRenderer))]
namespace BrideLor.Droid
{
    public class SearchEntryRenderer : EntryRenderer
    {
        public SearchEntryRenderer(Context context):base(context)
        {            
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // Nothing can be styled until the native control exists.
            if (Control == null)
            {
                return;
            }

            Control.Background = new ColorDrawable(Color.Transparent);
        }
    }
}
