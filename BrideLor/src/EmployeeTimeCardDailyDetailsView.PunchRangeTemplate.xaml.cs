/*
 * Builds the visual for one punch range as an indented horizontal row reading "start - end", with
 * the two ends bound to DisplayStart and DisplayEnd. LoadDataTemplate creates the three labels and
 * asks FindStyle for the shared "PunchText" style. FindStyle looks first through the element
 * resources in parentValues and then through the application resources.
 */
using System;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class EmployeeTimeCardDailyDetailsView : ContentPage, ITapLock
    {
        private sealed class PunchRangeTemplate
        {
            /// <summary>
            /// Searched in array order by FindStyle, where non-VisualElement entries are skipped;
            /// when null, only application resources are consulted.
            /// </summary>
            internal object[] parentValues;
            internal EmployeeTimeCardDailyDetailsView root;

            public PunchRangeTemplate() { }

            internal object LoadDataTemplate()
            {
                // The left padding of 40 indents the row, and zero spacing leaves the separator's
                // own spaces as the only gap between times.
                var stackLayout = new StackLayout
                {
                    Padding = new Thickness(40, 5, 0, 0),
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };

                var startLabel = new Label();
                startLabel.Style = FindStyle("PunchText");
                startLabel.FontSize = AppConstants.Font16;
                // The path resolves against the BindingContext the row inherits, so each displayed
                // item must expose DisplayStart and DisplayEnd.
                startLabel.SetBinding(Label.TextProperty, new Binding("DisplayStart"));
                stackLayout.Children.Add(startLabel);

                var separatorLabel = new Label();
                separatorLabel.Style = FindStyle("PunchText");
                separatorLabel.FontSize = AppConstants.Font16;
                separatorLabel.Text = " - ";
                stackLayout.Children.Add(separatorLabel);

                var endLabel = new Label();
                endLabel.Style = FindStyle("PunchText");
                endLabel.FontSize = AppConstants.Font16;
                endLabel.SetBinding(Label.TextProperty, new Binding("DisplayEnd"));
                stackLayout.Children.Add(endLabel);

                return stackLayout;
            }

            /// <summary>
            /// Returns the first match found, so a nearer parent's "PunchText" hides an
            /// application-level one; a non-Style resource under the key makes the cast throw.
            /// </summary>
            private Style FindStyle(string key)
            {
                if (parentValues != null)
                {
                    foreach (var value in parentValues)
                    {
                        if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                            return (Style)resource;
                    }
                }

                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appResource))
                    return (Style)appResource;

                // An unknown key stops template creation instead of silently leaving the labels
                // unstyled.
                throw new InvalidOperationException($"StaticResource not found for key {key}");
            }
        }

        private sealed partial class PunchEntryTemplate
        {
            internal object[] parentValues;
            internal EmployeeTimeCardDailyDetailsView root;

            public PunchEntryTemplate() { }
        }
    }
}
