// Stand-in for Telerik UI for Xamarin's calendar styling and appointment types: plain data holders the calendar view model fills in.
using System;
using Telerik.XamarinForms.Common;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
    public enum AppointmentDisplayMode
    {
        Text,
        Shape,
        SimplifiedShapes
    }

    public enum CalendarAppointmentShapeType
    {
        Rectangle,
        Ellipse,
        Dot
    }

    public interface IAppointment
    {
        DateTime StartDate { get; }
        DateTime EndDate { get; }
        string Title { get; }
        Color Color { get; }
        bool IsAllDay { get; }
        string Detail { get; }
    }

    public class CalendarAppointmentsStyle
    {
        public AppointmentDisplayMode DisplayMode { get; set; }
        public CalendarAppointmentShapeType ShapeType { get; set; }
        public Orientation ShapesOrientation { get; set; }
        public HorizontalLocation ShapesHorizontalLocation { get; set; }
        public VerticalLocation ShapesVerticalLocation { get; set; }
        public Size ShapeSize { get; set; }
    }

    public class CalendarCellStyle
    {
        public double FontSize { get; set; }
    }
}
