// Stand-in for Telerik UI for Xamarin's RadCalendar: a plain Xamarin.Forms view holding the bindable properties and events our XAML and view models use; it draws nothing.
using System;
using System.Collections;
using Telerik.XamarinForms.Common;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
    public enum GridLinesDisplayMode
    {
        Show,
        Hide
    }

    public class RadCalendar : View
    {
        public static readonly BindableProperty PaddingProperty =
            BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(RadCalendar), default(Thickness));
        public static readonly BindableProperty AppointmentsSourceProperty =
            BindableProperty.Create(nameof(AppointmentsSource), typeof(IEnumerable), typeof(RadCalendar));
        public static readonly BindableProperty AppointmentsStyleProperty =
            BindableProperty.Create(nameof(AppointmentsStyle), typeof(CalendarAppointmentsStyle), typeof(RadCalendar));
        public static readonly BindableProperty DayCellStyleProperty =
            BindableProperty.Create(nameof(DayCellStyle), typeof(CalendarCellStyle), typeof(RadCalendar));
        public static readonly BindableProperty DisplayDateProperty =
            BindableProperty.Create(nameof(DisplayDate), typeof(DateTime), typeof(RadCalendar), DateTime.Today,
                BindingMode.TwoWay, propertyChanged: OnDisplayDateChanged);
        public static readonly BindableProperty MinDateProperty =
            BindableProperty.Create(nameof(MinDate), typeof(DateTime), typeof(RadCalendar), DateTime.MinValue);
        public static readonly BindableProperty MaxDateProperty =
            BindableProperty.Create(nameof(MaxDate), typeof(DateTime), typeof(RadCalendar), DateTime.MaxValue);
        public static readonly BindableProperty MinimumProperty =
            BindableProperty.Create(nameof(Minimum), typeof(DateTime), typeof(RadCalendar), DateTime.MinValue, BindingMode.TwoWay);
        public static readonly BindableProperty MaximumProperty =
            BindableProperty.Create(nameof(Maximum), typeof(DateTime), typeof(RadCalendar), DateTime.MaxValue, BindingMode.TwoWay);
        public static readonly BindableProperty SelectedDateProperty =
            BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(RadCalendar), null,
                BindingMode.TwoWay, propertyChanged: OnSelectedDateChanged);
        public static readonly BindableProperty GridLinesDisplayModeProperty =
            BindableProperty.Create(nameof(GridLinesDisplayMode), typeof(GridLinesDisplayMode), typeof(RadCalendar), GridLinesDisplayMode.Show);
        public static readonly BindableProperty ShowNavigationButtonsProperty =
            BindableProperty.Create(nameof(ShowNavigationButtons), typeof(bool), typeof(RadCalendar), false);
        public static readonly BindableProperty HeaderBackgroundColorProperty =
            BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(RadCalendar), Color.Default);
        public static readonly BindableProperty WeeklyBackgroundColorProperty =
            BindableProperty.Create(nameof(WeeklyBackgroundColor), typeof(Color), typeof(RadCalendar), Color.Default);
        public static readonly BindableProperty CalendarBackgroundColorProperty =
            BindableProperty.Create(nameof(CalendarBackgroundColor), typeof(Color), typeof(RadCalendar), Color.Default);
        public static readonly BindableProperty MonthGridBackgroundColorProperty =
            BindableProperty.Create(nameof(MonthGridBackgroundColor), typeof(Color), typeof(RadCalendar), Color.Default);
        public static readonly BindableProperty MonthViewTitleSeparatorColorProperty =
            BindableProperty.Create(nameof(MonthViewTitleSeparatorColor), typeof(Color), typeof(RadCalendar), Color.Default);
        public static readonly BindableProperty WeeklyTextStyleProperty =
            BindableProperty.Create(nameof(WeeklyTextStyle), typeof(Style), typeof(RadCalendar));
        public static readonly BindableProperty DayOfWeekTextStyleProperty =
            BindableProperty.Create(nameof(DayOfWeekTextStyle), typeof(Style), typeof(RadCalendar));
        public static readonly BindableProperty HeaderTextStyleProperty =
            BindableProperty.Create(nameof(HeaderTextStyle), typeof(Style), typeof(RadCalendar));
        public static readonly BindableProperty DayOfMonthTextStyleProperty =
            BindableProperty.Create(nameof(DayOfMonthTextStyle), typeof(Style), typeof(RadCalendar));
        public static readonly BindableProperty DateSelectedTextStyleProperty =
            BindableProperty.Create(nameof(DateSelectedTextStyle), typeof(Style), typeof(RadCalendar));
        public static readonly BindableProperty OtherDateTextStyleProperty =
            BindableProperty.Create(nameof(OtherDateTextStyle), typeof(Style), typeof(RadCalendar));

        /// <summary>
        /// Raised only when code or a binding sets DisplayDate or SelectedDate to a new value,
        /// never by taps or swipes, since this view draws nothing; Telerik's calendar raises them
        /// when the user navigates or selects a day.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs<object>> DisplayDateChanged;
        public event EventHandler<ValueChangedEventArgs<object>> SelectionChanged;

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        public IEnumerable AppointmentsSource
        {
            get { return (IEnumerable)GetValue(AppointmentsSourceProperty); }
            set { SetValue(AppointmentsSourceProperty, value); }
        }

        public CalendarAppointmentsStyle AppointmentsStyle
        {
            get { return (CalendarAppointmentsStyle)GetValue(AppointmentsStyleProperty); }
            set { SetValue(AppointmentsStyleProperty, value); }
        }

        public CalendarCellStyle DayCellStyle
        {
            get { return (CalendarCellStyle)GetValue(DayCellStyleProperty); }
            set { SetValue(DayCellStyleProperty, value); }
        }

        public DateTime DisplayDate
        {
            get { return (DateTime)GetValue(DisplayDateProperty); }
            set { SetValue(DisplayDateProperty, value); }
        }

        public DateTime MinDate
        {
            get { return (DateTime)GetValue(MinDateProperty); }
            set { SetValue(MinDateProperty, value); }
        }

        public DateTime MaxDate
        {
            get { return (DateTime)GetValue(MaxDateProperty); }
            set { SetValue(MaxDateProperty, value); }
        }

        public DateTime Minimum
        {
            get { return (DateTime)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public DateTime Maximum
        {
            get { return (DateTime)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public DateTime? SelectedDate
        {
            get { return (DateTime?)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        public GridLinesDisplayMode GridLinesDisplayMode
        {
            get { return (GridLinesDisplayMode)GetValue(GridLinesDisplayModeProperty); }
            set { SetValue(GridLinesDisplayModeProperty, value); }
        }

        public bool ShowNavigationButtons
        {
            get { return (bool)GetValue(ShowNavigationButtonsProperty); }
            set { SetValue(ShowNavigationButtonsProperty, value); }
        }

        public Color HeaderBackgroundColor
        {
            get { return (Color)GetValue(HeaderBackgroundColorProperty); }
            set { SetValue(HeaderBackgroundColorProperty, value); }
        }

        public Color WeeklyBackgroundColor
        {
            get { return (Color)GetValue(WeeklyBackgroundColorProperty); }
            set { SetValue(WeeklyBackgroundColorProperty, value); }
        }

        public Color CalendarBackgroundColor
        {
            get { return (Color)GetValue(CalendarBackgroundColorProperty); }
            set { SetValue(CalendarBackgroundColorProperty, value); }
        }

        public Color MonthGridBackgroundColor
        {
            get { return (Color)GetValue(MonthGridBackgroundColorProperty); }
            set { SetValue(MonthGridBackgroundColorProperty, value); }
        }

        public Color MonthViewTitleSeparatorColor
        {
            get { return (Color)GetValue(MonthViewTitleSeparatorColorProperty); }
            set { SetValue(MonthViewTitleSeparatorColorProperty, value); }
        }

        public Style WeeklyTextStyle
        {
            get { return (Style)GetValue(WeeklyTextStyleProperty); }
            set { SetValue(WeeklyTextStyleProperty, value); }
        }

        public Style DayOfWeekTextStyle
        {
            get { return (Style)GetValue(DayOfWeekTextStyleProperty); }
            set { SetValue(DayOfWeekTextStyleProperty, value); }
        }

        public Style HeaderTextStyle
        {
            get { return (Style)GetValue(HeaderTextStyleProperty); }
            set { SetValue(HeaderTextStyleProperty, value); }
        }

        public Style DayOfMonthTextStyle
        {
            get { return (Style)GetValue(DayOfMonthTextStyleProperty); }
            set { SetValue(DayOfMonthTextStyleProperty, value); }
        }

        public Style DateSelectedTextStyle
        {
            get { return (Style)GetValue(DateSelectedTextStyleProperty); }
            set { SetValue(DateSelectedTextStyleProperty, value); }
        }

        public Style OtherDateTextStyle
        {
            get { return (Style)GetValue(OtherDateTextStyleProperty); }
            set { SetValue(OtherDateTextStyleProperty, value); }
        }

        static void OnDisplayDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var calendar = (RadCalendar)bindable;
            calendar.DisplayDateChanged?.Invoke(calendar, new ValueChangedEventArgs<object>(oldValue, newValue));
        }

        static void OnSelectedDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var calendar = (RadCalendar)bindable;
            calendar.SelectionChanged?.Invoke(calendar, new ValueChangedEventArgs<object>(oldValue, newValue));
        }
    }
}

namespace Telerik.XamarinForms.Input.Calendar
{
    // The same calendar under the namespace a C# alias in our code names.
    public class RadCalendar : Telerik.XamarinForms.Input.RadCalendar
    {
    }
}
