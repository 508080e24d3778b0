/*
 * Builds a DataTemplate whose rows show a green check SVG followed by a label with the item's
 * FormattedApprovalText, laid out horizontally. The check and the text each take a style looked up
 * by key.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class ManageEmployeeTimeCardView : ContentView, ITapLock
    {
        private DataTemplate CreateApprovalTemplate()
        {
            // The factory lambda runs once for each row created, so every row gets its own layout,
            // image and label.
            return new DataTemplate(() =>
            {
                var approvalLayout = new StackLayout
                {
                    Padding = new Thickness(0.0),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal
                };

                var checkImage = new SvgCachedImage
                {
                    Style = FindStyle("CheckStyle")
                };
                var checkSource = new ImageResourceExtension
                {
                    Source = "check_green.svg"
                };
                // The image extension is run directly in code rather than from XAML, so no service
                // provider is passed to ProvideValue.
                checkImage.Source = (ImageSource)((IMarkupExtension)checkSource).ProvideValue(null);
                approvalLayout.Children.Add(checkImage);

                var approvalLabel = new Label
                {
                    Margin = new Thickness(0.0, 0.0, 20.0, 0.0),
                    HorizontalTextAlignment = TextAlignment.Start,
                    Style = FindStyle("DarkFontTCDetails")
                };
                // The binding path resolves against each row's BindingContext, and word wrap lets
                // long approval text span lines.
                approvalLabel.SetBinding(Label.TextProperty, "FormattedApprovalText");
                approvalLabel.LineBreakMode = LineBreakMode.WordWrap;
                approvalLayout.Children.Add(approvalLabel);

                return approvalLayout;
            });
        }

    }
}
