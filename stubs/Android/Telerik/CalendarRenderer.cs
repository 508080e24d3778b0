// Stand-in for Telerik UI for Xamarin's Android calendar renderer and the native RadCalendarView (Com.Telerik.Widget.Calendar):
// the view keeps its settings and day cell styles; nothing is drawn.
using System.Collections.Generic;
using Android.Content;
using Com.Telerik.Widget.Calendar;
using Xamarin.Forms.Platform.Android;

namespace Com.Telerik.Widget.Calendar
{
  public sealed class CalendarCellType : Java.Lang.Object
  {
    public static readonly CalendarCellType Date = new CalendarCellType("Date");
    public static readonly CalendarCellType DayName = new CalendarCellType("DayName");
    public static readonly CalendarCellType WeekNumber = new CalendarCellType("WeekNumber");
    public static readonly CalendarCellType Title = new CalendarCellType("Title");

    readonly string name;

    CalendarCellType(string name)
    {
      this.name = name;
    }

    public override string ToString() => name;
  }

  public class CalendarDayCellFilter : Java.Lang.Object
  {
    public CalendarCellType CellType { get; set; }

    public Java.Lang.Boolean IsFromCurrentMonth { get; set; }

    public Java.Lang.Boolean IsToday { get; set; }

    public Java.Lang.Boolean IsSelected { get; set; }
  }

  public class CalendarDayCellStyle : Java.Lang.Object
  {
    public CalendarDayCellFilter Filter { get; set; }

    public Java.Lang.Integer TextPosition { get; set; }

    public string FontName { get; set; }

    public Java.Lang.Integer TextColor { get; set; }

    public Java.Lang.Integer BackgroundColor { get; set; }
  }

  public class RadCalendarView : Android.Widget.FrameLayout
  {
    readonly List<CalendarDayCellStyle> dayCellStyles = new List<CalendarDayCellStyle>();

    public RadCalendarView(Context context) : base(context)
    {
    }

    public bool ShowTitle { get; set; } = true;

    public Java.Util.Locale Locale { get; set; }

    public IReadOnlyList<CalendarDayCellStyle> DayCellStyles => dayCellStyles;

    public void AddDayCellStyle(CalendarDayCellStyle style) => dayCellStyles.Add(style);

    public void UpdateCalendar()
    {
    }
  }
}

namespace Telerik.XamarinForms.InputRenderer.Android
{
  public class CalendarRenderer : ViewRenderer<global::Telerik.XamarinForms.Input.RadCalendar, RadCalendarView>
  {
    public CalendarRenderer(Context context) : base(context)
    {
    }

    protected override void OnElementChanged(ElementChangedEventArgs<global::Telerik.XamarinForms.Input.RadCalendar> e)
    {
      base.OnElementChanged(e);
      // Only creates the native view and copies no property of the Forms RadCalendar onto it,
      // whereas Telerik's renderer also applies the element's settings to the view.
      if (e.NewElement != null && Control == null)
        SetNativeControl(new RadCalendarView(Context));
    }
  }
}
