/*
 * Builds, in code, one tappable time-off row: a separator line above a horizontal strip holding a
 * text column and a right chevron. The text column shows the entry's dates, its total hours and a
 * localized hours word, with a "View" link label beneath. Tapping the row runs a command from the
 * page view's binding context, passing the row's own data item.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class EmployeePayPeriodTimeCardView : ContentPage, ITapLock
    {
        /// <summary>
        /// Each call builds a new view tree. Bindings without an explicit source resolve against
        /// whatever BindingContext the returned layout inherits.
        /// </summary>
        private View LoadTimeOffTemplate()
        {
            double smallFont = AppConstants.Font14;

            var longPress = new TapGestureRecognizer();
            // The explicit source makes the path read the command from
            // vwEmployeePayPeriodTimeCard's binding context, not from the row's item.
            longPress.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.ShowPTORequestCommand", source: vwEmployeePayPeriodTimeCard));
            // The "." path passes the row's whole binding context as the command parameter.
            longPress.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            StackLayout timeOffLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 0
            };

            // Attaching the recognizer to the outer layout makes the whole row tappable, separator
            // included.
            timeOffLayout.GestureRecognizers.Add(longPress);

            BoxView separator = new BoxView
            {
                Style = (Style)Application.Current.Resources["Gray6_Separator"]
            };

            timeOffLayout.Children.Add(separator);

            StackLayout displayHstackLayout = new StackLayout
            {
                Padding = new Thickness(15, 0, 15, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };

            StackLayout viewLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };

            Span spnDate = new Span
            {
                Style = (Style)Application.Current.Resources["DetailsData"]
            };

            spnDate.SetBinding(Span.TextProperty, new Binding("DisplayTimeOffDates"));

            FormattedString formattedString = new FormattedString();

            formattedString.Spans.Add(spnDate);

            Span spnHoursTotalSpan = new Span
            {
                Style = (Style)Application.Current.Resources["Gray2_Font16_Default"]
            };

            // The format adds two leading spaces before the number. For example, 8 shows as "  8",
            // 7.25 as "  7.25" and 0.5 as "  0.5".
            spnHoursTotalSpan.SetBinding(Span.TextProperty, new Binding("TotalHours", stringFormat: "  {0:#0.##}"));

            formattedString.Spans.Add(spnHoursTotalSpan);
            // This literal span keeps the number apart from the hours word that follows.
            formattedString.Spans.Add(new Span { Text = " " });

            Span spnHoursSpan = new Span
            {
                Style = (Style)Application.Current.Resources["Gray2_Font16_Default"],
                Text = (string)((IMarkupExtension)new StringResourceExtension { Text = "lblHours#LOWER" }).ProvideValue(null)
            };

            formattedString.Spans.Add(spnHoursSpan);

            Label lblDates = new Label
            {
                Margin = new Thickness(0, 10, 0, 10),
                FormattedText = formattedString
            };

            viewLayout.Children.Add(lblDates);

            Label lblDetails = new Label
            {
                Margin = new Thickness(0, 0, 0, 10),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)Application.Current.Resources["LinkLabel"],
                FontSize = smallFont,
                Text = (string)((IMarkupExtension)new StringResourceExtension { Text = "View" }).ProvideValue(null)
            };

            viewLayout.Children.Add(lblDetails);

            displayHstackLayout.Children.Add(viewLayout);

            // Because viewLayout expands, it takes the spare width and pushes the chevron to the
            // row's end.
            SvgCachedImage timeOffChevron = new SvgCachedImage { Style = (Style)Application.Current.Resources["Chevron_Right"] };

            displayHstackLayout.Children.Add(timeOffChevron);

            timeOffLayout.Children.Add(displayHstackLayout);

            return timeOffLayout;
        }
    }
}
