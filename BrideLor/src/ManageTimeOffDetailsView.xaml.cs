/*
 * Builds, in code, the view for one day in a time-off request's details, meant to be used as a
 * data template whose binding context is a single day item. Most bindings read that day item,
 * while the schedule row's visibility and the partial-day caption bind through the named element
 * vwManageTimeOffDetails to reach the page-level binding context. Styles come from FindResource,
 * which checks page resources before application resources, and localized text comes from
 * GetString.
 */
using Microsoft.AppCenter.Analytics;
using BrideLor.Helpers;
using BrideLor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageTimeOffDetailsView : ContentPage
    {
        /// <summary>
        /// Returns a vertical stack of a header row, a schedule row, a shift list, a partial-day
        /// block and a separator, in that order; each call creates fresh views, so every day item
        /// gets its own instance.
        /// </summary>
        private View CreateDayItemView()
        {
            var dayLabel = new Label
            {
                AutomationId = "Day",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Style = (Style)FindResource("Gray2_Font16_Default")
            };
            // Path-only bindings like this one resolve against the day item set as binding
            // context, not against the page.
            dayLabel.SetBinding(Label.TextProperty, "TimeOffDayName");

            var dateLabel = new Label
            {
                AutomationId = "Date",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Style = (Style)FindResource("Gray2_Font16_Light")
            };
            dateLabel.SetBinding(Label.TextProperty, "TimeOffDateFormatted");

            // EndAndExpand lets this label take the leftover width in the horizontal header, so
            // the hours sit at the right edge after the day and date.
            var lblHours = new Label
            {
                StyleId = "lblHours",
                AutomationId = "lblHours",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)FindResource("Gray2_Font14_Light")
            };
            lblHours.SetBinding(Label.TextProperty, "TotalHoursFormatted");

            var headerLayout = new StackLayout
            {
                Margin = new Thickness(10, 10, 10, 5),
                Padding = new Thickness(0),
                Spacing = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            headerLayout.Children.Add(dayLabel);
            headerLayout.Children.Add(dateLabel);
            headerLayout.Children.Add(lblHours);

            var scheduleLayout = new StackLayout
            {
                Padding = new Thickness(10, 0, 0, 0),
                Margin = new Thickness(0, 5, 0, 10),
                Spacing = 10,
                Orientation = StackOrientation.Horizontal
            };
            // The explicit source is needed because the day item's context has no HasSchedulePriv;
            // without it the binding would look it up on the day item and never find it.
            scheduleLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.HasSchedulePriv", source: vwManageTimeOffDetails));

            // A 6 by 6 frame with CornerRadius 3, which is half the width, renders as a round dot
            // with no padding or shadow.
            var scheduleDot = new Frame
            {
                WidthRequest = 6,
                HeightRequest = 6,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                CornerRadius = 3f,
                BackgroundColor = AppConstants.ColorOrange1,
                HasShadow = false
            };
            scheduleDot.SetBinding(VisualElement.IsVisibleProperty, "HasScheduleOnDay");
            scheduleLayout.Children.Add(scheduleDot);

            var lblSchedule = new Label
            {
                StyleId = "lblSchedule",
                Style = (Style)FindResource("Gray2_Font13_Light"),
                VerticalOptions = LayoutOptions.Center
            };

            // Two triggers on the same HasScheduleOnDay value pick the label text, so the label
            // needs no direct Text binding.
            var scheduledTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("HasScheduleOnDay"),
                Value = "true"
            };
            scheduledTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = GetString("ScheduledToWork") });
            lblSchedule.Triggers.Add(scheduledTrigger);

            var notScheduledTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("HasScheduleOnDay"),
                Value = "false"
            };
            notScheduledTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = GetString("NoScheduleInfo") });
            // The false case also switches to the italic style, overriding the style set when the
            // label was created.
            notScheduledTrigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = FindResource("Gray2_Font13_LightItalic") });
            lblSchedule.Triggers.Add(notScheduledTrigger);

            scheduleLayout.Children.Add(lblSchedule);

            // Each entry of the day's Shifts collection becomes a row built by
            // CreateShiftDetailView; the 25 left padding indents shifts past the 10 used by the
            // schedule row.
            var shiftsLayout = new BindableStackLayout
            {
                AutomationId = "slShifts",
                Padding = new Thickness(25, 0, 0, 0),
                Spacing = 0
            };
            shiftsLayout.SetBinding(VisualElement.IsVisibleProperty, "HasScheduleOnDay");
            shiftsLayout.SetBinding(BindableStackLayout.ItemsSourceProperty, "Shifts");
            shiftsLayout.SetValue(BindableStackLayout.ItemTemplateProperty, new DataTemplate(CreateShiftDetailView));

            var partialLayout = new StackLayout
            {
                Padding = new Thickness(25, 0, 0, 0),
                Spacing = 10,
                Orientation = StackOrientation.Vertical
            };
            // Shown only for partial days, with the requester caption above the day's time range.
            partialLayout.SetBinding(VisualElement.IsVisibleProperty, "IsPartial");

            var lblPartial = new Label
            {
                StyleId = "lblPartial",
                Style = (Style)FindResource("Gray2_Font13_Default"),
                VerticalOptions = LayoutOptions.Center
            };
            // GetString("ManagerPartialDay") supplies the format string, and the request's
            // FirstName from the page context is inserted as its argument.
            lblPartial.SetBinding(Label.TextProperty, new Binding("BindingContext.ManageTimeOffRequest.FirstName", stringFormat: GetString("ManagerPartialDay"), source: vwManageTimeOffDetails));
            partialLayout.Children.Add(lblPartial);

            var lblTimeDisplay = new Label
            {
                StyleId = "lblTimeDisplay",
                Style = (Style)FindResource("Gray2_Font13_Light"),
                VerticalOptions = LayoutOptions.Center
            };
            lblTimeDisplay.SetBinding(Label.TextProperty, "TimeDisplay");
            partialLayout.Children.Add(lblTimeDisplay);

            // Uses the same 10, 10, 10, 5 margin as the header so the separator lines up with the
            // header text.
            var separator = new BoxView
            {
                Margin = new Thickness(10, 10, 10, 5),
                Style = (Style)FindResource("Gray6_Separator")
            };

            // Children are added in display order, top to bottom.
            var dayItem = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 0,
                AutomationId = "dayItem",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };
            dayItem.Children.Add(headerLayout);
            dayItem.Children.Add(scheduleLayout);
            dayItem.Children.Add(shiftsLayout);
            dayItem.Children.Add(partialLayout);
            dayItem.Children.Add(separator);

            return dayItem;
        }

        /// <summary>
        /// Page resources win over application resources with the same key; if neither holds the
        /// key, the application dictionary indexer throws a KeyNotFoundException. Callers cast the
        /// result to Style, so the key must name a Style.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Runs the same markup extension XAML would use, called directly with no service provider,
        /// and casts whatever it returns for the key to a string.
        /// </summary>
        private static string GetString(string key)
        {
            return (string)((IMarkupExtension)new StringResourceExtension { Text = key }).ProvideValue(null);
        }
    }
}
