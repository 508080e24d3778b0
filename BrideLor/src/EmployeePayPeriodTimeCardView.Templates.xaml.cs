/*
 * Builds the row content for the pay-period time card view's lists. Each template class carries
 * the view as root along with the parentValues array. ApprovalTextItemTemplate creates content
 * from the view's own LoadDataTemplate, while PayPeriodDailyHoursTemplate and
 * EarningCodeHoursTemplate pass their two fields to a new DayTemplate or EarningDetailTemplate and
 * return what that builds. PendingTimeOffTemplate builds its row in code: a separator line, the
 * dates with total hours, and a "View" label, with the whole row tappable.
 */
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class EmployeePayPeriodTimeCardView
    {
        private sealed partial class DayTemplate
        {
            /// <summary>
            /// Filled in by PayPeriodDailyHoursTemplate from its own fields before LoadDataTemplate
            /// is called.
            /// </summary>
            internal object[] parentValues;
            internal EmployeePayPeriodTimeCardView root;
        }

        /// <summary>
        /// One approval line (check and FormattedApprovalText): the template of the page's
        /// LoadDataTemplate.
        /// </summary>
        private sealed class ApprovalTextItemTemplate
        {
            internal object[] parentValues;
            internal EmployeePayPeriodTimeCardView root;

            internal object LoadDataTemplate()
            {
                // The view's LoadDataTemplate returns object, so it is cast to DataTemplate;
                // CreateContent builds new content on each call, so rows never share one view.
                return ((DataTemplate)root.LoadDataTemplate()).CreateContent();
            }
        }

        /// <summary>
        /// One day of slPayPeriodDailyHours: the row built by DayTemplate.
        /// </summary>
        private sealed class PayPeriodDailyHoursTemplate
        {
            internal object[] parentValues;
            internal EmployeePayPeriodTimeCardView root;

            internal object LoadDataTemplate()
            {
                // A new DayTemplate is made on every call with the same root, and the parentValues
                // array reference is passed along as it is, not copied.
                return new DayTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
            }
        }

        /// <summary>
        /// One earning code of slEarningCodeHours: the row built by EarningDetailTemplate.
        /// </summary>
        private sealed class EarningCodeHoursTemplate
        {
            internal object[] parentValues;
            internal EmployeePayPeriodTimeCardView root;

            internal object LoadDataTemplate()
            {
                // Same hand-off as PayPeriodDailyHoursTemplate, but rows are built by
                // EarningDetailTemplate.
                return new EarningDetailTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
            }
        }

        /// <summary>
        /// One pending time-off request of the PTO list: dates and total hours with a "View" link;
        /// a tap runs the page view model's ShowPTORequestCommand with the request. Written after
        /// LoadTimeOffTemplate in EmployeePayPeriodTimeCardView.TimeOffTemplate, which is not built.
        /// </summary>
        private sealed class PendingTimeOffTemplate
        {
            internal object[] parentValues;
            internal EmployeePayPeriodTimeCardView root;

            internal object LoadDataTemplate()
            {
                var timeOffLayout = new StackLayout { Padding = new Thickness(0), Spacing = 0 };
                var tap = new TapGestureRecognizer();
                // The source is root, not the row item: the item is the row's BindingContext, so
                // the command is looked up on the view's BindingContext (its view model) through
                // this path.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowPTORequestCommand", source: root));
                // Path "." passes the row's own item, the time-off request, as the command
                // parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                timeOffLayout.GestureRecognizers.Add(tap);
                // A BoxView 1 unit high draws the separator above each request.
                timeOffLayout.Children.Add(new BoxView { HeightRequest = 1, BackgroundColor = AppConstants.ColorGray6 });

                var spnDate = new Span();
                spnDate.SetBinding(Span.TextProperty, "DisplayTimeOffDates");
                var spnHoursTotal = new Span();
                // The format starts with two spaces and shows at most two decimals with at least
                // one integer digit: 7.5 gives "  7.5", 8 gives "  8", 0.25 gives "  0.25".
                spnHoursTotal.SetBinding(Span.TextProperty, new Binding("TotalHours", stringFormat: "  {0:#0.##}"));
                var lblDates = new Label
                {
                    Margin = new Thickness(0, 10, 0, 10),
                    TextColor = AppConstants.ColorGray2,
                    FormattedText = new FormattedString
                    {
                        Spans = { spnDate, spnHoursTotal, new Span { Text = " " }, new Span { Text = Localize("lblHours#LOWER") } }
                    }
                };
                // The "View" label has no gesture of its own; a tap anywhere in timeOffLayout runs
                // the command.
                var lblDetails = new Label
                {
                    Margin = new Thickness(0, 0, 0, 10),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = AppConstants.ColorBlue2,
                    FontSize = AppConstants.Font14,
                    Text = Localize("View")
                };

                var viewLayout = new StackLayout { Padding = new Thickness(0), Spacing = 0, HorizontalOptions = LayoutOptions.StartAndExpand };
                viewLayout.Children.Add(lblDates);
                viewLayout.Children.Add(lblDetails);
                // A horizontal row with 15 units of side padding holds the vertical stack of dates
                // and link.
                var rowLayout = new StackLayout { Padding = new Thickness(15, 0, 15, 0), Spacing = 0, Orientation = StackOrientation.Horizontal };
                rowLayout.Children.Add(viewLayout);
                timeOffLayout.Children.Add(rowLayout);
                return timeOffLayout;
            }

            private static string Localize(string key)
            {
                // Calls the markup extension directly from code, with no service provider, and
                // casts its result to string.
                return (string)((IMarkupExtension)new StringResourceExtension { Text = key }).ProvideValue(null);
            }
        }
    }
}
