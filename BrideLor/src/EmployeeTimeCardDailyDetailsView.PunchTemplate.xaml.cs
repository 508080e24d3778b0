/*
 * Builds, in code, the two-column row template for one punch pair on the daily time card page: the
 * in punch on the left, the out punch on the right. Each side is a framed horizontal strip holding
 * an SVG icon, a text label and a time label, all bound to properties of the row's item. A tap on
 * either strip passes that item to an edit command taken from the page's own BindingContext.
 * FindStyle supplies the shared "PunchText" style, looking first in page resources and then in
 * application resources.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class EmployeeTimeCardDailyDetailsView : ContentPage, ITapLock
    {
        /// <summary>
        /// Returns a Grid typed as object. It has one auto-height row and two equal star columns,
        /// so each punch gets half the width whatever the content.
        /// </summary>
        internal object LoadPunchTemplate()
        {
            var grid = new Grid
            {
                AutomationId = "gdPunches",
                Margin = new Thickness(5, 5, 6, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 5,
                ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                },
                RowDefinitions = {
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var inFrame = new Frame
            {
                Padding = new Thickness(1),
                CornerRadius = 3,
                OutlineColor = AppConstants.ColorGray5,
                HasShadow = false,
            };
            Grid.SetRow(inFrame, 0);
            Grid.SetColumn(inFrame, 0);
            // When ValidInPunch is false only the frame is hidden. Column 0 stays defined, so the
            // out punch still sits in the right half.
            inFrame.SetBinding(VisualElement.IsVisibleProperty, "ValidInPunch");

            var inLayout = new StackLayout
            {
                Padding = new Thickness(5, 0, 5, 0),
                Spacing = 5,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorGray6,
            };
            var inTap = new TapGestureRecognizer();
            // Because source is the page, the path runs through the page's BindingContext rather
            // than the row item, so the command comes from the page's view model. The "."
            // parameter binding then hands the row's own binding context, the punch item, to that
            // command.
            inTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.EditInPunchCommand", source: this));
            inTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            inLayout.GestureRecognizers.Add(inTap);

            inLayout.Children.Add(new SvgCachedImage
            {
                WidthRequest = 10,
                HeightRequest = 10,
                Margin = new Thickness(5, 10, 5, 10),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Source = (ImageSource)new ImageResourceExtension { Source = "punch_in.svg" }.ProvideValue(null),
            });

            var inTextLabel = new Label
            {
                Margin = new Thickness(0, 2, 0, 0),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = FindStyle("PunchText"),
                FontFamily = (string)new OnPlatform<string>
                {
                    iOS = "GrapheinPro-Book",
                    Android = "sans-serif",
                }
            };
            inTextLabel.SetBinding(Label.TextProperty, "InText");
            inLayout.Children.Add(inTextLabel);

            var inTimeLabel = new Label
            {
                Margin = new Thickness(0, 2, 5, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = FindStyle("PunchText"),
            };
            inTimeLabel.SetBinding(Label.TextProperty, "InTime");
            inLayout.Children.Add(inTimeLabel);

            inFrame.Content = inLayout;
            grid.Children.Add(inFrame);

            var outFrame = new Frame
            {
                Padding = new Thickness(1),
                CornerRadius = 3,
                OutlineColor = AppConstants.ColorGray5,
                HasShadow = false,
            };
            Grid.SetRow(outFrame, 0);
            Grid.SetColumn(outFrame, 1);
            // Works like the in frame, bound to ValidOutPunch in column 1. If the in punch is
            // hidden, this frame still stays in the right half.
            outFrame.SetBinding(VisualElement.IsVisibleProperty, "ValidOutPunch");

            var outLayout = new StackLayout
            {
                Padding = new Thickness(5, 0, 5, 0),
                Spacing = 5,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorGray6,
            };
            var outTap = new TapGestureRecognizer();
            // Same page-level command lookup as the in strip, but through EditOutPunchCommand. The
            // tapped row item is again the parameter.
            outTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.EditOutPunchCommand", source: this));
            outTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            outLayout.GestureRecognizers.Add(outTap);

            outLayout.Children.Add(new SvgCachedImage
            {
                WidthRequest = 10,
                HeightRequest = 10,
                Margin = new Thickness(5, 10, 5, 10),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Source = (ImageSource)new ImageResourceExtension { Source = "punch_out.svg" }.ProvideValue(null)
            });

            var outTextLabel = new Label
            {
                Margin = new Thickness(0, 2, 0, 0),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = FindStyle("PunchText"),
                FontFamily = (string)new OnPlatform<string>
                {
                    iOS = "GrapheinPro-Book",
                    Android = "sans-serif",
                },
            };
            outTextLabel.SetBinding(Label.TextProperty, "OutText");
            outLayout.Children.Add(outTextLabel);

            var outTimeLabel = new Label
            {
                Margin = new Thickness(0, 2, 5, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = FindStyle("PunchText")
            };
            outTimeLabel.SetBinding(Label.TextProperty, "OutTime");
            outLayout.Children.Add(outTimeLabel);

            outFrame.Content = outLayout;
            grid.Children.Add(outFrame);

            return grid;
        }

        /// <summary>
        /// Page resources take precedence over application resources. For example, a "PunchText"
        /// defined only in the app dictionary fails the first lookup and is returned by the second.
        /// The method returns null if the key is found nowhere or the stored value is not a Style,
        /// because of the "as" cast. A null Style leaves the label at its default look.
        /// </summary>
        Style FindStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
