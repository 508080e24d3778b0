/*
 * Builds the view for one schedule entry: a horizontal StackLayout holding one label whose text is
 * bound to Times. LoadDataTemplate creates the controls and styles the label with
 * FindStaticResource, which searches the given elements, then parentValues, then application
 * resources.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace BrideLor {
    public partial class NewTimeOffDetailsView : global::Xamarin.Forms.ContentPage {
        
        private sealed partial class DayTemplateParts {
            internal sealed class ScheduleTemplate {
                internal object[] parentValues;
                internal NewTimeOffDetailsView root;
                public ScheduleTemplate() {
                }
                
                internal object LoadDataTemplate() {
                    var timesLayout = new StackLayout
                    {
                        Margin = new Thickness(0d, 0d, 0d, 0d),
                        Padding = new Thickness(0d),
                        Orientation = StackOrientation.Horizontal,
                    };
                    var timesLabel = new Label
                    {
                        AutomationId = "lblScheduledTime",
                        VerticalOptions = LayoutOptions.Center,
                    };
                    // The search tries the label, then the layout, so a key defined on either
                    // wins; a missing key throws.
                    timesLabel.Style = (Style)FindStaticResource("Gray2_Font14_Light", timesLabel, timesLayout);
                    // Times is resolved against whatever BindingContext the label receives.
                    timesLabel.SetBinding(Label.TextProperty, new Binding("Times"));
                    timesLayout.Children.Add(timesLabel);
                    return timesLayout;
                }

                private object FindStaticResource(string key, params object[] elements) {
                    // The first match returns, so earlier entries shadow later ones with the same
                    // key; a null parentValues counts as empty.
                    IEnumerable<object> lookup = elements.Concat(parentValues ?? new object[0]);
                    foreach (var candidate in lookup) {
                        // Candidates of other types are skipped.
                        if (candidate is VisualElement provider && provider.Resources.TryGetValue(key, out var value)) {
                            return value;
                        }
                        if (candidate is ResourceDictionary dictionary && dictionary.TryGetValue(key, out var dictionaryValue)) {
                            return dictionaryValue;
                        }
                    }
                    // If Application.Current is null, the search ends at the exception.
                    if (Application.Current is Application application && application.Resources.TryGetValue(key, out var applicationValue)) {
                        return applicationValue;
                    }
                    throw new KeyNotFoundException("StaticResource not found for key " + key);
                }
            }
        }
    }
}
