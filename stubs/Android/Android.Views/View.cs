// Stand-in for Android.Views.View and ViewGroup: a view keeps its properties and children; nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
  public class View : Java.Lang.Object
  {
    public View(Context context)
    {
      Context = context;
    }

    public View(Context context, IAttributeSet attrs) : this(context)
    {
    }

    public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
    {
    }

    protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public Context Context { get; }

    /// <summary>
    /// Starts at 0 here, while Android starts views at View.NoId (-1), so here FindViewById(0)
    /// finds any view never given an id.
    /// </summary>
    public int Id { get; set; }

    public virtual ViewStates Visibility { get; set; } = ViewStates.Visible;

    public bool Focusable { get; set; } = true;

    public bool FocusableInTouchMode { get; set; }

    public bool Clickable { get; set; }

    public bool IsFocused { get; private set; }

    public TextAlignment TextAlignment { get; set; }

    public Drawable Background { get; set; }

    public int PaddingLeft { get; private set; }

    public int PaddingTop { get; private set; }

    public int PaddingRight { get; private set; }

    public int PaddingBottom { get; private set; }

    public ViewGroup Parent { get; internal set; }

    public Animation Animation { get; private set; }

    public event EventHandler Click;

    public void SetBackground(Drawable background) => Background = background;

    /// <summary>
    /// No resource is loaded: the background is just cleared.
    /// </summary>
    public virtual void SetBackgroundResource(int resid) => Background = null;

    public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

    public virtual void SetPadding(int left, int top, int right, int bottom)
    {
      PaddingLeft = left;
      PaddingTop = top;
      PaddingRight = right;
      PaddingBottom = bottom;
    }

    public void StartAnimation(Animation animation) => Animation = animation;

    /// <summary>
    /// Focus is granted even to a view that is not focusable, and no other view loses it; Android
    /// returns false for an unfocusable view and moves focus off the view that held it.
    /// </summary>
    public bool RequestFocus()
    {
      IsFocused = true;
      return true;
    }

    public void ClearFocus() => IsFocused = false;

    public virtual T FindViewById<T>(int id) where T : View => Id == id ? this as T : null;

    public virtual void Draw(Canvas canvas)
    {
      OnDraw(canvas);
    }

    protected virtual void OnDraw(Canvas canvas)
    {
    }

    protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
    {
    }

    public interface IOnClickListener : IJavaObject
    {
      void OnClick(View v);
    }

    public interface IOnTouchListener : IJavaObject
    {
      bool OnTouch(View v, MotionEvent e);
    }
  }

  public class ViewGroup : View
  {
    readonly List<View> children = new List<View>();

    public ViewGroup(Context context) : base(context)
    {
    }

    public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public virtual void AddView(View child)
    {
      // Android throws when the child already has a parent; here the child is silently moved from
      // its old parent.
      child.Parent?.RemoveView(child);
      children.Add(child);
      child.Parent = this;
    }

    public virtual void RemoveView(View child)
    {
      if (children.Remove(child))
        child.Parent = null;
    }

    public override T FindViewById<T>(int id)
    {
      var found = base.FindViewById<T>(id);
      foreach (var child in children)
        found ??= child.FindViewById<T>(id);
      return found;
    }
  }

  public class SurfaceView : View
  {
    public SurfaceView(Context context) : base(context)
    {
    }

    public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected SurfaceView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }
  }

  public class MotionEvent : Java.Lang.Object
  {
    public MotionEvent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }
  }

  public class LayoutInflater : Java.Lang.Object
  {
    public LayoutInflater(Context context)
    {
      Context = context;
    }

    public Context Context { get; }

    // Layout files are not read here: a layout becomes a frame that makes each view asked for by id.
    public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
    {
      var view = new InflatedLayout(Context);
      // Android's Inflate returns root, not the new view, when it attaches to it.
      if (root != null && attachToRoot)
        root.AddView(view);
      return view;
    }
  }

  // A layout whose file is not read: a view asked for by id is made, of the type asked, on first request.
  public class InflatedLayout : Android.Widget.FrameLayout
  {
    public InflatedLayout(Context context) : base(context)
    {
    }

    public override T FindViewById<T>(int id)
    {
      var found = base.FindViewById<T>(id);
      if (found == null && typeof(T).GetConstructor(new[] { typeof(Context) }) != null)
      {
        found = (T)Activator.CreateInstance(typeof(T), Context);
        found.Id = id;
        AddView(found);
      }
      return found;
    }
  }

  public enum ViewStates
  {
    Visible = 0,
    Invisible = 4,
    Gone = 8,
  }

  public enum TextAlignment
  {
    Inherit = 0,
    Gravity = 1,
    TextStart = 2,
    TextEnd = 3,
    Center = 4,
    ViewStart = 5,
    ViewEnd = 6,
  }

  [Flags]
  public enum GravityFlags
  {
    NoGravity = 0,
    CenterHorizontal = 1,
    Left = 3,
    Right = 5,
    CenterVertical = 16,
    Top = 48,
    Bottom = 80,
    Center = 17,
    Start = 8388611,
    End = 8388613,
  }
}
