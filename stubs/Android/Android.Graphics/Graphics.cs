// Stand-in for Android.Graphics drawing types (Canvas, Path, RectF, ColorFilter, Typeface): plain values, no drawing.
using System;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics
{
  public class Canvas : Java.Lang.Object
  {
    int saveCount;

    public Canvas()
    {
    }

    public Canvas(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public virtual int Save() => ++saveCount;

    public virtual void Restore()
    {
      if (saveCount > 0)
        saveCount--;
    }

    /// <summary>
    /// Always true here; Android returns false when the resulting clip is empty.
    /// </summary>
    public virtual bool ClipPath(Path path) => true;
  }

  public class ColorFilter : Java.Lang.Object
  {
    public ColorFilter()
    {
    }

    public ColorFilter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }
  }

  public class RectF : Java.Lang.Object
  {
    public RectF()
    {
    }

    public RectF(float left, float top, float right, float bottom)
    {
      Left = left;
      Top = top;
      Right = right;
      Bottom = bottom;
    }

    public float Left { get; set; }

    public float Top { get; set; }

    public float Right { get; set; }

    public float Bottom { get; set; }
  }

  public class Path : Java.Lang.Object
  {
    public bool IsEmpty { get; private set; } = true;

    public virtual void Reset()
    {
      IsEmpty = true;
    }

    /// <summary>
    /// Only emptiness is tracked; the rectangle, radii and direction are ignored.
    /// </summary>
    public virtual void AddRoundRect(RectF rect, float rx, float ry, Direction dir)
    {
      IsEmpty = false;
    }

    public virtual void Close()
    {
    }

    public sealed class Direction : Java.Lang.Object
    {
      public static readonly Direction Cw = new Direction();

      public static readonly Direction Ccw = new Direction();
    }
  }

  public class Typeface : Java.Lang.Object
  {
    Typeface(string name)
    {
      Name = name;
    }

    public string Name { get; }

    // The font file is not read: the typeface is known by its asset path.
    public static Typeface CreateFromAsset(AssetManager mgr, string path) => new Typeface(path);
  }
}
