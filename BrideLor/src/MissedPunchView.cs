/*
 * Builds the list row that shows a labor code category and its currently selected code on the
 * missed punch page. The row is a ViewCell whose labels bind to Category.Name and to
 * SelectedCategory's name and color from the cell's binding context, with a right chevron beside
 * the text and a gray separator underneath. Every style is fetched by key through FindStyle, which
 * searches the elements in parentValues first and then the application resources.
 */
using System.Collections.Generic;

using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class MissedPunchView : ContentPage, ITapLock
    {
        private sealed partial class LaborCodeTemplate
        {
            /// <summary>
            /// Builds a new ViewCell tree on every call, so rows never share view instances; all
            /// text and color come from bindings rather than from values set here.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var laborCodesLabel = new Label
                {
                    AutomationId = "LaborCodesLabel",
                    StyleId = "LaborCodesLabel",
                    Margin = new Thickness(0, 10, 0, 0),
                    Style = FindStyle("RowTitle")
                };
                laborCodesLabel.SetBinding(Label.TextProperty, "Category.Name");

                var nameLabel = new Label
                {
                    AutomationId = "Name",
                    StyleId = "Name",
                    Style = FindStyle("RowData")
                };
                // Color and text both come from SelectedCategory, so the code name is drawn in
                // that code's own color.
                nameLabel.SetBinding(Label.TextColorProperty, "SelectedCategory.LaborCodeColor");
                nameLabel.SetBinding(Label.TextProperty, "SelectedCategory.LaborCodeName");

                var nameLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                nameLayout.Children.Add(nameLabel);

                // StartAndExpand lets this text column take the spare width, which pushes the
                // chevron to the far right of the horizontal row.
                var itemLayout = new StackLayout
                {
                    AutomationId = "slLaborCodesItem",
                    Padding = new Thickness(0, 0, 0, 10),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                itemLayout.Children.Add(laborCodesLabel);
                itemLayout.Children.Add(nameLayout);

                var disclosureImage = new SvgCachedImage
                {
                    AutomationId = "imgDisclosureClose",
                    Style = FindStyle("Chevron_Right")
                };

                var listItemLayout = new StackLayout
                {
                    AutomationId = "slLaborCodesListItem",
                    StyleId = "slLaborCodesListItem",
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal
                };
                listItemLayout.Children.Add(itemLayout);
                listItemLayout.Children.Add(disclosureImage);

                var separator = new BoxView
                {
                    Style = FindStyle("Gray6_Separator")
                };

                // Zero spacing keeps the separator flush beneath the row content.
                var laborCodesLayout = new StackLayout
                {
                    AutomationId = "slLaborCodes",
                    StyleId = "slLaborCodes",
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Fill,
                    Orientation = StackOrientation.Vertical,
                    BackgroundColor = Color.White
                };
                laborCodesLayout.Children.Add(listItemLayout);
                laborCodesLayout.Children.Add(separator);

                return new ViewCell
                {
                    AutomationId = "vcLaborCodesListItem",
                    View = laborCodesLayout
                };
            }

            /// <summary>
            /// The first element in parentValues order that holds the key wins, so nearer entries
            /// can override the application-wide style of the same name.
            /// </summary>
            private Style FindStyle(string key)
            {
                foreach (var parent in parentValues)
                {
                    // Entries that are not VisualElements, or whose Resources are null, are
                    // skipped instead of failing.
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return (Style)value;
                }

                // The null-conditional covers the case where no Application is current, which
                // falls through to the exception.
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return (Style)appValue;

                // A missing key fails while the row is being built rather than leaving a view
                // unstyled.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
