/*
 * Android renderer for ExtendedEditor that makes the native text box transparent, limits it to
 * five lines and can draw a black outline with rounded corners. The outline is applied when the
 * element is attached with HasRoundedCorner set. It is toggled whenever that property changes
 * later, and turning it off assigns originalBackground to the control.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using BrideLor;
using BrideLor.Droid;
using BrideLor.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ExtendedEditor), typeof(ExtendedEditorRenderer))]
namespace BrideLor.Droid.Renderers
{
    public class ExtendedEditorRenderer : EditorRenderer
    {
        private Drawable originalBackground;

        public ExtendedEditorRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            // The native control may be absent, and then none of the styling is applied.
            if(Control != null)
            {
                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
                // The five-line limit is set on the native control and is not exposed on the Forms
                // element.
                Control.SetMaxLines(5);
                if (e.NewElement is ExtendedEditor editor && editor.HasRoundedCorner)
                {
                    ApplyBorder();
                }
                
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender,e);

            // The cast relies on this renderer being registered only for ExtendedEditor.
            var element = (ExtendedEditor)Element;

            if (ExtendedEditor.HasRoundedCornerProperty.PropertyName == e.PropertyName)
            {
                if (element.HasRoundedCorner)
                {
                    ApplyBorder();
                }
                else
                {
                    this.Control.Background = originalBackground;
                }
            }
        }

        /// <summary>
        /// Builds a fresh drawable on each call. GradientDrawable takes its radius and stroke width
        /// in pixels, so 10 and 2 do not scale with screen density. Assigning it replaces the
        /// transparent background set earlier.
        /// </summary>
        private void ApplyBorder()
        {
            GradientDrawable shape = new GradientDrawable();
            shape.SetCornerRadius(10);
            shape.SetStroke(2, Xamarin.Forms.Color.Black.ToAndroid());
            this.Control.Background = shape;
        }
    }
}
