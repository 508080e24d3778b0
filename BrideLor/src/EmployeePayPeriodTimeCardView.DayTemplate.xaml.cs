/*
 * Builds, in code, the visual tree for one day row of a pay period time card list. The row is a
 * horizontal stack holding a thin today marker and a vertical content stack with a separator, an
 * exception icon, a day and date column, an hours column and a chevron. Every piece is tied to the
 * row's data item through bindings and data triggers, so colors, icon, marker and hours style
 * follow the item's flags. A tap sends the item to a command on root's binding context. Styles
 * come from resources on parentValues elements, then application resources. Images come from
 * ImageResourceExtension.
 */
using System.Linq;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class EmployeePayPeriodTimeCardView : ContentPage, ITapLock
    {
        private sealed partial class DayTemplate
        {
            /// <summary>
            /// Returns the outer StackLayout as object. Nothing here reads the data item; all
            /// values are resolved later through bindings against whatever BindingContext the row
            /// receives.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var dayRow = new StackLayout
                {
                    Padding = new Thickness(0),
                    Spacing = 0d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    BackgroundColor = AppConstants.ColorWhite
                };

                var dayTap = new TapGestureRecognizer();
                // The command path is resolved against root rather than the row, so
                // DaySelectionCommand comes from root's BindingContext while the row keeps its own
                // item as context.
                dayTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.DaySelectionCommand", source: root));
                // The "." path passes the row's own data item as the command parameter, so the
                // handler knows which day was tapped.
                dayTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                dayRow.GestureRecognizers.Add(dayTap);

                // Critical days turn the row pink and days with only non-critical exceptions turn
                // it light yellow. With neither flag the row keeps the white set above.
                var criticalRowTrigger = new DataTrigger(typeof(StackLayout)) { Binding = new Binding("HasCriticalException"), Value = "true" };
                criticalRowTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppConstants.ColorPink1 });
                dayRow.Triggers.Add(criticalRowTrigger);

                var nonCriticalRowTrigger = new DataTrigger(typeof(StackLayout)) { Binding = new Binding("HasOnlyNonCriticalException"), Value = "true" };
                nonCriticalRowTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppConstants.LightYellow1 });
                dayRow.Triggers.Add(nonCriticalRowTrigger);

                // A 2-unit-wide strip at the row's left edge. It stays transparent and takes the
                // blue color only while IsToday matches.
                var todayMarker = new BoxView
                {
                    WidthRequest = 2d,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Transparent
                };
                var todayTrigger = new DataTrigger(typeof(BoxView)) { Binding = new Binding("IsToday"), Value = "true" };
                todayTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppConstants.ColorBlue2 });
                todayMarker.Triggers.Add(todayTrigger);
                dayRow.Children.Add(todayMarker);

                var content = new StackLayout
                {
                    Padding = new Thickness(0),
                    Spacing = 0d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Vertical
                };

                // FindStyle can return null when the key is not found. The separator then keeps
                // default BoxView styling.
                var separator = new BoxView { Style = FindStyle("Gray6_Separator") };
                content.Children.Add(separator);

                // Padding is 15 on the left and 14 on top and bottom, with none on the right. The
                // chevron's 15 right margin supplies the right-hand spacing.
                var row = new StackLayout
                {
                    Padding = new Thickness(15d, 14d, 0d, 14d),
                    Spacing = 0d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal
                };

                var exceptionPanel = new StackLayout
                {
                    Padding = new Thickness(0),
                    Spacing = 0d,
                    HorizontalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Horizontal
                };
                // Hiding the whole panel when HasException is false keeps the icon's 15 width and
                // 15 right margin from indenting days without exceptions.
                exceptionPanel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasException"));

                // No default Source is set. Only the two triggers below give the icon an image,
                // red exclamation for critical and yellow warning for non-critical.
                var exceptionIcon = new SvgCachedImage
                {
                    WidthRequest = 15d,
                    HeightRequest = 15d,
                    Margin = new Thickness(0d, 5d, 15d, 0d),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                var criticalIconTrigger = new DataTrigger(typeof(SvgCachedImage)) { Binding = new Binding("HasCriticalException"), Value = "true" };
                criticalIconTrigger.Setters.Add(new Setter { Property = CachedImage.SourceProperty, Value = LoadImage("exclamation_red.svg") });
                exceptionIcon.Triggers.Add(criticalIconTrigger);

                var nonCriticalIconTrigger = new DataTrigger(typeof(SvgCachedImage)) { Binding = new Binding("HasOnlyNonCriticalException"), Value = "true" };
                nonCriticalIconTrigger.Setters.Add(new Setter { Property = CachedImage.SourceProperty, Value = LoadImage("warning_yellow.svg") });
                exceptionIcon.Triggers.Add(nonCriticalIconTrigger);

                exceptionPanel.Children.Add(exceptionIcon);
                row.Children.Add(exceptionPanel);

                // A fixed 100 width keeps the hours column starting at the same point on rows with
                // and without the exception panel.
                var dateColumn = new StackLayout
                {
                    WidthRequest = 100d,
                    Padding = new Thickness(0),
                    Spacing = 0d,
                    HorizontalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Vertical
                };

                var dayLabel = new Label
                {
                    AutomationId = "Day",
                    Margin = new Thickness(0d, 5d, 0d, 5d),
                    HorizontalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Style = FindStyle("Gray2_Font16_Default")
                };
                dayLabel.SetBinding(Label.TextProperty, new Binding("DayOfWeekFormatted"));
                dateColumn.Children.Add(dayLabel);

                var dateLabel = new Label
                {
                    AutomationId = "Date",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Style = FindStyle("Gray3_Font14_Light")
                };
                dateLabel.SetBinding(Label.TextProperty, new Binding("DateFormatted"));
                dateColumn.Children.Add(dateLabel);

                row.Children.Add(dateColumn);

                // EndAndExpand lets this column take the row's leftover width and sit against the
                // chevron at the right.
                var hoursColumn = new StackLayout
                {
                    Padding = new Thickness(0d, 0d, 10d, 0d),
                    Spacing = 0d,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Orientation = StackOrientation.Vertical
                };

                var hoursLabel = new Label
                {
                    AutomationId = "Hours",
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.End,
                    Style = FindStyle("Gray2_Font20_Default")
                };
                hoursLabel.SetBinding(Label.TextProperty, new Binding("DisplayHoursFormatted"));

                // For future days the trigger replaces the label's whole Style with a lighter one
                // while IsFutureDay matches. The initial style returns when it no longer matches.
                var futureDayTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("IsFutureDay"), Value = "true" };
                futureDayTrigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = FindStyle("Gray4_Font20_Light") });
                hoursLabel.Triggers.Add(futureDayTrigger);
                hoursColumn.Children.Add(hoursLabel);

                var hoursSubLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.End
                };
                // Visibility and text both bind to HoursSubText, with the converter turning the
                // string into the visibility value, so the sub-label does not take space when it
                // is hidden.
                hoursSubLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("HoursSubText", converter: StringToVisibilityConverter.Instance));
                hoursSubLabel.Style = FindStyle("Gray3_Font14_Light");
                // A local FontSize takes precedence over the style's font size, so this label uses
                // Font12 with the rest of Gray3_Font14_Light.
                hoursSubLabel.FontSize = AppConstants.Font12;
                hoursSubLabel.SetBinding(Label.TextProperty, new Binding("HoursSubText"));
                hoursColumn.Children.Add(hoursSubLabel);

                row.Children.Add(hoursColumn);

                var chevron = new SvgCachedImage
                {
                    WidthRequest = 10d,
                    HeightRequest = 15d,
                    Margin = new Thickness(0d, 0d, 15d, 0d),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                // The cast is needed because LoadImage returns object. The chevron's source is
                // fixed rather than bound.
                chevron.Source = (ImageSource)LoadImage("chevron_right.svg");
                row.Children.Add(chevron);

                content.Children.Add(row);
                dayRow.Children.Add(content);
                return dayRow;
            }

            /// <summary>
            /// Walks parentValues in order and returns the first named match from FindByName on any
            /// Element. Returns null if nothing matches or no element is present.
            /// </summary>
            private object FindReference(string name)
            {
                foreach (var element in parentValues.OfType<Element>())
                {
                    var found = element.FindByName<object>(name);
                    if (found != null)
                        return found;
                }
                return null;
            }

            /// <summary>
            /// Resource lookup order is each VisualElement in parentValues first, then
            /// Application.Current. The first dictionary holding the key wins even if its value is
            /// not a Style, in which case null is returned without searching further.
            /// </summary>
            private Style FindStyle(string key)
            {
                foreach (var element in parentValues.OfType<VisualElement>())
                {
                    if (element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value as Style;
                }
                // Both Application.Current and its Resources are null-checked, so the method
                // yields null instead of throwing when it runs outside a running application.
                if (Application.Current != null && Application.Current.Resources != null
                    && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue as Style;
                return null;
            }

            /// <summary>
            /// ProvideValue is called with a null service provider. The result is returned as
            /// object so it can go straight into a Setter's Value, and callers cast it where a
            /// typed ImageSource is needed.
            /// </summary>
            private static object LoadImage(string source)
            {
                var image = new ImageResourceExtension { Source = source };
                return ((IMarkupExtension)image).ProvideValue(null);
            }
        }
    }
}
