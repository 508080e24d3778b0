/*
 * Styles every Xamarin.Forms Picker on Android. After the base renderer creates the native
 * control, it applies the "Book" font, centered text and a spinner background, then picks the text
 * size and colors by the element's StyleId. Any exception during setup is reported to Logger
 * instead of propagating.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using BrideLor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;

#pragma warning disable CS0618 // Type or member is obsolete
[assembly: ExportRenderer(typeof(Picker), typeof(CustomPickerRenderer))]
#pragma warning restore CS0618 // Type or member is obsolete

namespace BrideLor.Droid
{
    public class CustomPickerRenderer : Xamarin.Forms.Platform.Android.AppCompat.PickerRenderer
    {
        public CustomPickerRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
			try
			{
	            base.OnElementChanged(e);
	            // Styling runs only when a new element is attached; a detach (NewElement null)
	            // leaves the control untouched.
	            if (e.NewElement != null)
	            {
	                var formsElement = e.NewElement;

	                Control.Typeface = MainActivity.ComponentFont("Book");
	                Control.TextAlignment = Android.Views.TextAlignment.Center;

	                // The literal is the receiver of Equals, so a null StyleId falls through to
	                // the default branch instead of throwing.
	                if ("pickerPolicies".Equals(formsElement.StyleId))
	                {
	                    // The Forms background is cleared so the SpinnerBackground2 drawable shows
	                    // through; the two named pickers differ only in text size (15 vs 14).
	                    formsElement.BackgroundColor = Xamarin.Forms.Color.Transparent;
	                    Control.TextSize = 15f;
	                    Control.SetTextColor(Android.Graphics.Color.White);
	                    Control.SetBackgroundResource(Resource.Drawable.SpinnerBackground2);
	                }
	                else if ("SortOrderPicker".Equals(formsElement.StyleId))
	                {
	                    formsElement.BackgroundColor = Xamarin.Forms.Color.Transparent;
	                    Control.TextSize = 14f;
	                    Control.SetTextColor(Android.Graphics.Color.White);
	                    Control.SetBackgroundResource(Resource.Drawable.SpinnerBackground2);
	                }
					else
					{
	                    Control.TextSize = 17f;
	                    Control.SetBackgroundResource(Resource.Drawable.SpinnerBackground2);
					}
				}

            }
			catch (Exception ex)
			{
				Logger.ReportException(ex);
			}
        }
    }
}
