// Stand-in for Android.Graphics.Drawables (Drawable, GradientDrawable, ColorDrawable): they keep what is set on them, no drawing.
using System;
using Android.Runtime;

namespace Android.Graphics.Drawables
{
  public enum ShapeType
  {
    Rectangle = 0,
    Oval = 1,
    Line = 2,
    Ring = 3,
  }

  public abstract class Drawable : Java.Lang.Object
  {
    protected Drawable()
    {
    }

    protected Drawable(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public abstract int Opacity { get; }

    public abstract void Draw(Canvas canvas);

    public abstract void SetAlpha(int alpha);

    public abstract void SetColorFilter(ColorFilter colorFilter);
  }

  public class GradientDrawable : Drawable
  {
    public GradientDrawable()
    {
    }

    public ShapeType Shape { get; private set; }

    public int StrokeWidth { get; private set; }

    public Color StrokeColor { get; private set; }

    public float CornerRadius { get; private set; }

    public Color Color { get; private set; }

    public override int Opacity => -3;

    public virtual void SetShape(ShapeType shape) => Shape = shape;

    public virtual void SetStroke(int width, Color color)
    {
      StrokeWidth = width;
      StrokeColor = color;
    }

    public virtual void SetStroke(int width, int color) => SetStroke(width, new Color(color));

    public virtual void SetCornerRadius(float radius) => CornerRadius = radius;

    public virtual void SetColor(int argb) => Color = new Color(argb);

    public override void Draw(Canvas canvas)
    {
    }

    /// <summary>
    /// The alpha is dropped here; Android's GradientDrawable applies it to its fill and stroke.
    /// </summary>
    public override void SetAlpha(int alpha)
    {
    }

    public override void SetColorFilter(ColorFilter colorFilter)
    {
    }
  }

  public class ColorDrawable : Drawable
  {
    public ColorDrawable()
    {
    }

    public ColorDrawable(Color color)
    {
      Color = color;
    }

    public Color Color { get; set; }

    /// <summary>
    /// Android reports a fully transparent colour apart from a partly transparent one; here both
    /// give the same value.
    /// </summary>
    public override int Opacity => Color.A == 255 ? -1 : -3;

    public override void Draw(Canvas canvas)
    {
    }

    public override void SetAlpha(int alpha)
    {
    }

    public override void SetColorFilter(ColorFilter colorFilter)
    {
    }
  }
}
