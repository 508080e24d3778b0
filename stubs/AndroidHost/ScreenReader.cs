// The start program's eyes: reads the pages on screen into lines (labels, fields, buttons, list rows, menu items).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
  public class ScreenReader
  {
    readonly List<ScreenItem> items = new List<ScreenItem>();
    string lastLabel;

    /// <summary>Reads the shown pages; headers are Text items whose element is the page.</summary>
    public static List<ScreenItem> Read()
    {
      var reader = new ScreenReader();
      var chain = ShownPages.Chain();
      foreach (var page in chain.Where(p => !(p is IPageContainer<Page>) && !(p is FlyoutPage)))
      {
        reader.items.Add(new ScreenItem(ItemKind.Text, $"== {page.GetType().Name}: {page.Title} ==", page));
        reader.Walk(page);
      }

      // The toolbar (menu items of the page and of the pages around it) shows under the first title.
      var toolbar = new List<ScreenItem>();
      foreach (var item in chain.SelectMany(p => p.ToolbarItems))
      {
        var text = !string.IsNullOrEmpty(item.Text) ? item.Text : NameOf(item) ?? SourceName(item.IconImageSource);
        toolbar.Add(new ScreenItem(ItemKind.Menu, $"[MENU {text}]{(item.IsEnabled ? "" : " (disabled)")}", item, text, item.AutomationId, NameOf(item)));
      }

      reader.items.InsertRange(Math.Min(1, reader.items.Count), toolbar);
      return reader.items;
    }

    void Walk(Element element)
    {
      if (element is VisualElement visual && !visual.IsVisible)
        return;

      switch (element)
      {
        case Label label:
          var text = label.FormattedText?.ToString() ?? label.Text;
          if (HasTap(label))
            Add(ItemKind.Tappable, $"[TAP {text}]", label, text);
          else if (!string.IsNullOrWhiteSpace(text))
          {
            Add(ItemKind.Text, text, label, text);
            lastLabel = text;
          }
          return;
        case Button button:
          Add(ItemKind.Button, $"[BUTTON {button.Text}]{Disabled(button)}", button, button.Text);
          return;
        case ImageButton imageButton:
          Add(ItemKind.Button, $"[BUTTON {NameOf(imageButton) ?? SourceName(imageButton.Source)}]{Disabled(imageButton)}", imageButton, SourceName(imageButton.Source));
          return;
        case Entry entry:
          var value = entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text;
          AddField(entry, entry.Placeholder, value);
          return;
        case Editor editor:
          AddField(editor, editor.Placeholder, editor.Text);
          return;
        case SearchBar searchBar:
          AddField(searchBar, searchBar.Placeholder, searchBar.Text);
          return;
        case Picker picker:
          var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";
          AddInput(ItemKind.Picker, "PICKER", picker, picker.Title, selected);
          return;
        case DatePicker datePicker:
          AddInput(ItemKind.Date, "DATE", datePicker, null, datePicker.Date.ToString(datePicker.Format ?? "d", CultureInfo.CurrentCulture));
          return;
        case Telerik.XamarinForms.Input.RadCalendar calendar:
          // The calendar stand-in draws no days; its selected day is read and typed like a date.
          AddInput(ItemKind.Date, "DATE", calendar, null, calendar.SelectedDate?.ToString("d", CultureInfo.CurrentCulture));
          return;
        case TimePicker timePicker:
          AddInput(ItemKind.Time, "TIME", timePicker, null, DateTime.Today.Add(timePicker.Time).ToString(timePicker.Format ?? "t", CultureInfo.CurrentCulture));
          return;
        case Switch toggle:
          AddInput(ItemKind.Switch, "SWITCH", toggle, null, toggle.IsToggled ? "on" : "off");
          return;
        case CheckBox check:
          AddInput(ItemKind.Switch, "CHECK", check, null, check.IsChecked ? "on" : "off");
          return;
        case ActivityIndicator indicator:
          if (indicator.IsRunning)
            Add(ItemKind.Text, "(busy)", indicator);
          return;
        case Image image:
          if (HasTap(image))
            Add(ItemKind.Tappable, $"[IMAGE {NameOf(image) ?? SourceName(image.Source)}]", image, SourceName(image.Source));
          return;
        case WebView web:
          // The app's CustomWebView names its page in Uri (its renderer loads it with headers).
          Add(ItemKind.Text, $"[WEB {(web.Source as UrlWebViewSource)?.Url ?? (web as BrideLor.CustomWebView)?.Uri ?? "html"}]", web);
          return;
        case OxyPlot.Xamarin.Forms.PlotView plot:
          // A pie chart shows its slices: label and value each.
          foreach (var pie in plot.Model?.Series.OfType<OxyPlot.Series.PieSeries>() ?? Enumerable.Empty<OxyPlot.Series.PieSeries>())
            Add(ItemKind.Text, "[CHART " + string.Join(", ", pie.Slices.Select(slice => $"{slice.Label} {slice.Value.ToString("0.##", CultureInfo.InvariantCulture)}")) + "]", plot);
          return;
        case ListView list:
          WalkList(list);
          return;
        case ItemsView itemsView:
          WalkItems(itemsView);
          return;
        case TableView table:
          WalkTable(table);
          return;
      }

      var children = ((IElementController)element).LogicalChildren;
      if (element is View view && HasTap(view))
      {
        // Image views of other packages (stand-ins) have a Source and no children.
        if (children.Count == 0 && SourceOf(view) != null)
        {
          Add(ItemKind.Tappable, $"[IMAGE {NameOf(view) ?? SourceOf(view)}]", view, SourceOf(view));
          return;
        }

        Add(ItemKind.Tappable, $"[TAP {FirstText(view) ?? NameOf(view) ?? SourceOf(view)}]", view, FirstText(view), SourceOf(view));
      }

      if (children.Count == 0 && element is View leaf)
      {
        // Views of other packages (stand-ins) that show a text.
        var textProperty = leaf.GetType().GetProperty("Text", typeof(string));
        var shown = textProperty?.GetValue(leaf) as string;
        if (!string.IsNullOrWhiteSpace(shown))
          Add(ItemKind.Text, shown, leaf, shown);
        return;
      }

      IEnumerable<Element> ordered = children;
      if (element is Grid)
        ordered = children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c)).ToList();
      foreach (var child in ordered.ToList())
        if (!(child is Page))
          Walk(child);
    }

    void WalkList(ListView list)
    {
      var controller = (IListViewController)list;
      if (controller.HeaderElement != null)
        Walk(controller.HeaderElement);

      var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
      if (list.IsGroupingEnabled)
      {
        for (var g = 0; g < templated.Count; g++)
        {
          var group = templated.GetGroup(g);
          if (group.HeaderContent != null)
            AddRow(list, group.HeaderContent, null, g, -1, true);
          for (var i = 0; i < group.Count; i++)
            AddRow(list, group[i], group[i].BindingContext, g, i, false);
        }
      }
      else
      {
        for (var i = 0; i < templated.Count; i++)
          AddRow(list, templated[i], templated[i].BindingContext, -1, i, false);
      }

      if (controller.FooterElement != null)
        Walk(controller.FooterElement);
    }

    void WalkItems(ItemsView itemsView)
    {
      var index = 0;
      foreach (var item in itemsView.ItemsSource ?? new object[0])
      {
        var template = itemsView.ItemTemplate;
        if (template is DataTemplateSelector selector)
          template = selector.SelectTemplate(item, itemsView);
        var content = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
        content.BindingContext = item;
        content.Parent = itemsView;
        AddRow(itemsView, content, item, -1, index++, false);
      }
    }

    void WalkTable(TableView table)
    {
      foreach (var section in table.Root)
      {
        if (!string.IsNullOrEmpty(section.Title))
          Add(ItemKind.Text, section.Title, table, section.Title);
        foreach (var cell in section)
          AddRow(table, cell, cell.BindingContext, -1, 0, false);
      }
    }

    /// <summary>One line per row: the row's texts joined by " | "; its parts can still be named by commands.</summary>
    void AddRow(Element list, BindableObject content, object rowItem, int group, int index, bool header)
    {
      var parts = new ScreenReader();
      switch (content)
      {
        case ViewCell viewCell:
          if (viewCell.View != null)
            parts.Walk(viewCell.View);
          break;
        case TextCell textCell:
          parts.Add(ItemKind.Text, textCell.Text, textCell, textCell.Text);
          if (!string.IsNullOrEmpty(textCell.Detail))
            parts.Add(ItemKind.Text, textCell.Detail, textCell, textCell.Detail);
          break;
        case SwitchCell switchCell:
          parts.Add(ItemKind.Switch, $"[SWITCH {switchCell.Text}: {(switchCell.On ? "on" : "off")}]", switchCell, switchCell.Text);
          break;
        case EntryCell entryCell:
          parts.Add(ItemKind.Field, $"[FIELD {entryCell.Label ?? entryCell.Placeholder}: {entryCell.Text}]", entryCell, entryCell.Label, entryCell.Placeholder);
          break;
        case View view:
          parts.Walk(view);
          break;
      }

      var line = (header ? "# " : "- ") + string.Join(" | ", parts.items.Where(p => p.Line != null).Select(p => p.Line));
      var row = new ScreenItem(header ? ItemKind.Text : ItemKind.Row, line, content, parts.items.SelectMany(p => p.Keys).ToArray())
      {
        List = list,
        RowItem = rowItem,
        Group = group,
        Index = index,
      };
      items.Add(row);
      foreach (var part in parts.items)
      {
        part.Line = null;
        part.Row = row;
        items.Add(part);
      }
    }

    void AddField(VisualElement element, string placeholder, string value)
    {
      AddInput(ItemKind.Field, "FIELD", element, placeholder, value);
    }

    void AddInput(ItemKind kind, string tag, VisualElement element, string title, string value)
    {
      var name = !string.IsNullOrEmpty(title) ? title : NameOf(element) ?? lastLabel;
      Add(kind, $"[{tag} {name}: {value}]{Disabled(element)}", element, title, lastLabel);
      lastLabel = null;
    }

    void Add(ItemKind kind, string line, BindableObject element, params string[] keys)
    {
      var item = new ScreenItem(kind, line, element, keys);
      if (element is VisualElement visual)
        item.Keys.AddRange(new[] { visual.AutomationId, visual.StyleId, NameOf(visual) }.Where(k => !string.IsNullOrWhiteSpace(k)));
      items.Add(item);
    }

    /// <summary>The first label text inside, to name a tappable layout.</summary>
    static string FirstText(Element element)
    {
      if (element is Label label)
        return label.FormattedText?.ToString() ?? label.Text;
      foreach (var child in ((IElementController)element).LogicalChildren)
        if (!(child is VisualElement visual) || visual.IsVisible)
        {
          var text = FirstText(child);
          if (!string.IsNullOrWhiteSpace(text))
            return text;
        }
      return null;
    }

    /// <summary>The first image file shown inside, to name a tappable image of another package.</summary>
    static string SourceOf(Element element)
    {
      var source = element.GetType().GetProperty("Source")?.GetValue(element);
      if (source is ImageSource image && SourceName(image) != null)
        return SourceName(image);
      if (source is string || source is Uri)
        return source.ToString();
      foreach (var child in ((IElementController)element).LogicalChildren)
      {
        var name = SourceOf(child);
        if (name != null)
          return name;
      }
      return null;
    }

    static string Disabled(VisualElement element) => element.IsEnabled ? "" : " (disabled)";

    public static bool HasTap(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

    static string SourceName(ImageSource source) => (source as FileImageSource)?.File ?? (source as UriImageSource)?.Uri?.ToString();

    static readonly MethodInfo nameOf = typeof(NameScope).GetMethod("NameOf", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>The element's x:Name (StyleId, AutomationId or the name in its XAML name scope).</summary>
    public static string NameOf(Element element)
    {
      if (!string.IsNullOrEmpty(element.AutomationId))
        return element.AutomationId;
      if (!string.IsNullOrEmpty(element.StyleId))
        return element.StyleId;
      for (Element e = element; e != null; e = e.Parent)
        if (NameScope.GetNameScope(e) is NameScope scope && nameOf?.Invoke(scope, new object[] { element }) is string name)
          return name;
      return null;
    }
  }
}
