/*
 * Builds the row template for a list of shifts: each row is a horizontal strip with a warning
 * icon, a "start - end" label and a total-hours label, all bound to properties of the row's item.
 * Label styles are looked up on the page first, then on the application.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace BrideLor
{
    public partial class ManageTimeOffDetailsView : global::Xamarin.Forms.ContentPage
    {
        private DataTemplate CreateShiftDetailTemplate()
        {
            // The factory overload makes the template call CreateShiftDetailView once per realized
            // row, so no views are shared between items.
            return new DataTemplate(CreateShiftDetailView);
        }

        private object CreateShiftDetailView()
        {
            var shiftLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0, 0, 0, 10),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };

            var warningImage = new SvgCachedImage
            {
                Margin = new Thickness(0, 0, 10, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 15,
                WidthRequest = 15
            };
            var warningSource = new ImageResourceExtension { Source = "warning_yellow.svg" };
            // The markup extension is run directly in code with no service provider, and its
            // result is cast to ImageSource.
            warningImage.Source = (ImageSource)((IMarkupExtension)warningSource).ProvideValue(null);
            // The icon is shown only while the item's IsImpactedByTimeOff is true.
            warningImage.SetBinding(VisualElement.IsVisibleProperty, "IsImpactedByTimeOff");
            shiftLayout.Children.Add(warningImage);

            var lblShiftDetail = new Label();
            lblShiftDetail.StyleId = "lblShiftDetail";
            lblShiftDetail.Style = FindStyle("Gray2_Font13_Light");
            lblShiftDetail.VerticalOptions = LayoutOptions.CenterAndExpand;
            lblShiftDetail.Margin = new Thickness(0);
            // Separate spans let start and end bind on their own, with a literal separator between
            // them; for example, "9:00" and "17:00" render as "9:00 - 17:00".
            var shiftTimes = new FormattedString();
            var startSpan = new Span();
            startSpan.SetBinding(Span.TextProperty, "StartTime");
            shiftTimes.Spans.Add(startSpan);
            shiftTimes.Spans.Add(new Span { Text = " - " });
            var endSpan = new Span();
            endSpan.SetBinding(Span.TextProperty, "EndTime");
            shiftTimes.Spans.Add(endSpan);
            lblShiftDetail.FormattedText = shiftTimes;
            shiftLayout.Children.Add(lblShiftDetail);

            var lblShiftHours = new Label
            {
                AutomationId = "lblShiftHours",
                Margin = new Thickness(10, 0, 0, 0)
            };
            lblShiftHours.Style = FindStyle("Gray2_Font13_Default");
            lblShiftHours.VerticalOptions = LayoutOptions.Center;
            lblShiftHours.SetBinding(Label.TextProperty, "TotalWorkHours");
            shiftLayout.Children.Add(lblShiftHours);

            return shiftLayout;
        }

        private Style FindStyle(string key)
        {
            // Page-level resources win over application-level ones with the same key.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return (Style)value;
            }
            // If the key is missing here too, the lookup throws rather than returning null.
            return (Style)Application.Current.Resources[key];
        }
    }
}
