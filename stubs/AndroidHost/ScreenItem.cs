// The start program's view of one thing on the phone's screen: the line it prints and what a command acts on.
using System.Collections.Generic;
using Xamarin.Forms;

namespace AndroidHost
{
  public enum ItemKind
  {
    Text,
    Tappable,
    Button,
    Field,
    Picker,
    Switch,
    Date,
    Time,
    Row,
    Menu,
  }

  public class ScreenItem
  {
    public ScreenItem(ItemKind kind, string line, BindableObject element, params string[] keys)
    {
      Kind = kind;
      Line = line;
      Element = element;
      foreach (var key in keys)
        if (!string.IsNullOrWhiteSpace(key))
          Keys.Add(key);
    }

    public ItemKind Kind { get; }

    /// <summary>The printed line; null for parts of a list row, which print within the row.</summary>
    public string Line { get; set; }

    public BindableObject Element { get; }

    /// <summary>What a command may name it by: its text, placeholder, title, AutomationId or x:Name.</summary>
    public List<string> Keys { get; } = new List<string>();

    /// <summary>The list row it is part of, and the row's list and position.</summary>
    public ScreenItem Row { get; set; }

    public Element List { get; set; }

    public object RowItem { get; set; }

    public int Group { get; set; } = -1;

    public int Index { get; set; }
  }
}
