/*
 * Builds in code the visual tree for one day of a time-off request. Each day row has a separator,
 * a header with a delete control and day/date labels, a schedule status row, and a nested list of
 * schedule rows. It also has a full/partial-day switch with an hours entry and its validation
 * message, and start/end time pickers that appear only for partial days. Bindings without a source
 * read the row's own binding context, a single day item. Bindings with a source go through the
 * element named "vwNewRequestTimeOff" on root, whose BindingContext supplies page-wide commands
 * and flags. Styles and converters come from FindTemplateResource, which checks parentValues in
 * order and then the application resources.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor {


    public partial class NewRequestTimeOff : global::Xamarin.Forms.ContentPage {
        private sealed partial class DayRowTemplate
        {
            /// <summary>
            /// Each call builds a new row tree with its own controls, bindings, triggers and name
            /// scope, and returns its outer StackLayout. Nothing is cached between calls.
            /// Page-level event handlers on root are attached to every row that is built.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Page-wide bindings in this row use this element as their source, with paths that
                // start at "BindingContext.". That way they read the page's view model rather than
                // the day item that the row is bound to.
                object newRequestView = root.FindByName<object>("vwNewRequestTimeOff");

                var dayItem = new StackLayout
                {
                    Padding = new Thickness(0, 0, 5, 0),
                    Spacing = 0,
                    AutomationId = "dayItem",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Vertical
                };

                // A key that isn't found gives null, and the cast then leaves the control with no
                // style. The same holds for every FindTemplateResource lookup below.
                var separator = new BoxView { Style = (Style)FindTemplateResource("Gray6_Separator") };
                dayItem.Children.Add(separator);

                var header = new StackLayout
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal
                };

                var deleteArea = new StackLayout
                {
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The two triggers cover both states of IsDeleteAllowed. Padding moves between 10
                // on the right when true and 0 when false, following the flag as it changes.
                deleteArea.Triggers.Add(new DataTrigger(typeof(StackLayout))
                {
                    Binding = new Binding("BindingContext.IsDeleteAllowed", source: newRequestView),
                    Value = "true",
                    Setters = { new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(0, 0, 10, 0) } }
                });
                deleteArea.Triggers.Add(new DataTrigger(typeof(StackLayout))
                {
                    Binding = new Binding("BindingContext.IsDeleteAllowed", source: newRequestView),
                    Value = "false",
                    Setters = { new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(0, 0, 0, 0) } }
                });
                // The recognizer on the whole area widens the touch target beyond the 20x20 icon.
                // Both recognizers send DeleteDayCommand with the row's Date as the parameter.
                var deleteAreaTap = new TapGestureRecognizer();
                deleteAreaTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DeleteDayCommand", source: newRequestView));
                deleteAreaTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Date"));
                deleteArea.GestureRecognizers.Add(deleteAreaTap);

                var deleteIcon = new FFImageLoading.Svg.Forms.SvgCachedImage
                {
                    WidthRequest = 20,
                    HeightRequest = 20,
                    Margin = new Thickness(5, 5, 0, 0),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    AutomationId = "deleteDay"
                };
                // The delete icon appears only while the page's IsDeleteAllowed flag is true.
                deleteIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsDeleteAllowed", source: newRequestView));
                deleteIcon.Source = ImageResource("delete.svg");
                var deleteIconTap = new TapGestureRecognizer();
                deleteIconTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DeleteDayCommand", source: newRequestView));
                deleteIconTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Date"));
                deleteIcon.GestureRecognizers.Add(deleteIconTap);
                deleteArea.Children.Add(deleteIcon);
                header.Children.Add(deleteArea);

                var dates = new StackLayout
                {
                    Padding = new Thickness(0, 10, 0, 5),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Orientation = StackOrientation.Horizontal
                };

                var dayDisplay = new Label
                {
                    Margin = new Thickness(0, 10, 0, 5),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    AutomationId = "lblDayDisplay",
                    HorizontalTextAlignment = TextAlignment.Start
                };
                // This label is kept in the accessibility tree, as are the date label, hours entry
                // and hours error label below.
                AutomationProperties.SetIsInAccessibleTree(dayDisplay, true);
                dayDisplay.Style = (Style)FindTemplateResource("Gray2_Font16_Default");
                dayDisplay.SetBinding(Label.TextProperty, new Binding("DayDisplay"));
                dates.Children.Add(dayDisplay);

                var dateDisplay = new Label
                {
                    Margin = new Thickness(0, 10, 0, 5),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    AutomationId = "lblDateDisplay",
                    HorizontalTextAlignment = TextAlignment.Start
                };
                AutomationProperties.SetIsInAccessibleTree(dateDisplay, true);
                dateDisplay.Style = (Style)FindTemplateResource("Gray2_Font16_Light");
                dateDisplay.SetBinding(Label.TextProperty, new Binding("DateDisplay"));
                dates.Children.Add(dateDisplay);
                header.Children.Add(dates);
                dayItem.Children.Add(header);

                var scheduleRow = new StackLayout
                {
                    Padding = new Thickness(35, 0, 0, 0),
                    Margin = new Thickness(0, 5, 0, 10),
                    Spacing = 10,
                    Orientation = StackOrientation.Horizontal
                };
                // The whole schedule row, including its marker and labels, shows only when the
                // page's HasSchedulePriv flag is true.
                scheduleRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.HasSchedulePriv", source: newRequestView));

                var scheduleMarker = new Frame
                {
                    AutomationId = "frScheduleLabel",
                    WidthRequest = 6,
                    HeightRequest = 6,
                    Padding = new Thickness(0)
                };
                // The small orange dot appears only for days where the item's HasScheduleOnDay is
                // true. The 6x6 size with a corner radius of 3 makes it a circle.
                scheduleMarker.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasScheduleOnDay"));
                scheduleMarker.HorizontalOptions = LayoutOptions.Center;
                scheduleMarker.VerticalOptions = LayoutOptions.Center;
                scheduleMarker.CornerRadius = 3f;
                scheduleMarker.BackgroundColor = AppConstants.ColorOrange1;
                scheduleMarker.HasShadow = false;
                scheduleRow.Children.Add(scheduleMarker);

                var lblSchedule = new Label { AutomationId = "lblSchedules" };
                lblSchedule.Style = (Style)FindTemplateResource("Gray2_Font13_Light");
                lblSchedule.VerticalOptions = LayoutOptions.Center;
                // This text is the starting value. The two HasScheduleOnDay triggers below then
                // replace it.
                lblSchedule.Text = LocalizedText("ScheduledToWork");
                // This label is hidden while IsScheduleFetchFailed is true. The error label below
                // uses the same flag without inversion, so exactly one of the two is visible.
                lblSchedule.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsScheduleFetchFailed", converter: InverseBoolConverter.Instance, source: newRequestView));
                lblSchedule.Triggers.Add(new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("HasScheduleOnDay"),
                    Value = "true",
                    Setters = { new Setter { Property = Label.TextProperty, Value = LocalizedText("ScheduledToWork") } }
                });
                // With no schedule, the text changes to NoScheduleInfo and the style to italic.
                // When HasScheduleOnDay turns true again, this trigger's setters no longer apply
                // and the other trigger sets ScheduledToWork.
                lblSchedule.Triggers.Add(new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("HasScheduleOnDay"),
                    Value = "false",
                    Setters =
                    {
                        new Setter { Property = Label.TextProperty, Value = LocalizedText("NoScheduleInfo") },
                        new Setter { Property = VisualElement.StyleProperty, Value = FindTemplateResource("Gray2_Font13_LightItalic") }
                    }
                });
                scheduleRow.Children.Add(lblSchedule);

                var lblScheduleLoadingError = new Label { AutomationId = "lblScheduleLoadingError" };
                lblScheduleLoadingError.Style = (Style)FindTemplateResource("Gray2_Font13_LightItalic");
                lblScheduleLoadingError.VerticalOptions = LayoutOptions.Center;
                lblScheduleLoadingError.Text = LocalizedText("ScheduleLoadingError");
                lblScheduleLoadingError.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsScheduleFetchFailed", source: newRequestView));
                scheduleRow.Children.Add(lblScheduleLoadingError);
                dayItem.Children.Add(scheduleRow);

                // The nested list repeats ScheduleRowTemplate once per entry in the item's
                // Schedules. It is visible only when the day has a schedule.
                var slSchedules = new BindableStackLayout
                {
                    AutomationId = "slSchedules",
                    Padding = new Thickness(50, 0, 0, 0),
                    Spacing = 0
                };
                slSchedules.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasScheduleOnDay"));
                slSchedules.SetBinding(BindableStackLayout.ItemsSourceProperty, new Binding("Schedules"));
                var schedulesTemplateLoader = new ScheduleRowTemplate();
                var schedulesTemplate = new DataTemplate(schedulesTemplateLoader.LoadDataTemplate);
                // Builds the resource search chain for the nested template by putting three
                // entries in front of this template's own chain: the template, the list and this
                // row. For example, with 2 parent values the array has 5 slots, and the copy fills
                // indices 3 and 4. Resources on slSchedules or dayItem are therefore found before
                // those of outer containers. The DataTemplate at index 0 isn't a VisualElement, so
                // FindTemplateResource skips it.
                object[] schedulesParents = new object[parentValues.Length + 3];
                Array.Copy(parentValues, 0, schedulesParents, 3, parentValues.Length);
                schedulesParents[0] = schedulesTemplate;
                schedulesParents[1] = slSchedules;
                schedulesParents[2] = dayItem;
                schedulesTemplateLoader.parentValues = schedulesParents;
                // The nested loader shares root, so its page lookups and handlers reach the same
                // page.
                schedulesTemplateLoader.root = root;
                slSchedules.SetValue(BindableStackLayout.ItemTemplateProperty, schedulesTemplate);
                dayItem.Children.Add(slSchedules);

                var timeOffTypeRow = new StackLayout
                {
                    Margin = new Thickness(5, 0, 0, 0),
                    Padding = new Thickness(0, 0, 0, 15),
                    Orientation = StackOrientation.Horizontal
                };

                // The switch is on for a full day. It is bound to the inverse of IsPartial, so
                // IsPartial = true shows as off. On change, it sends TimeOffTypeChangedCommand
                // with the whole day item (path ".") as the parameter.
                var swTimeOffType = new CustomSwitch
                {
                    AutomationId = "swTimeOffType",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                swTimeOffType.SetValue(CustomSwitch.OnTintColorProperty, AppConstants.ColorBlue2);
                swTimeOffType.SetValue(CustomSwitch.TintColorProperty, AppConstants.ColorBlue2);
                swTimeOffType.SetBinding(Switch.IsToggledProperty, new Binding("IsPartial", converter: InverseBoolConverter.Instance));
                swTimeOffType.SetBinding(CustomSwitch.CommandProperty, new Binding("BindingContext.TimeOffTypeChangedCommand", source: newRequestView));
                swTimeOffType.SetBinding(CustomSwitch.CommandParameterProperty, new Binding("."));
                timeOffTypeRow.Children.Add(swTimeOffType);

                var lblTimeOffType = new Label();
                lblTimeOffType.Style = (Style)FindTemplateResource("Gray2_Font18_Light");
                lblTimeOffType.VerticalOptions = LayoutOptions.Center;
                // The label follows the switch itself rather than IsPartial, so its text updates
                // as soon as the user toggles. On gives FullDay, off gives PartialDay.
                lblTimeOffType.Triggers.Add(new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsToggled", source: swTimeOffType),
                    Value = "true",
                    Setters = { new Setter { Property = Label.TextProperty, Value = LocalizedText("FullDay") } }
                });
                lblTimeOffType.Triggers.Add(new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsToggled", source: swTimeOffType),
                    Value = "false",
                    Setters = { new Setter { Property = Label.TextProperty, Value = LocalizedText("PartialDay") } }
                });
                timeOffTypeRow.Children.Add(lblTimeOffType);

                var hoursEntry = new LoginEntry
                {
                    WidthRequest = 65,
                    AutomationId = "HoursFormatted",
                    Margin = new Thickness(0, 0, 0, 5),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.End
                };
                AutomationProperties.SetIsInAccessibleTree(hoursEntry, true);
                // These handlers belong to the page, so every row's hours entry reports to the
                // same TextChanged and Focused methods.
                hoursEntry.TextChanged += root.OnHoursChanged;
                hoursEntry.Style = (Style)FindTemplateResource("Gray2_Font16_Default_WithValidation");
                hoursEntry.Focused += root.OnHoursFocused;
                // The binding is two-way with a format string. For example, a value of 7.5 shows
                // as "7.50" and 0.25 as "0.25", because "#0" keeps at least one digit before the
                // decimal point.
                hoursEntry.SetBinding(Entry.TextProperty, new Binding("HoursFormatted.Value", BindingMode.TwoWay, stringFormat: "{0:#0.00}"));
                hoursEntry.Keyboard = Keyboard.Numeric;

                // Losing focus raises the page's HoursUnfocusedCommand with the row's Date. The
                // second behavior, added below, also listens to Unfocused and runs the item's own
                // ValidateHoursCommand, so both commands react to the same event.
                var hoursUnfocusedBehavior = new EventToCommandBehavior();
                hoursUnfocusedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Unfocused");
                hoursUnfocusedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.HoursUnfocusedCommand", source: newRequestView));
                hoursUnfocusedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("Date"));
                hoursEntry.Behaviors.Add(hoursUnfocusedBehavior);

                var hoursValidationBehavior = new EventToCommandBehavior();
                hoursValidationBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("ValidateHoursCommand"));
                hoursValidationBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Unfocused");
                hoursEntry.Behaviors.Add(hoursValidationBehavior);

                // While HoursFormatted.IsValid is false, the entry's line turns red. When the
                // value becomes valid again, the setter stops applying and the style's line color
                // returns.
                hoursEntry.Triggers.Add(new DataTrigger(typeof(LoginEntry))
                {
                    Binding = new Binding("HoursFormatted.IsValid"),
                    Value = "False",
                    Setters = { new Setter { Property = LineColorBehavior.LineColorProperty, Value = AppConstants.ColorRed2 } }
                });
                timeOffTypeRow.Children.Add(hoursEntry);
                dayItem.Children.Add(timeOffTypeRow);

                var hoursError = new Label
                {
                    AutomationId = "HoursEntryError",
                    Margin = new Thickness(0, 0, 0, 13),
                    HorizontalOptions = LayoutOptions.End
                };
                AutomationProperties.SetIsInAccessibleTree(hoursError, true);
                // Visibility comes from the Errors collection through ErrorToVisibilityConverter.
                // The text shows what the FirstValidationErrorConverter resource makes of that
                // same collection.
                hoursError.SetBinding(VisualElement.IsVisibleProperty, new Binding("HoursFormatted.Errors", converter: ErrorToVisibilityConverter.Instance));
                hoursError.Style = (Style)FindTemplateResource("ValidationErrorLabelStyle");
                hoursError.SetBinding(Label.TextProperty, new Binding("HoursFormatted.Errors", converter: (IValueConverter)FindTemplateResource("FirstValidationErrorConverter")));
                dayItem.Children.Add(hoursError);

                var lblTimeSelectors = new Label();
                // The "cannot work from" caption and the time row below are both bound to the
                // inverse of the switch, so they appear only for partial days.
                lblTimeSelectors.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsToggled", converter: InverseBoolConverter.Instance, source: swTimeOffType));
                lblTimeSelectors.Margin = new Thickness(5, 0, 0, 10);
                lblTimeSelectors.Style = (Style)FindTemplateResource("Gray2_Font14_Default");
                lblTimeSelectors.VerticalOptions = LayoutOptions.Center;
                lblTimeSelectors.Text = LocalizedText("CannotWorkFrom");
                dayItem.Children.Add(lblTimeSelectors);

                var timeRow = new StackLayout { Margin = new Thickness(5, 0, 0, 10) };
                timeRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsToggled", converter: InverseBoolConverter.Instance, source: swTimeOffType));
                timeRow.Padding = new Thickness(0, 0, 0, 10);
                timeRow.Spacing = 10;
                timeRow.Orientation = StackOrientation.Horizontal;

                var startTimePicker = new TimePicker { AutomationId = "pkrStartTime" };
                // Start and end times bind two-way to the item's TimeSpan properties. The page's
                // timePicker_PropertyChanged handler runs for every property change on either
                // picker, not only for Time.
                startTimePicker.SetBinding(TimePicker.TimeProperty, new Binding("StartTimeSpan", BindingMode.TwoWay));
                startTimePicker.WidthRequest = 120;
                startTimePicker.Style = (Style)FindTemplateResource("Gray2_Font16_Light");
                startTimePicker.HorizontalOptions = LayoutOptions.Start;
                startTimePicker.PropertyChanged += root.timePicker_PropertyChanged;
                startTimePicker.IsEnabled = true;
                timeRow.Children.Add(startTimePicker);

                var lblTimeSeparator = new Label();
                lblTimeSeparator.Style = (Style)FindTemplateResource("Gray2_Font16_Light");
                lblTimeSeparator.VerticalOptions = LayoutOptions.Center;
                lblTimeSeparator.Text = LocalizedText("lblToDate#LOWER");
                timeRow.Children.Add(lblTimeSeparator);

                var endTimePicker = new TimePicker { AutomationId = "pkrEndTime" };
                endTimePicker.SetBinding(TimePicker.TimeProperty, new Binding("EndTimeSpan", BindingMode.TwoWay));
                endTimePicker.WidthRequest = 120;
                endTimePicker.Style = (Style)FindTemplateResource("Gray2_Font16_Light");
                endTimePicker.HorizontalOptions = LayoutOptions.End;
                endTimePicker.PropertyChanged += root.timePicker_PropertyChanged;
                endTimePicker.IsEnabled = true;
                timeRow.Children.Add(endTimePicker);
                dayItem.Children.Add(timeRow);

                // Each row gets its own name scope, so names like "swTimeOffType" are unique
                // within a row and can repeat across rows without clashing. Only the seven
                // controls registered here can be found by name in this scope.
                var nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(dayItem, nameScope);
                RegisterScopedName(nameScope, "lblSchedule", lblSchedule);
                RegisterScopedName(nameScope, "lblScheduleLoadingError", lblScheduleLoadingError);
                RegisterScopedName(nameScope, "slSchedules", slSchedules);
                RegisterScopedName(nameScope, "swTimeOffType", swTimeOffType);
                RegisterScopedName(nameScope, "lblTimeOffType", lblTimeOffType);
                RegisterScopedName(nameScope, "lblTimeSelectors", lblTimeSelectors);
                RegisterScopedName(nameScope, "lblTimeSeparator", lblTimeSeparator);

                return dayItem;
            }

            /// <summary>
            /// Checks each entry of parentValues in order, and the first VisualElement whose
            /// Resources contain the key wins. Entries that aren't VisualElements, or have no
            /// Resources, are skipped. If none match, the application's resources are tried. The
            /// method returns null when the key is found nowhere or there is no current
            /// application.
            /// </summary>
            private object FindTemplateResource(string key)
            {
                foreach (object parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
                        return value;
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out object appValue))
                    return appValue;
                return null;
            }

            /// <summary>
            /// Runs the same StringResourceExtension used in XAML directly, passing null as the
            /// service provider, and casts its result to a string.
            /// </summary>
            private static string LocalizedText(string key)
            {
                return (string)((IMarkupExtension)new Helpers.StringResourceExtension { Text = key }).ProvideValue(null);
            }

            /// <summary>
            /// Runs ImageResourceExtension the same way to turn a file name such as "delete.svg"
            /// into an ImageSource.
            /// </summary>
            private static ImageSource ImageResource(string source)
            {
                return (ImageSource)((IMarkupExtension)new Helpers.ImageResourceExtension { Source = source }).ProvideValue(null);
            }

            /// <summary>
            /// Registers the element under its name in the row's scope. The same name becomes its
            /// StyleId only if none is set, so a StyleId assigned earlier is kept.
            /// </summary>
            private static void RegisterScopedName(Xamarin.Forms.Internals.INameScope nameScope, string name, Element element)
            {
                nameScope.RegisterName(name, element);
                if (element.StyleId == null)
                    element.StyleId = name;
            }
        }
    }
}
