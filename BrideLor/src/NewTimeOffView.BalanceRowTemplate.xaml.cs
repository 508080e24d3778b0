/*
 * Builds one balance row for a time-off page as a Xamarin.Forms grid. The row's labels bind to the
 * item's own binding context, while column widths, margins and the visibility of the used-hours
 * block bind to the page's binding context through the element named "vwNewTimeOffView".
 * LoadDataTemplate resolves that element and every style through FindReference and FindResource.
 * Both helpers search parentValues in order, and FindResource then falls back to application-wide
 * resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrideLor {
    public partial class NewTimeOffView : global::Xamarin.Forms.ContentPage, ITapLock {
        private sealed partial class BalanceRowTemplate {
            /// <summary>
            /// Returns a 4-row, 2-column Grid. Row 0 holds the benefit description, row 1 the
            /// available title and the used-title block, row 2 the "available" caption and row 3 a
            /// separator spanning both columns.
            /// </summary>
            internal object LoadDataTemplate() {
                // This lookup must run before any binding below, because every page-level binding
                // uses the found element as its source. If no name scope holds the name, the value
                // is null.
                var view = FindReference("vwNewTimeOffView");

                var grid = new Grid
                {
                    ColumnSpacing = 0.0,
                    RowSpacing = 0.0
                };
                // All four rows size to their content, so a row whose only child is hidden
                // collapses.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var policyColumn = new ColumnDefinition();
                // Each column width comes from the page's binding context, so every row created
                // from this template shares the same column split.
                policyColumn.SetBinding(ColumnDefinition.WidthProperty, new Binding("BindingContext.PolicyColumnWidth", source: view));
                grid.ColumnDefinitions.Add(policyColumn);

                var usedHoursColumn = new ColumnDefinition();
                usedHoursColumn.SetBinding(ColumnDefinition.WidthProperty, new Binding("BindingContext.UsedHoursColumnWidth", source: view));
                grid.ColumnDefinitions.Add(usedHoursColumn);

                var benefitDescriptionLabel = new Label
                {
                    Margin = new Thickness(20.0, 15.0, 0.0, 0.0),
                    AutomationId = "lblBenefitDescription",
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                AutomationProperties.SetIsInAccessibleTree(benefitDescriptionLabel, true);
                Grid.SetRow(benefitDescriptionLabel, 0);
                Grid.SetColumn(benefitDescriptionLabel, 0);
                // A missing key yields null, and casting null to Style leaves the label without a
                // style. A resource stored under the key that is not a Style throws
                // InvalidCastException here.
                benefitDescriptionLabel.Style = (Style)FindResource("Gray2_Font14_Default");
                benefitDescriptionLabel.SetBinding(Label.TextProperty, new Binding("BenefitDescriptionUpperCased"));
                benefitDescriptionLabel.LineBreakMode = LineBreakMode.TailTruncation;
                // While the page's ShowUsedHours matches "False", the setter below replaces the
                // 20-unit left inset with 0. For example, the margin goes from (20, 15, 0, 0) to
                // (0, 15, 0, 0), so the description is centred in its column without being pushed
                // right.
                var benefitDescriptionTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("BindingContext.ShowUsedHours", source: view),
                    Value = "False"
                };
                benefitDescriptionTrigger.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0.0, 15.0, 0.0, 0.0) });
                benefitDescriptionLabel.Triggers.Add(benefitDescriptionTrigger);
                grid.Children.Add(benefitDescriptionLabel);

                var availableTitleLabel = new Label
                {
                    Margin = new Thickness(20.0, 7.0, 0.0, 0.0),
                    AutomationId = "lblAvailableTitle",
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                AutomationProperties.SetIsInAccessibleTree(availableTitleLabel, true);
                Grid.SetRow(availableTitleLabel, 1);
                Grid.SetRowSpan(availableTitleLabel, 1);
                Grid.SetColumn(availableTitleLabel, 0);
                availableTitleLabel.Style = (Style)FindResource("Gray2_Font28_Light");
                // Unlike the caption in row 2, this text is bound to the item and changes with it.
                availableTitleLabel.SetBinding(Label.TextProperty, new Binding("AvailableTitleText"));
                var availableTitleTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("BindingContext.ShowUsedHours", source: view),
                    Value = "False"
                };
                // The same ShowUsedHours rule as the description label applies here, and only the
                // left margin changes.
                availableTitleTrigger.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0.0, 7.0, 0.0, 0.0) });
                availableTitleLabel.Triggers.Add(availableTitleTrigger);
                grid.Children.Add(availableTitleLabel);

                var availableHoursLabel = new Label
                {
                    Margin = new Thickness(20.0, 7.0, 0.0, 15.0),
                    AutomationId = "lblAvailableOrUsedHours",
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                AutomationProperties.SetIsInAccessibleTree(availableHoursLabel, true);
                Grid.SetRow(availableHoursLabel, 2);
                Grid.SetColumn(availableHoursLabel, 0);
                availableHoursLabel.Style = (Style)FindResource("Gray2_Font14_Light");
                var availableText = new global::BrideLor.Helpers.StringResourceExtension { Text = "lblAvailable" };
                // The text is resolved once, when the row is built, through the markup extension
                // with a null service provider. It is a fixed string, not a binding, so it does
                // not follow later changes.
                availableHoursLabel.Text = (string)((global::Xamarin.Forms.Xaml.IMarkupExtension)availableText).ProvideValue(null);
                var availableHoursTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("BindingContext.ShowUsedHours", source: view),
                    Value = "False"
                };
                availableHoursTrigger.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0.0, 7.0, 0.0, 15.0) });
                availableHoursLabel.Triggers.Add(availableHoursTrigger);
                grid.Children.Add(availableHoursLabel);

                // The right margin of 20 mirrors the 20-unit left inset of the column-0 labels.
                var usedTitleStack = new StackLayout
                {
                    Margin = new Thickness(0.0, 0.0, 20.0, 0.0),
                    Spacing = 5.0,
                    AutomationId = "lblUsedTitleText",
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Orientation = StackOrientation.Vertical
                };
                AutomationProperties.SetIsInAccessibleTree(usedTitleStack, true);
                Grid.SetRow(usedTitleStack, 1);
                Grid.SetColumn(usedTitleStack, 1);
                // The stack is bound directly to ShowUsedHours, so when the flag is false the
                // used-hours text disappears. In that same state the triggers above drop the left
                // margins in column 0.
                usedTitleStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ShowUsedHours", source: view));

                var usedTitleLabel = new Label
                {
                    VerticalTextAlignment = TextAlignment.Center
                };
                usedTitleLabel.Style = (Style)FindResource("Gray3_Font14_Light");
                // Added as the stack's only child; the stack supplies the grid placement and
                // visibility.
                usedTitleLabel.SetBinding(Label.TextProperty, new Binding("UsedTitleTextFormatted"));
                usedTitleStack.Children.Add(usedTitleLabel);
                grid.Children.Add(usedTitleStack);

                var separator = new BoxView();
                Grid.SetRow(separator, 3);
                Grid.SetColumn(separator, 0);
                // Spanning both columns draws the separator under the whole row whatever the bound
                // column widths are.
                Grid.SetColumnSpan(separator, 2);
                separator.Style = (Style)FindResource("Gray6_Separator");
                grid.Children.Add(separator);

                return grid;
            }

            /// <summary>
            /// Returns the first non-null match from the name scope of any bindable object in
            /// parentValues, checked in enumeration order. Non-bindable entries and objects without
            /// a name scope are skipped.
            /// </summary>
            private object FindReference(string name) {
                foreach (var value in parentValues) {
                    if (value is BindableObject bindable) {
                        var nameScope = NameScope.GetNameScope(bindable);
                        var found = nameScope?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }
                // Reached when nothing matched; callers then use null as the binding source.
                return null;
            }

            /// <summary>
            /// Looks up a resource key in the Resources of each VisualElement in parentValues,
            /// checked in order, so a nearer entry wins over later ones.
            /// </summary>
            private object FindResource(string key) {
                foreach (var value in parentValues) {
                    if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                        return resource;
                }
                // Application resources are consulted only after every element in parentValues has
                // missed, and only when an application instance exists.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appResource))
                    return appResource;
                // A null result becomes a null Style in LoadDataTemplate rather than an exception.
                return null;
            }
        }
    }
}
