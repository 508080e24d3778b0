// Stand-in for Android.Widget views (TextView, EditText, Button, CompoundButton, RadioButton, ImageView, ImageButton,
// FrameLayout, AdapterView, Toast): they keep their text and state; nothing is drawn.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
  public class TextView : View
  {
    string text = string.Empty;

    public TextView(Context context) : base(context)
    {
    }

    public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public virtual string Text
    {
      get => text;
      set
      {
        var old = text;
        text = value ?? string.Empty;
        if (old != text)
          TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(text));
      }
    }

    public Typeface Typeface { get; set; }

    public float TextSize { get; set; } = 14f;

    public Color CurrentTextColor { get; private set; } = Color.Black;

    public GravityFlags Gravity { get; set; }

    public int MaxLines { get; private set; } = int.MaxValue;

    public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

    public virtual void SetTextColor(Color color) => CurrentTextColor = color;

    public virtual void SetMaxLines(int maxLines) => MaxLines = maxLines;
  }

  public class EditText : TextView
  {
    public EditText(Context context) : base(context)
    {
      Focusable = true;
      FocusableInTouchMode = true;
    }

    /// <summary>
    /// Unlike the one-argument constructor, this leaves FocusableInTouchMode false, while an
    /// Android EditText is focusable in touch mode however it is made.
    /// </summary>
    public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }
  }

  public class Button : TextView
  {
    public Button(Context context) : base(context)
    {
      Clickable = true;
    }

    /// <summary>
    /// Clickable stays false here, while an Android Button is clickable whichever constructor made
    /// it.
    /// </summary>
    public Button(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }
  }

  public class CompoundButton : Button
  {
    bool isChecked;

    public CompoundButton(Context context) : base(context)
    {
    }

    protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public virtual bool Checked
    {
      get => isChecked;
      set
      {
        if (isChecked == value)
          return;
        isChecked = value;
        CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
      }
    }

    public ColorStateList ButtonTintList { get; set; }

    public event EventHandler<CheckedChangeEventArgs> CheckedChange;

    public class CheckedChangeEventArgs : EventArgs
    {
      public CheckedChangeEventArgs(bool isChecked)
      {
        IsChecked = isChecked;
      }

      public bool IsChecked { get; }
    }
  }

  public class RadioButton : CompoundButton
  {
    public RadioButton(Context context) : base(context)
    {
    }

    protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }
  }

  public class ImageView : View
  {
    public ImageView(Context context) : base(context)
    {
    }

    protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }
  }

  public class ImageButton : ImageView
  {
    public ImageButton(Context context) : base(context)
    {
      Clickable = true;
    }

    protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }
  }

  public class FrameLayout : ViewGroup
  {
    public FrameLayout(Context context) : base(context)
    {
    }

    public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }
  }

  public abstract class AdapterView : ViewGroup
  {
    protected AdapterView(Context context) : base(context)
    {
    }

    protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public interface IOnItemClickListener : IJavaObject
    {
      void OnItemClick(AdapterView parent, View view, int position, long id);
    }
  }

  public enum ToastLength
  {
    Short = 0,
    Long = 1,
  }

  public class Toast : Java.Lang.Object
  {
    public Toast(Context context)
    {
    }

    public Toast(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public string Text { get; private set; }

    public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text };

    /// <summary>
    /// Nothing is shown: the text goes to standard error, and the duration given to MakeText is
    /// dropped.
    /// </summary>
    public virtual void Show() => Console.Error.WriteLine($"Toast: {Text}");
  }
}
