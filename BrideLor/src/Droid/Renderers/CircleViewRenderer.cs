/*
 * Android renderer for CircleView that clips its drawing to a rounded rectangle. The corner radius
 * is converted from the element's CornerRadius when the element is attached. The clip path is
 * rebuilt from the view's size on every size change, and Draw clips the canvas to it around the
 * base drawing.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using BrideLor.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(BrideLor.CircleView), typeof(CircleViewRenderer))]
namespace BrideLor.Droid.Renderers
{
    public class CircleViewRenderer : BoxRenderer
    {
        private float _cornerRadius;
        private RectF _bounds;
        private Path _path;

        public CircleViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<BoxView> e)
        {
            base.OnElementChanged(e);
            if (Element == null)
            {
                return;
            }

            var circlevew = (CircleView)Element;
            // The radius is given in device-independent units and converted to pixels; for example
            // 20 at a density of 2 gives 40 pixels.
            _cornerRadius = TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)circlevew.CornerRadius, Context.Resources.DisplayMetrics);
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
                        
            // Bounds are replaced on the first call or when either dimension changes, and always
            // span the whole view from the origin.
            if ((w != oldw || h != oldh) || _bounds == null)
            {
                _bounds = new RectF(0, 0, w, h);
            }

            // The path is rebuilt on every call with the current radius and bounds.
            _path = new Path();
            _path.Reset();
            _path.AddRoundRect(_bounds, _cornerRadius, _cornerRadius, Path.Direction.Cw);
            _path.Close();
        }

        public override void Draw(Canvas canvas)
        {
            // Save and Restore limit the clip to this view's own drawing, so later drawing on the
            // same canvas is not clipped.
            canvas.Save();
            canvas.ClipPath(_path);
            base.Draw(canvas);
            canvas.Restore();
        }
    }
}
