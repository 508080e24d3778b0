/*
 * Builds in code each row of the time sheet approval list: a two-column grid with a small green
 * check on the left and the approval text on the right, wrapped in a ViewCell. The text binds to
 * the item's FormattedApprovedString, and each call returns a fresh set of views.
 */
using BrideLor.Helpers;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class PayPeriodTimeSheetView
    {
        /// <summary>
        /// One approval of lvTimeSheetApproval: a green check and the approver with the date
        /// (FormattedApprovedString), as in PayPeriodTimeCardView.xaml.
        /// </summary>
        private sealed class ApprovalDetailsTemplate
        {
            internal object[] parentValues;
            internal PayPeriodTimeSheetView root;

            /// <summary>
            /// Runs each time the list needs a row, so no views are shared between rows.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    Padding = new Thickness(0, 0, 0, 10),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Star widths of 0.1 and 1 split the row about 1 to 10, so the check column takes
                // about 9% of the width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                // The image source comes from calling the image resource markup extension
                // directly, with no service provider.
                var imgCheck = new SvgCachedImage
                {
                    AutomationId = "imgCheck",
                    WidthRequest = 15,
                    HeightRequest = 15,
                    VerticalOptions = LayoutOptions.Center,
                    Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "check_green.svg" }).ProvideValue(null)
                };
                Grid.SetColumn(imgCheck, 0);
                grid.Children.Add(imgCheck);

                // Word wrapping lets long approver names and dates run onto more lines inside the
                // star column.
                var lblFormattedApprovedString = new Label
                {
                    AutomationId = "lblFormattedApprovedString",
                    TextColor = AppConstants.ColorGray3,
                    FontSize = AppConstants.Font14,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                lblFormattedApprovedString.SetBinding(Label.TextProperty, "FormattedApprovedString");
                Grid.SetColumn(lblFormattedApprovedString, 1);
                grid.Children.Add(lblFormattedApprovedString);

                // ListView rows must be cells, so the grid is wrapped in a ViewCell.
                return new ViewCell { View = grid };
            }
        }
    }
}
