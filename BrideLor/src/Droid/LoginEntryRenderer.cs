/*
 * Styles LoginEntry controls with the "Book" font, extra left padding and vertical centering. It
 * also gives them a rounded GradientDrawable border that turns ColorBlue2 while focused and
 * transparent when focus leaves.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using BrideLor;
using BrideLor.Droid;
using Xamarin.Forms.Platform.Android;
using EntryRenderer = Xamarin.Forms.Platform.Android.EntryRenderer;

[assembly: Xamarin.Forms.ExportRenderer(typeof(LoginEntry), typeof(LoginEntryRenderer))]
namespace BrideLor.Droid
{
    public class LoginEntryRenderer : EntryRenderer
    {
        public LoginEntryRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
		{
			base.OnElementChanged(e);
		
			if (Control != null)
			{
                // The later SetBackground call replaces this drawable with gd.
                Control.SetBackgroundResource(Resource.Drawable.entry);
                // Only the left padding changes, to 20 pixels; the other sides keep their current
                // values.
                Control.SetPadding(20, Control.PaddingTop, Control.PaddingRight, Control.PaddingBottom);
                Control.Gravity = GravityFlags.CenterVertical;
                Control.Typeface = MainActivity.ComponentFont("Book");

                // The stroke starts at 5 pixels wide and transparent, with a corner radius of 3,
                // so an unfocused entry shows no visible border.
                GradientDrawable gd = new GradientDrawable();
                gd.SetShape(ShapeType.Rectangle);
                gd.SetStroke(5, Android.Graphics.Color.Transparent);
                gd.SetCornerRadius(3f);

                if (e.NewElement != null)
                {
                    // Both handlers capture the same gd, so changing its stroke updates the border
                    // already set as the background. An entry with StyleId "NoBorder" keeps the
                    // transparent stroke when focused.
                    e.NewElement.Unfocused += (object sender, Xamarin.Forms.FocusEventArgs evt) =>
                    {
                        gd.SetStroke(5, Android.Graphics.Color.Transparent);
                    };

                    e.NewElement.Focused += (object sender, Xamarin.Forms.FocusEventArgs evt) => 
                    {
                        if(e.NewElement.StyleId != "NoBorder")
                        {
                            gd.SetStroke(5, AppConstants.ColorBlue2.ToAndroid());
                        }
                    };
                }

                Control.SetBackground(gd);
            }
		}
	}
}
