/*
 * Android effect that draws an entry's underline as a stroked GradientDrawable background, picked
 * from the color set through LineColorBehavior and from focus. OnAttached keeps the native
 * EditText. OnElementPropertyChanged sends line-color changes to UpdateLineColor and focus changes
 * to UpdateBlueLineColor, and each of them replaces the whole background. Red wins over focus:
 * while red is set, focus changes leave the thick red line in place.
 */
using Android.Graphics.Drawables;
using BrideLor.Droid.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AColor = Android.Graphics.Color;

[assembly: ResolutionGroupName (nameof (BrideLor))]
[assembly: ExportEffect (typeof (EntryLineColorEffect), nameof (EntryLineColorEffect))]
namespace BrideLor.Droid.Effects
{
    public class EntryLineColorEffect : PlatformEffect
    {
        private Android.Widget.EditText control;
        /// <summary>
        /// Cached native red that UpdateBlueLineColor compares against to detect the error state;
        /// it matches the value UpdateLineColor checks for.
        /// </summary>
        private AColor _redColor = AppConstants.ColorRed2.ToAndroid();

        protected override void OnAttached()
        {
            try
            {
                // If the control is not an EditText the field stays null, so both update methods
                // then do nothing.
                control = Control as Android.Widget.EditText;
                UpdateLineColor();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("Cannot set property on attached control. Error: {0}", ex.Message);
            }
        }

        protected override void OnDetached()
        {
           control = null;
        }

        protected override void OnElementPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == LineColorBehavior.LineColorProperty.PropertyName)
            {
                UpdateLineColor();
            }
            else if (args.PropertyName == nameof(VisualElement.IsFocused))
            {
                UpdateBlueLineColor();
            }
        }

        private void UpdateLineColor()
        {
            try
            {
                if (control != null)
                {
                    GradientDrawable shape = new GradientDrawable();

                    // Only the red value keeps its own color, at width 5; any other line color
                    // draws the gray resting line at width 2, whatever the focus state.
                    if (LineColorBehavior.GetLineColor(Element).ToAndroid().Equals(AppConstants.ColorRed2.ToAndroid()))
                        shape.SetStroke(5, LineColorBehavior.GetLineColor(Element).ToAndroid());
                    else
                        shape.SetStroke(2, AppConstants.ColorGray5.ToAndroid());

                    Control.SetBackground(shape);
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        private void UpdateBlueLineColor()
        {
            try
            {
                if (control != null)
                {
                    // Returning here keeps a red error line from being replaced by blue or gray
                    // when focus moves.
                    if (LineColorBehavior.GetLineColor(Element).ToAndroid() == _redColor) return;

                    if (control.IsFocused)
                    {
                        GradientDrawable shape = new GradientDrawable();
                        shape.SetStroke(5, AppConstants.ColorBlue2.ToAndroid());
                        Control.SetBackground(shape);
                    }
                    else
                    {
                        GradientDrawable shape = new GradientDrawable();
                        shape.SetStroke(2, AppConstants.ColorGray5.ToAndroid());
                        Control.SetBackground(shape);
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }
    }
}
