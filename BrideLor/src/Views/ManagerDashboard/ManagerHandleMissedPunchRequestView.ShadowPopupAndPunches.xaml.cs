/*
 * Part of the manager's missed-punch request page: it reloads page data when the view model
 * reports a change for its services-loaded command, and builds in code a one-row grid holding an
 * in-punch frame and an out-punch frame. Each frame's visibility, label text and time text are
 * bindings to property paths, resolved against the binding context the grid inherits. Label styles
 * are looked up by key in page resources first, then application resources.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Services;
using BrideLor.ViewModels;
using BrideLor.Helpers;
using Telerik.XamarinForms.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor.Views.ManagerDashboard
{
    public partial class ManagerHandleMissedPunchRequestView : ContentPage
    {
        private ManagerHandleMissedPunchRequestViewModel ViewModel;

        private ShadowEffect _popupShadowEffect = new ShadowEffect
        {
            Brush = AppConstants.ColorBlack2.ToBrush(),
            Padding = new Thickness(15),
            Opacity = 0.2
        };

        private async void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a notification naming the services-loaded command triggers a reload; every
            // other property change is ignored.
            if (e.PropertyName == nameof(ManagerHandleMissedPunchRequestViewModel.OnServicesLoadedCommand))
            {
                LoadData();
            }
        }

        private View CreatePunchesTemplate()
        {
            // Two star columns split the width equally between the in and out frames; the single
            // Auto row sizes to the taller frame.
            var grid = new Grid
            {
                AutomationId = "gdPunches",
                Margin = new Thickness(5, 5, 6, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 5,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            grid.Children.Add(CreatePunchFrame(0, "ValidInPunch", "punch_in.svg", new Thickness(5, 10, 0, 10), "InText", "InTime"));
            grid.Children.Add(CreatePunchFrame(1, "ValidOutPunch", "punch_out.svg", new Thickness(5, 10, 5, 10), "OutText", "OutTime"));

            return grid;
        }

        /// <summary>
        /// The string arguments are binding paths, not values: visiblePath drives the whole frame's
        /// IsVisible, so a false value hides both labels and the icon.
        /// </summary>
        private Frame CreatePunchFrame(int column, string visiblePath, string iconSource, Thickness iconMargin, string textPath, string timePath)
        {
            var icon = new SvgCachedImage
            {
                WidthRequest = 10,
                HeightRequest = 10,
                Margin = iconMargin,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = iconSource }).ProvideValue(null)
            };

            var text = new Label
            {
                Margin = new Thickness(0, 3, 0, 0),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = FindStyle("PunchText"),
                FontFamily = Device.RuntimePlatform == Device.iOS
                    ? "GrapheinPro-Book"
                    : Device.RuntimePlatform == Device.Android ? "sans-serif" : null
            };
            text.SetBinding(Label.TextProperty, textPath);

            // End alignment against the text label's StartAndExpand pushes the time to the frame's
            // right edge.
            var time = new Label
            {
                Margin = new Thickness(0, 2, 5, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = FindStyle("PunchText")
            };
            time.SetBinding(Label.TextProperty, timePath);

            var content = new StackLayout
            {
                Padding = new Thickness(5, 0, 5, 0),
                Spacing = 5,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorGray6,
                Children = { icon, text, time }
            };

            var frame = new Frame
            {
                Padding = new Thickness(1),
                CornerRadius = 3,
                BorderColor = AppConstants.ColorGray5,
                HasShadow = false,
                Content = content
            };
            frame.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            Grid.SetRow(frame, 0);
            Grid.SetColumn(frame, column);

            return frame;
        }

        /// <summary>
        /// A key found in page resources that is not a Style returns null without falling back to
        /// application resources; a key found nowhere also yields null.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var style))
            {
                return style as Style;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out style))
            {
                return style as Style;
            }

            return null;
        }
    }
}
