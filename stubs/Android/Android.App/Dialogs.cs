// Stand-in for Android.App dialogs (Dialog, DialogFragment, TimePickerDialog): they keep their state; nothing is shown on a screen.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
  public enum DialogFragmentStyle
  {
    Normal = 0,
    NoTitle = 1,
    NoFrame = 2,
    NoInput = 3,
  }

  public class Dialog : Java.Lang.Object
  {
    public Dialog(Context context)
    {
      Context = context;
    }

    public Context Context { get; }

    public bool IsShowing { get; private set; }

    public int TitleId { get; private set; }

    public Message DismissMessage { get; private set; }

    public virtual void SetTitle(int titleId) => TitleId = titleId;

    public virtual void SetDismissMessage(Message msg) => DismissMessage = msg;

    public virtual void Show() => IsShowing = true;

    public virtual void Dismiss() => IsShowing = false;
  }

  public class AlertDialog : Dialog
  {
    public AlertDialog(Context context) : base(context)
    {
    }
  }

  public class DialogFragment : Fragment
  {
    public Dialog Dialog { get; private set; }

    public bool RetainInstance { get; set; }

    public DialogFragmentStyle Style { get; private set; }

    public int Theme { get; private set; }

    public string Tag { get; private set; }

    public void SetStyle(DialogFragmentStyle style, int theme)
    {
      Style = style;
      Theme = theme;
    }

    // Added to the manager under its tag, then created, shown and resumed as Android does.
    public virtual void Show(FragmentManager manager, string tag)
    {
      Tag = tag;
      Activity = manager.Owner;
      // Unlike Android, where Show only commits a transaction and the lifecycle runs later, these
      // calls run before Show returns. The view from OnCreateView is dropped, and a null tag is
      // stored under the empty string.
      manager.Fragments[tag ?? string.Empty] = this;
      OnCreate(null);
      Dialog = new Dialog(Activity);
      OnCreateView(new LayoutInflater(Activity), null, null);
      Dialog.Show();
      OnResume();
    }

    public virtual void Dismiss()
    {
      Dialog?.Dismiss();
      Activity?.FragmentManager.BeginTransaction().Remove(this).Commit();
    }

    public virtual void OnCreate(Bundle savedInstanceState)
    {
    }

    public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

    public virtual void OnSaveInstanceState(Bundle outState)
    {
    }

    public virtual void OnResume()
    {
    }

    public virtual void OnPause()
    {
    }

    public virtual void OnDestroyView()
    {
    }
  }

  public class TimePickerDialog : AlertDialog
  {
    public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView)
      : this(context, 0, callBack, hourOfDay, minute, is24HourView)
    {
    }

    /// <summary>
    /// themeResId is ignored here; Android applies it to the dialog.
    /// </summary>
    public TimePickerDialog(Context context, int themeResId, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView)
      : base(context)
    {
      TimeSet = callBack;
      HourOfDay = hourOfDay;
      Minute = minute;
      Is24HourView = is24HourView;
    }

    public int HourOfDay { get; private set; }

    public int Minute { get; private set; }

    public bool Is24HourView { get; }

    // The handler the dialog calls when the user sets a time.
    public EventHandler<TimeSetEventArgs> TimeSet { get; }

    public virtual void UpdateTime(int hourOfDay, int minuteOfHour)
    {
      HourOfDay = hourOfDay;
      Minute = minuteOfHour;
    }

    public class TimeSetEventArgs : EventArgs
    {
      public TimeSetEventArgs(int hourOfDay, int minute)
      {
        HourOfDay = hourOfDay;
        Minute = minute;
      }

      public int HourOfDay { get; }

      public int Minute { get; }
    }
  }
}
