/*
 * Builds in code the row shown for each allocation: a checkbox image whose SVG follows the item's
 * IsChecked value, a department label, an activity label shown only when the item has labor
 * category items, and a divider line. The nested class keeps a reference to the page so it can
 * resolve styles from the page's or the application's resources and find the named list element. A
 * tap on the row runs a command on that element's BindingContext and passes the tapped item.
 * LoadDataTemplate builds a new Grid and its children on each call.
 */
namespace BrideLor {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using FFImageLoading.Forms;
    using FFImageLoading.Svg.Forms;
    using BrideLor.Helpers;

    public partial class TimeSheetAddAllocationsView : global::Xamarin.Forms.ContentPage, ITapLock {

        private sealed class AllocationItemTemplate {

            private readonly TimeSheetAddAllocationsView _page;

            internal AllocationItemTemplate(TimeSheetAddAllocationsView page) {
                _page = page;
            }

            internal object LoadDataTemplate() {
                var checkImage = new SvgCachedImage {
                    WidthRequest = 15,
                    HeightRequest = 15,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Triggers = {
                        new DataTrigger(typeof(SvgCachedImage)) {
                            // The two triggers are the only place the image Source is set, so an
                            // IsChecked value that matches neither trigger leaves the image with
                            // no source.
                            Binding = new Binding("IsChecked"),
                            Value = "true",
                            Setters = {
                                new Setter {
                                    // SourceProperty is declared on CachedImage and applies here
                                    // because SvgCachedImage derives from it; the resource is
                                    // resolved through ProvideValue on each LoadDataTemplate call.
                                    Property = CachedImage.SourceProperty,
                                    Value = ((IMarkupExtension)new ImageResourceExtension { Source = "checkbox_checked.svg" }).ProvideValue(null)
                                }
                            }
                        },
                        new DataTrigger(typeof(SvgCachedImage)) {
                            Binding = new Binding("IsChecked"),
                            Value = "false",
                            Setters = {
                                new Setter {
                                    Property = CachedImage.SourceProperty,
                                    Value = ((IMarkupExtension)new ImageResourceExtension { Source = "checkbox_unchecked.svg" }).ProvideValue(null)
                                }
                            }
                        }
                    }
                };
                // Row 0, column 0 is the fixed 20-unit column that holds the checkbox.
                Grid.SetRow(checkImage, 0);
                Grid.SetColumn(checkImage, 0);

                var departmentLabel = new Label {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Style = GetStyle("LabelStyle")
                };
                departmentLabel.SetBinding(Label.TextProperty, new Binding("Department"));

                var activityLabel = new Label {
                    HorizontalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Style = GetStyle("LightLabelStyle"),
                    TextColor = AppConstants.ColorGray3
                };
                // The activity text is hidden when HasLaborCategoryItems is false, so such rows
                // show only the department.
                activityLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasLaborCategoryItems"));
                activityLabel.SetBinding(Label.TextProperty, new Binding("Activity"));

                var textStack = new StackLayout {
                    Spacing = 5,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Orientation = StackOrientation.Vertical,
                    Children = { departmentLabel, activityLabel }
                };
                Grid.SetRow(textStack, 0);
                Grid.SetColumn(textStack, 1);

                var line = new BoxView {
                    HeightRequest = 1,
                    Color = AppConstants.ColorGray6
                };
                // The divider spans both columns so it runs under the checkbox as well as the
                // text.
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 2);

                var tapGestureRecognizer = new TapGestureRecognizer();
                // The binding source is the element named vwTimeSheetAllocations and not the row's
                // item, so the path reaches the command on that element's BindingContext.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.CheckedAllocationCommand", source: _page.FindByName<object>("vwTimeSheetAllocations")));
                // The "." path passes the row's own BindingContext, which is the allocation item,
                // as the command parameter.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                // Column 0 is 20 units wide for the checkbox and column 1 takes the remaining
                // width for the text; row 1 is a fixed 2 units high.
                Grid grid = new Grid {
                    ColumnSpacing = 10,
                    RowSpacing = 5,
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(20, GridUnitType.Absolute) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    },
                    RowDefinitions = {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(2, GridUnitType.Absolute) }
                    },
                    GestureRecognizers = { tapGestureRecognizer },
                    Children = { checkImage, textStack, line }
                };
                return grid;
            }

            /// <summary>
            /// Looks in the page's resources first and then in the application's, so a key such as
            /// "LabelStyle" that only the application defines is still found. Returns null when
            /// neither has the key, and the cast throws if the stored value is not a Style.
            /// </summary>
            private Style GetStyle(string key) {
                object value;
                if (_page.Resources != null && _page.Resources.TryGetValue(key, out value))
                    return (Style)value;
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return (Style)value;
                return null;
            }
        }
    }
}
