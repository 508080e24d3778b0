/*
 * Builds the list-cell template for a chat conversation that shows an item's date and time side by
 * side, split by a small SVG dot and bound to the item's DisplayDate and DisplayTime. Label styles
 * are looked up in the page's resources first and then in the application's.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace BrideLor
{
    public partial class ChatConversationView : ContentPage
    {
        private DataTemplate CreateDateTimeTemplate()
        {
            // The factory runs for each cell the list creates, so every cell gets its own labels
            // and image, and the bindings resolve against that cell's BindingContext.
            return new DataTemplate(() =>
            {
                var dateLabel = new Label
                {
                    Margin = new Thickness(0, 2, 0, 0),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Style = ResolveStyle("Gray2_Font13_Default")
                };
                dateLabel.SetBinding(Label.TextProperty, "DisplayDate");

                var separator = new SvgCachedImage
                {
                    WidthRequest = 3,
                    HeightRequest = 3,
                    Margin = new Thickness(0, 10, 0, 10),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "punch_out.svg" }).ProvideValue(null)
                };

                var timeLabel = new Label
                {
                    Margin = new Thickness(0, 2, 0, 0),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Style = ResolveStyle("Gray2_Font13_Default")
                };
                timeLabel.SetBinding(Label.TextProperty, "DisplayTime");

                // EndAndExpand on the date and StartAndExpand on the time share the spare width,
                // so the pair meets at the dot in the middle of the row.
                var row = new StackLayout
                {
                    Padding = new Thickness(0, 5, 0, 10),
                    Orientation = StackOrientation.Horizontal,
                    Children = { dateLabel, separator, timeLabel }
                };

                var grid = new Grid
                {
                    Padding = new Thickness(0, 2, 0, 2)
                };
                grid.Children.Add(row);

                return new ViewCell { View = grid };
            });
        }

        private Style ResolveStyle(string key)
        {
            // A key found on the page wins. Otherwise the application dictionary is used, and its
            // indexer throws if the key is missing there too.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }
    }
}
