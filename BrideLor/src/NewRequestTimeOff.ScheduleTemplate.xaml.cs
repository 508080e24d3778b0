/*
 * Builds the row template for schedule items in code rather than XAML. Each row is a horizontal
 * layout holding a warning icon, a time label and an hours label. All three are bound by name to
 * properties of the item's binding context. Label styles are looked up by key through GetStyle,
 * which checks the page's own resources before the application's.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.ViewModels;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	public partial class NewRequestTimeOff : ContentPage
	{
        DataTemplate CreateScheduleTemplate()
        {
            // The factory runs once for each templated item, so every row gets new controls whose
            // bindings resolve against that item's BindingContext.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout
                {
                    Padding = new Thickness(0),
                    Margin = new Thickness(0, 0, 0, 10),
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };

                var warningIcon = new SvgCachedImage
                {
                    Margin = new Thickness(0, 0, 10, 0),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 15,
                    WidthRequest = 15
                };
                // The icon shows only while IsImpactedByTimeOff is true. A hidden child takes no
                // space in the StackLayout, so the time label then starts the row.
                warningIcon.SetBinding(VisualElement.IsVisibleProperty, "IsImpactedByTimeOff");
                // The markup extension is called directly in code to turn the resource name into
                // an ImageSource, and null is passed as its service provider.
                warningIcon.Source = (ImageSource)new ImageResourceExtension { Source = "warning_yellow.svg" }.ProvideValue(null);
                layout.Children.Add(warningIcon);

                var timeLabel = new Label
                {
                    AutomationId = "lblScheduleTime",
                    Style = GetStyle("Gray2_Font13_Light"),
                    VerticalOptions = LayoutOptions.Center
                };
                // Binding paths are plain strings, so renaming Times, Hours or IsImpactedByTimeOff
                // on the item type breaks the row without a compile error.
                timeLabel.SetBinding(Label.TextProperty, "Times");
                layout.Children.Add(timeLabel);

                var hoursLabel = new Label
                {
                    AutomationId = "lblScheduleHours",
                    Margin = new Thickness(10, 0, 0, 0),
                    Style = GetStyle("Gray2_Font13_Default"),
                    VerticalOptions = LayoutOptions.Center
                };
                hoursLabel.SetBinding(Label.TextProperty, "Hours");
                layout.Children.Add(hoursLabel);

                return layout;
            });
        }

        /// <summary>
        /// Page resources take precedence, so a Gray2_Font13_Light style defined on this page
        /// overrides an application-wide one with the same key.
        /// </summary>
        Style GetStyle(string key)
        {
            object style;
            if (Resources != null && Resources.TryGetValue(key, out style))
                return (Style)style;
            // Indexing the application dictionary throws when the key exists in neither place, so
            // every style key used above must be defined somewhere.
            return (Style)Application.Current.Resources[key];
        }
    }
}
