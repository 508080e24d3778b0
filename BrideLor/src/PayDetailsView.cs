/*
 * Builds, in code, the list cells for a pay-details view and exposes a bindable IsYearToDate flag.
 * Each template class's LoadDataTemplate creates labels bound to the row's binding context
 * ("DeductionKey", "Value"), wraps them in StackLayouts with per-platform padding and returns them
 * in a ViewCell. Label styles come from FindStyle, which searches the template's parentValues
 * before the application resources, so parentValues should be set before LoadDataTemplate runs.
 */
using Xamarin.Forms.Xaml.Diagnostics;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml.Internals;
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using BrideLor;
namespace BrideLor {
    public partial class PayDetailsView : global::Xamarin.Forms.ContentView {
        /// <summary>
        /// Bindable boolean registered under the name "IsYearToDate", defaulting to false.
        /// </summary>
        public static readonly global::Xamarin.Forms.BindableProperty IsYearToDateProperty = global::Xamarin.Forms.BindableProperty.Create("IsYearToDate", typeof(bool), typeof(PayDetailsView), ((object)(default(bool))));

        /// <summary>
        /// Parents are checked in array order and the first VisualElement whose own Resources hold
        /// the key wins. A matching entry that is not a Style makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private static Style FindStyle(object[] parentValues, string key) {
            if (parentValues != null) {
                foreach (var parent in parentValues) {
                    // Parents that are not VisualElements are skipped rather than failing the
                    // lookup.
                    var provider = parent as global::Xamarin.Forms.VisualElement;
                    // IResourcesProvider (with IsResourcesCreated) is internal in Xamarin.Forms 5, so
                    // the element's Resources are read directly.
                    if (provider != null && provider.Resources.TryGetValue(key, out var value))
                        return (Style)value;
                }
            }
            // Reached when parentValues is null or no parent holds the key; the application
            // dictionary's indexer throws if the key is missing there as well.
            return (Style)Application.Current.Resources[key];
        }

        private sealed class DeductionTotalTemplate {
            internal object[] parentValues;
            internal PayDetailsView root;
            public DeductionTotalTemplate() {
            }
            /// <summary>
            /// Produces a single horizontal row with a separator area on the left and the bold
            /// total on the right.
            /// </summary>
            internal object LoadDataTemplate() {
                // A HeightRequest of 0.5 draws a thin gray rule instead of a full-height block.
                var separator = new ContentView {
                    HeightRequest = 0.5,
                    BackgroundColor = AppConstants.ColorGray5
                };
                // FillAndExpand lets the separator take the row's spare width, which pushes the
                // total label to the far end.
                var separatorContainer = new ContentView {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new OnPlatform<Thickness> {
                        Android = new Thickness(20, 10, 20, 0),
                        iOS = new Thickness(20, 5, 20, 5)
                    },
                    Content = separator
                };

                var totalLabel = new Label {
                    HorizontalOptions = LayoutOptions.End,
                    Style = FindStyle(parentValues, "BoldDetailValue")
                };
                // Text follows the "Value" property of whatever object the cell is bound to.
                totalLabel.SetBinding(Label.TextProperty, "Value");

                var totalLayout = new StackLayout {
                    AutomationId = "totalTemplateListItem",
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Padding = new OnPlatform<Thickness> {
                        Android = new Thickness(26, 5, 26, 5),
                        iOS = new Thickness(20, 5, 20, 5)
                    }
                };
                totalLayout.Children.Add(totalLabel);

                var rowLayout = new StackLayout {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal
                };
                rowLayout.Children.Add(separatorContainer);
                rowLayout.Children.Add(totalLayout);

                // Returned as object so the method can serve as a DataTemplate's content factory.
                return new ViewCell { View = rowLayout };
            }
        }
        private sealed class DeductionTemplate {
            internal object[] parentValues;
            internal PayDetailsView root;
            public DeductionTemplate() {
            }
            /// <summary>
            /// Unlike the total row, key and value are stacked vertically, so the value appears
            /// below its deduction name.
            /// </summary>
            internal object LoadDataTemplate() {
                var keyLabel = new Label {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Style = FindStyle(parentValues, "DetailValueLeftAligned")
                };
                keyLabel.SetBinding(Label.TextProperty, "DeductionKey");

                var valueLabel = new Label {
                    HorizontalOptions = LayoutOptions.End,
                    Style = FindStyle(parentValues, "DetailValue")
                };
                valueLabel.SetBinding(Label.TextProperty, "Value");

                // Android uses 26 units of side padding here against 20 on iOS, matching the total
                // row's text inset.
                var itemLayout = new StackLayout {
                    AutomationId = "dataTemplateListItem",
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Vertical,
                    Padding = new OnPlatform<Thickness> {
                        Android = new Thickness(26, 10, 26, 0),
                        iOS = new Thickness(20, 10, 20, 0)
                    }
                };
                itemLayout.Children.Add(keyLabel);
                itemLayout.Children.Add(valueLabel);

                return new ViewCell { View = itemLayout };
            }
        }
        private sealed partial class UnusedEmptyTemplate {
            /// <summary>
            /// Holds the parent elements that FindStyle would search.
            /// </summary>
            internal object[] parentValues;
            internal PayDetailsView root;
            public UnusedEmptyTemplate() {
            }
        }
    }
}
