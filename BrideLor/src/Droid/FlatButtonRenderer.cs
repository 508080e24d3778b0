/*
 * Registers this renderer for every Xamarin.Forms Button on Android; its overrides only call the
 * ButtonRenderer base, so buttons draw and update as the default renderer does.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using BrideLor.Droid;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.App;
using BrideLor;

[assembly: ExportRenderer(typeof(Button), typeof(FlatButtonRenderer))]
namespace BrideLor.Droid
{
    public class FlatButtonRenderer : ButtonRenderer
    {
        public FlatButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
        }
    }
}
