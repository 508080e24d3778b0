/*
 * Builds in code the row shown for each requested day of a time-off request: a header of day name,
 * date and hours, then a nested list of that day's schedules. Each row binds to its item's
 * DayDisplay, DateDisplay, Hours, HasScheduleOnDay and Schedules. The nested list gets its own
 * loader, given this loader's root page and a chain that starts with the nested template, list and
 * row and is followed by this loader's own chain.
 */
using System;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class NewTimeOffDetailsView
    {
        /// <summary>
        /// One requested day of slTimeOffHours (a TimeOffRequestDay): day, date and hours, then the
        /// day's schedules, each drawn by DayTemplateParts.ScheduleTemplate.
        /// </summary>
        private sealed class DayTemplateLoader
        {
            /// <summary>
            /// Chain of enclosing objects, nearest first; may be null, in which case nested rows
            /// get a chain of only the three new entries.
            /// </summary>
            internal object[] parentValues;
            internal NewTimeOffDetailsView root;

            /// <summary>
            /// Runs each time the template creates a row, so every row gets its own views and its
            /// own nested schedule template.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var dayItem = new StackLayout
                {
                    AutomationId = "dayItem",
                    Padding = new Thickness(0, 0, 15, 10),
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var header = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 10, 0, 8),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                var lblDayDisplay = new Label { AutomationId = "lblDayDisplay", TextColor = AppConstants.ColorGray2, FontSize = AppConstants.Font16 };
                lblDayDisplay.SetBinding(Label.TextProperty, "DayDisplay");
                header.Children.Add(lblDayDisplay);
                var lblDateDisplay = new Label { AutomationId = "lblDateDisplay", TextColor = AppConstants.ColorGray2, FontSize = AppConstants.Font16, HorizontalOptions = LayoutOptions.StartAndExpand };
                lblDateDisplay.SetBinding(Label.TextProperty, "DateDisplay");
                header.Children.Add(lblDateDisplay);
                var lblHours = new Label { AutomationId = "TotalHoursForDay", TextColor = AppConstants.ColorGray2, FontSize = AppConstants.Font14, HorizontalOptions = LayoutOptions.EndAndExpand };
                // The "#0.##" format keeps at least one integer digit and up to two decimals, so
                // 7.5 shows as "7.5", 8 as "8" and 0.25 as "0.25".
                lblHours.SetBinding(Label.TextProperty, new Binding("Hours", stringFormat: "{0:#0.##}"));
                header.Children.Add(lblHours);
                // The unit label is fixed resource text, lower-cased, and is not bound to the
                // item.
                header.Children.Add(new Label { AutomationId = "lblTimeOffTotalText", TextColor = AppConstants.ColorGray2, FontSize = AppConstants.Font14, Text = ResourceHandler.GetControlValue("lblHours").ToLower() });
                dayItem.Children.Add(header);

                var slSchedules = new BindableStackLayout { AutomationId = "slSchedules", Padding = new Thickness(16, 0, 0, 0), Spacing = 4 };
                // The list is hidden when the day has no schedule, though its items source is
                // still bound.
                slSchedules.SetBinding(VisualElement.IsVisibleProperty, "HasScheduleOnDay");
                slSchedules.SetBinding(BindableStackLayout.ItemsSourceProperty, "Schedules");
                var scheduleLoader = new DayTemplateParts.ScheduleTemplate { root = root };
                var scheduleTemplate = new DataTemplate(scheduleLoader.LoadDataTemplate);
                // Sized for the three new entries plus the outer chain: a null chain gives three
                // entries, a chain of three gives six.
                var scheduleParents = new object[(parentValues?.Length ?? 0) + 3];
                scheduleParents[0] = scheduleTemplate;
                scheduleParents[1] = slSchedules;
                scheduleParents[2] = dayItem;
                if (parentValues != null)
                {
                    // The outer chain goes after the new entries, keeping nearest-first order.
                    Array.Copy(parentValues, 0, scheduleParents, 3, parentValues.Length);
                }
                // The chain is assigned only after the template exists, because the template is
                // its first entry.
                scheduleLoader.parentValues = scheduleParents;
                slSchedules.ItemTemplate = scheduleTemplate;
                dayItem.Children.Add(slSchedules);

                return dayItem;
            }
        }
    }
}
