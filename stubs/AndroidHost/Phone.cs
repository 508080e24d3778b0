// The start program's phone: starts the Android head as Android would, shows the current page as text and runs tap/type/back/push commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Runtime;
using BrideLor.Droid;
using Firebase.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
  public class Phone
  {
    readonly List<object> dialogs = new List<object>();
    int shownUris;
    int shownIntents;
    int shownShares;
    DateTime lastTap;

    public MainApplication Application { get; private set; }

    public MainActivity Activity { get; private set; }

    /// <summary>The app counts as idle once no work has arrived for this long.</summary>
    public TimeSpan Quiet { get; set; } = TimeSpan.FromMilliseconds(300);

    /// <summary>The longest a command waits for the app to become idle.</summary>
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(20);

    /// <summary>Creates the application and the main activity and runs them as Android does at launch.</summary>
    public void Start()
    {
      HttpTracker.Start();
      MessagingCenter.Unsubscribe<Page, AlertArguments>(this, "Xamarin.SendAlert");
      MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, "Xamarin.ShowActionSheet");
      MessagingCenter.Subscribe<Page, AlertArguments>(this, "Xamarin.SendAlert", (page, alert) => Open(alert));
      MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, "Xamarin.ShowActionSheet", (page, sheet) => Open(sheet));
      lock (AndroidPlatformServices.OpenedUris)
        shownUris = AndroidPlatformServices.OpenedUris.Count;
      shownIntents = Android.Content.Context.StartedActivities.Count;
      lock (Xamarin.Essentials.Share.Requests)
        shownShares = Xamarin.Essentials.Share.Requests.Count;

      MainThread.Invoke(() => {
        Application = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        Application.OnCreate();
      });
      Activity = new MainActivity();
      MainThread.Invoke(() => Lifecycle("OnCreate", new[] { typeof(Android.OS.Bundle) }, (object)null));
      MainThread.Invoke(() => Lifecycle("OnStart", Type.EmptyTypes));
      MainThread.Invoke(() => Lifecycle("OnResume", Type.EmptyTypes));
      WaitIdle();
    }

    /// <summary>Runs one command (tap TEXT, type FIELD TEXT, back, scroll, push TYPE: MESSAGE), waits until the app is idle and returns the new screen.</summary>
    public string Run(string command)
    {
      string error = null;
      try
      {
        MainThread.Invoke(() => error = Execute(command.Trim()));
      }
      catch (Exception e)
      {
        error = $"! {command}: {Describe(e)}";
        Console.Error.WriteLine(e);
      }

      WaitIdle();
      var screen = Screen();
      return error == null ? screen : error + Environment.NewLine + screen;
    }

    /// <summary>The open dialogs, then the shown pages as text, then what happened since the last look (opened links, started activities, shared files, crashes).</summary>
    public string Screen()
    {
      var text = new StringBuilder();
      lock (dialogs)
        foreach (var dialog in dialogs)
          text.AppendLine(DialogLine(dialog));

      if (Activity == null || Activity.IsFinishing)
        text.AppendLine("(the activity is finished)");
      else if (Xamarin.Forms.Application.Current?.MainPage == null)
        text.AppendLine("(no page)");
      else
        foreach (var item in ScreenReader.Read().Where(i => i.Line != null))
          text.AppendLine(item.Line);

      lock (AndroidPlatformServices.OpenedUris)
        for (; shownUris < AndroidPlatformServices.OpenedUris.Count; shownUris++)
          text.AppendLine($"[OPENED {AndroidPlatformServices.OpenedUris[shownUris]}]");
      for (; shownIntents < Android.Content.Context.StartedActivities.Count; shownIntents++)
      {
        // A link the head hands to another app (an ACTION_VIEW intent) opens like Device.OpenUri.
        var intent = Android.Content.Context.StartedActivities[shownIntents];
        if (intent.Action == Android.Content.Intent.ActionView && intent.Data != null)
          text.AppendLine($"[OPENED {intent.Data}]");
        else
          text.AppendLine($"[STARTED {intent.Action ?? intent.Component?.Name} {intent.Data}]".Replace(" ]", "]"));
      }
      lock (Xamarin.Essentials.Share.Requests)
        for (; shownShares < Xamarin.Essentials.Share.Requests.Count; shownShares++)
          text.AppendLine($"[SHARED {Xamarin.Essentials.Share.Requests[shownShares].Title}: {Xamarin.Essentials.Share.Requests[shownShares].File?.FullPath}]");
      foreach (var error in MainThread.TakeErrors())
      {
        text.AppendLine($"! crash: {Describe(error)}");
        Console.Error.WriteLine(error);
      }
      return text.ToString().TrimEnd();
    }

    /// <summary>Runs the main-thread queue until nothing has arrived for a while and no HTTP call is out, or the timeout passes.</summary>
    public void WaitIdle()
    {
      var watch = System.Diagnostics.Stopwatch.StartNew();
      var lastWork = TimeSpan.Zero;
      while (watch.Elapsed < Timeout)
      {
        if (MainThread.RunPending() > 0 || !MainThread.IsIdle || HttpTracker.Running > 0)
          lastWork = watch.Elapsed;
        else if (watch.Elapsed - lastWork >= Quiet)
          return;
        MainThread.WaitForWork(20);
      }
    }

    string Execute(string command)
    {
      var space = command.IndexOf(' ');
      var verb = (space < 0 ? command : command.Substring(0, space)).ToLowerInvariant();
      var rest = space < 0 ? "" : command.Substring(space + 1).Trim();
      switch (verb)
      {
        case "":
          return null;
        case "tap":
          Pace();
          return Tap(Unquote(rest));
        case "type":
          return TypeInto(rest);
        case "back":
          return Back();
        case "scroll":
          return Scroll();
        case "push":
          return Push(rest);
        default:
          return $"! unknown command \"{verb}\" (tap TEXT, type FIELD TEXT, back, scroll, push KEY=VALUE ...)";
      }
    }

    /// <summary>A person takes a moment between two taps; the app's tap lock refuses faster ones.</summary>
    void Pace()
    {
      var wait = lastTap + TimeSpan.FromSeconds(1.2) - DateTime.Now;
      if (wait > TimeSpan.Zero)
        System.Threading.Thread.Sleep(wait);
      lastTap = DateTime.Now;
    }

    string Tap(string target)
    {
      lock (dialogs)
        if (dialogs.Count > 0)
        {
          var dialog = dialogs[dialogs.Count - 1];
          if (!Answer(dialog, target))
            return $"! the dialog has no button \"{target}\"";
          dialogs.Remove(dialog);
          return null;
        }

      var items = ScreenReader.Read();
      // Texts and fields typed into (named also by the label before them) yield to a button, row or tappable of the same text.
      var passive = new[] { ItemKind.Text, ItemKind.Field, ItemKind.Picker, ItemKind.Date, ItemKind.Time };
      var item = Find(items, target, i => !passive.Contains(i.Kind) || i.Row != null || Tappable(i.Element as Element) != null);
      if (item == null)
        return $"! no element \"{target}\"";

      // A row part that takes taps itself (a button, a tap gesture on it or its layout in the cell) gets the tap, as on the phone.
      if (item.Kind == ItemKind.Row)
        item = items.FirstOrDefault(i => i.Row == item && i.Keys.Any(k => Same(k, target)) && (i.Element is Button || Tappable(i.Element as Element) != null)) ?? item;

      switch (item.Element)
      {
        case ToolbarItem toolbarItem:
          if (!toolbarItem.IsEnabled)
            return $"! \"{target}\" is disabled";
          ((IMenuItemController)toolbarItem).Activate();
          return null;
        case Button button:
          if (!button.IsEnabled)
            return $"! \"{target}\" is disabled";
          button.SendClicked();
          return null;
        case ImageButton imageButton:
          if (!imageButton.IsEnabled)
            return $"! \"{target}\" is disabled";
          ((IButtonController)imageButton).SendClicked();
          return null;
        case Switch toggle:
          toggle.IsToggled = !toggle.IsToggled;
          return null;
        case CheckBox check:
          check.IsChecked = !check.IsChecked;
          return null;
      }

      var tappable = Tappable(item.Element as Element);
      if (tappable != null)
      {
        foreach (var recognizer in tappable.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
          recognizer.SendTapped(tappable);
        return null;
      }

      var row = item.Kind == ItemKind.Row ? item : item.Row;
      if (row != null)
        return TapRow(row);
      return $"! \"{target}\" is not tappable";
    }

    /// <summary>Scrolls every shown list to its end: each of its rows appears (ListView.ItemAppearing).</summary>
    static string Scroll()
    {
      foreach (var list in ScreenReader.Read().Where(i => i.Kind == ItemKind.Row).Select(i => i.List).OfType<ListView>().Distinct().ToList())
        foreach (var cell in ((ITemplatedItemsView<Cell>)list).TemplatedItems.ToList())
          list.SendCellAppearing(cell);
      return null;
    }

    /// <summary>
    /// Hands a push message with the given data to the head's messaging service, as Firebase does (off the main
    /// thread), then taps the notification it shows: the single-top activity is paused and resumed with its intent.
    /// </summary>
    string Push(string rest)
    {
      var builder = new RemoteMessage.Builder("host");
      foreach (Match pair in Regex.Matches(rest, "([^\\s=]+)=(\"[^\"]*\"|\\S*)"))
        builder.AddData(pair.Groups[1].Value, Unquote(pair.Groups[2].Value));
      var manager = Android.App.NotificationManager.FromContext(Application);
      var shown = manager.ActiveNotifications.Values.ToList();
      Task.Run(() => new FirebaseNotificationService().OnMessageReceived(builder.Build())).Wait();

      var posted = manager.ActiveNotifications.FirstOrDefault(n => !shown.Contains(n.Value));
      if (posted.Value == null)
        return "! no notification was shown";
      if (posted.Value.AutoCancel)
        manager.Cancel(posted.Key);
      Lifecycle("OnPause", Type.EmptyTypes);
      Lifecycle("OnResume", Type.EmptyTypes);
      return $"[NOTIFICATION {posted.Value.ContentTitle}: {posted.Value.ContentText}]";
    }

    /// <summary>The element or its nearest parent (up to the page or list row) that has a tap gesture.</summary>
    static View Tappable(Element element)
    {
      for (var e = element; e != null && !(e is Page) && !(e is Cell) && !(e is ListView) && !(e is ItemsView); e = e.Parent)
        if (e is View view && ScreenReader.HasTap(view) && view.IsEnabled)
          return view;
      return null;
    }

    static string TapRow(ScreenItem row)
    {
      switch (row.List)
      {
        case ListView list:
          var cell = (Cell)row.Element;
          if (row.Group >= 0)
            ((IListViewController)list).NotifyRowTapped(row.Group, row.Index, cell);
          else
            ((IListViewController)list).NotifyRowTapped(row.Index, cell);
          return null;
        case SelectableItemsView selectable when selectable.SelectionMode != SelectionMode.None:
          selectable.SelectedItem = row.RowItem;
          return null;
        case TableView _:
          if (row.Element is Cell tableCell)
            typeof(Cell).GetMethod("OnTapped", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(tableCell, null);
          return null;
        default:
          return "! the row is not tappable";
      }
    }

    string TypeInto(string rest)
    {
      var items = ScreenReader.Read().Where(i => i.Kind == ItemKind.Field || i.Kind == ItemKind.Picker || i.Kind == ItemKind.Switch || i.Kind == ItemKind.Date || i.Kind == ItemKind.Time).ToList();
      ScreenItem field = null;
      string text = null;
      if (rest.StartsWith("\""))
      {
        var end = rest.IndexOf('"', 1);
        if (end > 0)
        {
          field = Find(items, rest.Substring(1, end - 1), null);
          text = rest.Substring(end + 1).Trim();
        }
      }
      else
      {
        // The field name may hold spaces: the longest leading words that name a field.
        var words = rest.Split(' ');
        for (var n = words.Length; n >= 1 && field == null; n--)
        {
          field = Find(items, string.Join(" ", words.Take(n)), null, exactOnly: true);
          text = string.Join(" ", words.Skip(n));
        }

        if (field == null && words.Length > 0)
        {
          field = Find(items, words[0], null);
          text = string.Join(" ", words.Skip(1));
        }
      }

      if (field == null)
        return $"! no field \"{rest}\"";
      text = Unquote(text ?? "");

      switch (field.Element)
      {
        case InputView input:
          // A person's typing focuses the field and leaves it, as the app's Unfocused handlers expect.
          input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
          input.Text = text;
          input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
          return null;
        case EntryCell entryCell:
          entryCell.Text = text;
          return null;
        case Picker picker:
          var index = IndexOf(picker.Items, text);
          if (index < 0)
            return $"! \"{text}\" is not among {string.Join(", ", picker.Items)}";
          picker.SelectedIndex = index;
          return null;
        case Switch toggle:
          toggle.IsToggled = IsOn(text);
          return null;
        case SwitchCell switchCell:
          switchCell.On = IsOn(text);
          return null;
        case CheckBox check:
          check.IsChecked = IsOn(text);
          return null;
        case DatePicker _:
        case Telerik.XamarinForms.Input.RadCalendar _:
          if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) && !DateTime.TryParse(text, out date))
            return $"! \"{text}\" is not a date";
          // The picker's dialog: it opens focused and closes (unfocused) once a date is chosen.
          if (field.Element is DatePicker datePicker)
            PickInDialog(datePicker, () => datePicker.Date = date.Date);
          else
            // A tap on a day cell of the calendar.
            ((Telerik.XamarinForms.Input.RadCalendar)field.Element).SelectedDate = date.Date;
          return null;
        case TimePicker timePicker:
          if (!TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out var time))
          {
            if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var clock))
              return $"! \"{text}\" is not a time";
            time = clock.TimeOfDay;
          }
          PickInDialog(timePicker, () => timePicker.Time = time);
          return null;
        default:
          return $"! \"{rest}\" cannot be typed into";
      }
    }

    static readonly BindablePropertyKey isFocusedKey = (BindablePropertyKey)typeof(VisualElement).GetField("IsFocusedPropertyKey", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);

    static void PickInDialog(VisualElement picker, Action choose)
    {
      ((IVisualElementController)picker).SetValueFromRenderer(isFocusedKey, true);
      choose();
      ((IVisualElementController)picker).SetValueFromRenderer(isFocusedKey, false);
    }

    string Back()
    {
      lock (dialogs)
        if (dialogs.Count > 0)
        {
          // The back key cancels a dialog.
          var dialog = dialogs[dialogs.Count - 1];
          dialogs.Remove(dialog);
          if (dialog is AlertArguments alert)
            alert.SetResult(false);
          else if (dialog is ActionSheetArguments sheet)
            sheet.SetResult(sheet.Cancel);
          return null;
        }

      Activity.OnBackPressed();
      return null;
    }

    void Open(object dialog)
    {
      lock (dialogs)
        dialogs.Add(dialog);
    }

    static string DialogLine(object dialog)
    {
      switch (dialog)
      {
        case AlertArguments alert:
          return $"[ALERT {alert.Title}: {alert.Message}]" + (alert.Accept != null ? $" [{alert.Accept}]" : "") + (alert.Cancel != null ? $" [{alert.Cancel}]" : "");
        case ActionSheetArguments sheet:
          var buttons = (sheet.Buttons ?? new string[0]).Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null);
          return $"[SHEET {sheet.Title}]" + string.Concat(buttons.Select(b => $" [{b}]"));
        default:
          return "";
      }
    }

    static bool Answer(object dialog, string button)
    {
      switch (dialog)
      {
        case AlertArguments alert:
          if (Same(alert.Accept, button))
            alert.SetResult(true);
          else if (Same(alert.Cancel, button))
            alert.SetResult(false);
          else
            return false;
          return true;
        case ActionSheetArguments sheet:
          var chosen = (sheet.Buttons ?? new string[0]).Concat(new[] { sheet.Destruction, sheet.Cancel }).FirstOrDefault(b => Same(b, button));
          if (chosen == null)
            return false;
          sheet.SetResult(chosen);
          return true;
        default:
          return false;
      }
    }

    /// <summary>The first item named exactly (ignoring case), else the first whose name starts with or contains the text.</summary>
    static ScreenItem Find(List<ScreenItem> items, string name, Func<ScreenItem, bool> preferred, bool exactOnly = false)
    {
      var candidates = preferred == null ? items : items.Where(preferred).Concat(items.Where(i => !preferred(i))).ToList();
      var found = candidates.FirstOrDefault(i => i.Keys.Any(k => Same(k, name)));
      if (found != null || exactOnly || string.IsNullOrWhiteSpace(name))
        return found;
      return candidates.FirstOrDefault(i => i.Keys.Any(k => k.StartsWith(name.Trim(), StringComparison.OrdinalIgnoreCase)))
          ?? candidates.FirstOrDefault(i => i.Keys.Any(k => k.IndexOf(name.Trim(), StringComparison.OrdinalIgnoreCase) >= 0));
    }

    static bool Same(string a, string b) => a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

    static int IndexOf(IList<string> options, string text)
    {
      for (var i = 0; i < options.Count; i++)
        if (Same(options[i], text))
          return i;
      for (var i = 0; i < options.Count; i++)
        if (options[i] != null && options[i].IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
          return i;
      return -1;
    }

    static bool IsOn(string text) => new[] { "on", "true", "yes", "1", "checked" }.Contains(text.Trim().ToLowerInvariant());

    static string Unquote(string text) => text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\"") ? text.Substring(1, text.Length - 2) : text;

    static string Describe(Exception e)
    {
      while (e is TargetInvocationException && e.InnerException != null)
        e = e.InnerException;
      return $"{e.GetType().Name}: {e.Message}";
    }

    void Lifecycle(string method, Type[] parameters, params object[] arguments)
    {
      // Android calls the protected lifecycle methods; so does the phone.
      var info = typeof(Android.App.Activity).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, parameters, null);
      try
      {
        info.Invoke(Activity, arguments.Length == 0 ? null : arguments);
      }
      catch (TargetInvocationException e) when (e.InnerException != null)
      {
        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
      }
    }
  }
}
