/*
 * Builds in code the layout for one earning detail: a white vertical stack holding a horizontal
 * row, with a description label on the left and an amount label on the right, each bound to a
 * property of the binding context. Styles are looked up by key, first in the resources of the
 * elements in parentValues and then in the application's resources.
 */
using Xamarin.Forms;
namespace BrideLor {
    public partial class EmployeePayPeriodTimeCardView : global::Xamarin.Forms.ContentPage, ITapLock {
        private sealed class EarningDetailTemplate {
            internal object[] parentValues;
            internal EmployeePayPeriodTimeCardView root;
            public EarningDetailTemplate() {
            }
            /// <summary>
            /// Each call builds a new element tree, so every item gets its own labels, and the
            /// bindings resolve against whatever BindingContext the returned layout receives.
            /// </summary>
            internal object LoadDataTemplate() {
                var layout = new StackLayout {
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = AppConstants.ColorWhite,
                    Padding = new Thickness(0),
                    Orientation = StackOrientation.Vertical
                };
                var details = new global::Xamarin.Forms.StackLayout {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 0,
                    Padding = new Thickness(0, 10, 10, 10),
                    Orientation = StackOrientation.Horizontal
                };
                // StartAndExpand lets the description take the spare width, which pushes the
                // amount label to the right end of the row.
                var earningdescription = new global::Xamarin.Forms.Label {
                    Margin = new Thickness(15, 5, 0, 0),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start
                };
                earningdescription.Style = FindStyle("Gray3_Font14_Light");
                earningdescription.SetBinding(global::Xamarin.Forms.Label.TextProperty, "EarningDescription");
                details.Children.Add(earningdescription);
                var amount = new global::Xamarin.Forms.Label {
                    Margin = new Thickness(0, 5, 25, 0),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.End
                };
                amount.Style = FindStyle("Gray2_Font20_Default");
                amount.SetBinding(global::Xamarin.Forms.Label.TextProperty, "AmountFormatted");
                details.Children.Add(amount);
                layout.Children.Add(details);
                return layout;
            }
            /// <summary>
            /// Returns the first match in parentValues order, so an element listed earlier wins. A
            /// matching resource that is not a Style yields null instead of falling through to the
            /// application's resources. A key found nowhere also returns null, and the label keeps
            /// its default style.
            /// </summary>
            private Style FindStyle(string key) {
                if (parentValues != null) {
                    foreach (var value in parentValues) {
                        // Entries that are not VisualElements are skipped.
                        if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                            return resource as Style;
                    }
                }
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appResource))
                    return appResource as Style;
                return null;
            }
        }
        private sealed partial class PayPeriodRowTemplate {
            internal object[] parentValues;
            internal EmployeePayPeriodTimeCardView root;
            public PayPeriodRowTemplate() {
            }
        }
    }
}
