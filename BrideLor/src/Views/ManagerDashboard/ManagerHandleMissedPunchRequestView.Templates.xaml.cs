/*
 * Builds, in code, each row of the missed punch request's punch list: a two-column grid with a
 * framed in-punch cell and a framed out-punch cell. LoadDataTemplate makes a new grid on each call
 * and fills it through CreatePunchFrame. Both cells share one layout and differ only in column,
 * icon and binding paths. All bindings resolve against the row's item.
 */
using BrideLor.Helpers;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor.Views.ManagerDashboard
{
    public partial class ManagerHandleMissedPunchRequestView
    {
        /// <summary>
        /// One row of slPunches: the in punch and the out punch side by side, each shown only when
        /// valid. Written after CreatePunchesTemplate in ManagerHandleMissedPunchRequestView.ShadowPopupAndPunches,
        /// which is not built.
        /// </summary>
        private sealed class PunchPairTemplate
        {
            internal object[] parentValues;
            internal ManagerHandleMissedPunchRequestView root;

            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    AutomationId = "gdPunches",
                    Margin = new Thickness(5, 5, 6, 0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ColumnSpacing = 5
                };
                // Two equal star columns split the row width evenly, less the 5 units of column
                // spacing.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // CreatePunchFrame sets the column itself through Grid.SetColumn, so Children.Add
                // needs no position; the row defaults to 0.
                grid.Children.Add(CreatePunchFrame(0, "ValidInPunch", "punch_in.svg", "InText", "InTime"));
                grid.Children.Add(CreatePunchFrame(1, "ValidOutPunch", "punch_out.svg", "OutText", "OutTime"));
                return grid;
            }

            private static Frame CreatePunchFrame(int column, string visiblePath, string iconSource, string textPath, string timePath)
            {
                var icon = new SvgCachedImage
                {
                    WidthRequest = 10,
                    HeightRequest = 10,
                    Margin = new Thickness(5, 10, 0, 10),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = iconSource }).ProvideValue(null)
                };
                // StartAndExpand on the text pushes the time label to the right end of the cell.
                var text = new Label { HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, TextColor = AppConstants.ColorGray2 };
                text.SetBinding(Label.TextProperty, textPath);
                var time = new Label { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.CenterAndExpand, TextColor = AppConstants.ColorGray2 };
                time.SetBinding(Label.TextProperty, timePath);

                // The 1-unit padding lets the gray border show around the gray inner background as
                // a thin outline.
                var frame = new Frame
                {
                    Padding = new Thickness(1),
                    CornerRadius = 3,
                    BorderColor = AppConstants.ColorGray5,
                    HasShadow = false,
                    Content = new StackLayout
                    {
                        Padding = new Thickness(5, 0, 5, 0),
                        Spacing = 5,
                        Orientation = StackOrientation.Horizontal,
                        BackgroundColor = AppConstants.ColorGray6,
                        Children = { icon, text, time }
                    }
                };
                // When the item's ValidInPunch or ValidOutPunch is false, that frame is hidden.
                // Its star column keeps its share of the width, so that half of the row stays
                // blank.
                frame.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
                Grid.SetColumn(frame, column);
                return frame;
            }
        }
    }
}
