/*
 * Builds the visual tree for one row of the benefit details list in code: a ViewCell holding a
 * vertical stack, which holds a three-row grid of labels and a thin separator. The labels bind to
 * PropertyName, PropertyValue and PropertyNote on the row's binding context. Styles come from
 * FindResource, which searches parentValues before the application resources. The note's warning
 * trigger binds to an element that FindReference locates, searching the cell's own name scope
 * first.
 */
using System.Collections.Generic;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrideLor {
    public partial class BenefitDetailsView : global::Xamarin.Forms.ContentPage {
        private sealed partial class DetailRowTemplate {
            internal object LoadDataTemplate() {
                var propertyName = new Label();
                var propertyValue = new Label();
                var propertyNote = new Label();
                var contentGrid = new Grid();
                var separator = new BoxView();
                var itemLayout = new StackLayout();
                var viewCell = new ViewCell();

                // The cell gets its own name scope so the three labels can be found by name. Each
                // StyleId is set to the registered name only when it was still null.
                var nameScope = new NameScope();
                NameScope.SetNameScope(viewCell, nameScope);
                ((INameScope)nameScope).RegisterName("PropertyName", propertyName);
                if (propertyName.StyleId == null)
                    propertyName.StyleId = "PropertyName";
                ((INameScope)nameScope).RegisterName("PropertyValue", propertyValue);
                if (propertyValue.StyleId == null)
                    propertyValue.StyleId = "PropertyValue";
                ((INameScope)nameScope).RegisterName("PropertyNote", propertyNote);
                if (propertyNote.StyleId == null)
                    propertyNote.StyleId = "PropertyNote";

                itemLayout.AutomationId = "BenefitDetailsListItem";
                itemLayout.VerticalOptions = LayoutOptions.Fill;
                itemLayout.Orientation = StackOrientation.Vertical;
                // OnPlatform picks values at runtime. On iOS the row has 22 units of side padding
                // and 4 units of spacing between grid and separator; on Android it has 26 and 0.
                var itemPadding = new OnPlatform<Thickness>();
                itemPadding.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = new Thickness(22, 5, 22, 5) });
                itemPadding.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = new Thickness(26, 5, 26, 5) });
                itemLayout.Padding = itemPadding;
                var itemSpacing = new OnPlatform<double>();
                itemSpacing.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = 4d });
                itemSpacing.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = 0d });
                itemLayout.Spacing = itemSpacing;

                contentGrid.Padding = new Thickness(0, 3, 0, 3);
                contentGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                contentGrid.VerticalOptions = LayoutOptions.FillAndExpand;
                // Three auto-height rows in a single star column stack name, value and note top to
                // bottom at full width.
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                propertyName.AutomationId = "PropertyName";
                Grid.SetRow(propertyName, 0);
                propertyName.Style = (Style)FindResource("BoldLabelStyle");
                propertyName.SetBinding(Label.TextProperty, "PropertyName");
                contentGrid.Children.Add(propertyName);

                propertyValue.AutomationId = "PropertyValue";
                Grid.SetRow(propertyValue, 1);
                propertyValue.Style = (Style)FindResource("InfoStyle");
                propertyValue.SetBinding(Label.TextProperty, "PropertyValue");
                contentGrid.Children.Add(propertyValue);

                propertyNote.AutomationId = "PropertyNote";
                Grid.SetRow(propertyNote, 2);
                // Visibility and text both read PropertyNote. Whether the third row shows depends
                // on what StringToVisibilityConverter returns for that value.
                propertyNote.SetBinding(VisualElement.IsVisibleProperty, new Binding("PropertyNote", converter: StringToVisibilityConverter.Instance));
                propertyNote.Style = (Style)FindResource("NonItalicInfoStyle");
                propertyNote.SetBinding(Label.TextProperty, "PropertyNote");
                // Only Android is given a value here, a bottom margin of 10 below the note.
                var noteMargin = new OnPlatform<Thickness>();
                noteMargin.Android = new Thickness(0, 0, 0, 10);
                propertyNote.Margin = noteMargin;

                // When the bound page-level IsPendingEOI value matches "true", the note's style is
                // replaced by WarningLabelStyle.
                var pendingEoiTrigger = new DataTrigger(typeof(Label));
                // At this point the cell's name scope holds only the three labels. The lookup for
                // vwBenefitDetails therefore reaches the parents' name scopes.
                pendingEoiTrigger.Binding = new Binding("BindingContext.BenefitDetailsModel.IsPendingEOI", source: FindReference("vwBenefitDetails", nameScope));
                pendingEoiTrigger.Value = "true";
                pendingEoiTrigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = FindResource("WarningLabelStyle") });
                propertyNote.Triggers.Add(pendingEoiTrigger);
                contentGrid.Children.Add(propertyNote);

                itemLayout.Children.Add(contentGrid);

                separator.HeightRequest = 1d;
                separator.HorizontalOptions = LayoutOptions.FillAndExpand;
                separator.VerticalOptions = LayoutOptions.Start;
                separator.BackgroundColor = AppConstants.ColorGray6;
                itemLayout.Children.Add(separator);

                // The stack becomes the cell's view, and the cell is returned as the template's
                // content.
                viewCell.View = itemLayout;
                return viewCell;
            }

            /// <summary>
            /// Returns the value from the first VisualElement in parentValues whose Resources
            /// contain the key, in iteration order. If none has it, it reads the application's
            /// resources. It yields null when no dictionary has the key or there is no current
            /// application, and callers cast that result straight to Style.
            /// </summary>
            private object FindResource(string key) {
                foreach (var parent in parentValues) {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
                object appValue = null;
                Application.Current?.Resources?.TryGetValue(key, out appValue);
                return appValue;
            }

            /// <summary>
            /// Searches the given scope first, then the name scope of each BindableObject in
            /// parentValues, in order. Parents that are not bindable, or that have no scope, are
            /// skipped, and null is returned when no scope knows the name.
            /// </summary>
            private object FindReference(string name, INameScope cellScope) {
                var found = cellScope.FindByName(name);
                if (found != null)
                    return found;
                foreach (var parent in parentValues) {
                    if (parent is BindableObject bindable) {
                        found = NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }
                return null;
            }
        }
    }
}
