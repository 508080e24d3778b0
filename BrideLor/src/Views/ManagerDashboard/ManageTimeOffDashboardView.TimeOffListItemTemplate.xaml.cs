/*
 * Builds, in code, one list row for a manager's time-off entries: a ViewCell whose labels bind to
 * properties of the row's item, with styles and converters looked up by key, first in this view's
 * resources and then in the application's. The two date labels in the header ignore the item for
 * their visibility and follow sort flags on this view's own binding context instead. The status
 * label switches style through triggers on the item's status code. A right chevron and a separator
 * line finish the row.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor.Views.ManagerDashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageTimeOffDashboardView : ContentView, ITapLock
    {
        public ManageTimeOffDashboardView() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Part of ITapLock; it starts null and this code never reads or sets it.
        /// </summary>
        public object TappedObject { get; set; } = null;

        /// <summary>
        /// Local resources win over application-wide ones with the same key. A key found in neither
        /// gives null, so a Style cast from it stays unset and a converter cast from it leaves the
        /// binding with no conversion.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // Guards the case where no application object exists yet.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        private ViewCell CreateTimeOffListItem()
        {
            var employeeName = new Label
            {
                AutomationId = "EmployeeName",
                Style = (Style)FindResource("Gray2_Font18_Light")
            };
            employeeName.SetBinding(Label.TextProperty, new Binding("EmployeeName"));

            var tenureDate = new Label
            {
                AutomationId = "TenureDate",
                VerticalTextAlignment = TextAlignment.Center,
                Style = (Style)FindResource("Gray3_Font13_Light")
            };
            // With source set to this view, the path resolves against the view's BindingContext,
            // not the row's item, so every row shows or hides this label together when the page's
            // sort changes.
            tenureDate.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.SortedByTenureDate", source: this));
            tenureDate.SetBinding(Label.TextProperty, new Binding("TenureDate", converter: (IValueConverter)FindResource("tenureDateConverter")));

            var createDate = new Label
            {
                AutomationId = "CreateDate",
                VerticalTextAlignment = TextAlignment.Center,
                Style = (Style)FindResource("Gray3_Font13_Light")
            };
            // Visibility follows the create-date sort flag, mirroring the tenure label above. Each
            // label shows only while its own flag is true, so with both flags false the name
            // stands alone.
            createDate.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.SortedByCreateDate", source: this));
            createDate.SetBinding(Label.TextProperty, new Binding("CreateDate", converter: (IValueConverter)FindResource("timeDurationConverter")));

            // Hidden children take no room in a StackLayout, so the spacing of 10 falls only
            // between visible labels.
            var headerRow = new StackLayout
            {
                Spacing = 10,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { employeeName, tenureDate, createDate }
            };

            var timeOffHours = new Label
            {
                AutomationId = "TimeOffHours",
                Style = (Style)FindResource("Gray2_Font17_Default")
            };
            timeOffHours.SetBinding(Label.TextProperty, new Binding("HoursTakenFormatted"));

            var benefitCode = new Label
            {
                AutomationId = "BenefitCode",
                Style = (Style)FindResource("Gray2_Font17_Default")
            };
            benefitCode.SetBinding(Label.TextProperty, new Binding("BenefitCodeFormatted"));

            // Zero spacing lets hours and benefit code read as one run of text.
            var hoursRow = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { timeOffHours, benefitCode }
            };

            // The negative top margin pulls the date 3 units toward the hours row, so the gap
            // between them is narrower than the parent's spacing of 9.
            var timeOffDate = new Label
            {
                AutomationId = "TimeOffDate",
                Margin = new Thickness(0, -3, 0, 0),
                Style = (Style)FindResource("Gray3_Font17_Light")
            };
            timeOffDate.SetBinding(Label.TextProperty, new Binding("TimeOffDateFormatted"));

            var timeOffStatus = new CustomLabel
            {
                AutomationId = "TimeOffStatus",
                Style = (Style)FindResource("Gray1_Font13_Standard")
            };
            // The status line is hidden while the item is pending.
            timeOffStatus.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNotPending"));
            timeOffStatus.SetBinding(Label.TextProperty, new Binding("StatusFormatted"));
            // StatusCode feeds the bindable property the triggers watch, while the visible text
            // comes from StatusFormatted. Triggers match only the exact codes Approved, Denied and
            // Canceled; any other code keeps the base gray style.
            timeOffStatus.SetBinding(CustomLabel.TimeOffStatusProperty, new Binding("StatusCode"));
            timeOffStatus.Triggers.Add(new Trigger(typeof(CustomLabel))
            {
                Property = CustomLabel.TimeOffStatusProperty,
                Value = "Approved",
                Setters = { new Setter { Property = VisualElement.StyleProperty, Value = FindResource("Green2_Font13_Standard") } }
            });
            timeOffStatus.Triggers.Add(new Trigger(typeof(CustomLabel))
            {
                Property = CustomLabel.TimeOffStatusProperty,
                Value = "Denied",
                Setters = { new Setter { Property = VisualElement.StyleProperty, Value = FindResource("Red3_Font13_Standard") } }
            });
            // Canceled sets the same style as the base, which keeps the gray look for that code
            // explicit.
            timeOffStatus.Triggers.Add(new Trigger(typeof(CustomLabel))
            {
                Property = CustomLabel.TimeOffStatusProperty,
                Value = "Canceled",
                Setters = { new Setter { Property = VisualElement.StyleProperty, Value = FindResource("Gray1_Font13_Standard") } }
            });

            // Top padding is 11 on both platforms; the bottom is 8 on Android and 7 on iOS, and
            // any other platform gets zero padding.
            var details = new StackLayout
            {
                AutomationId = "TimeOffListItem",
                Spacing = 9,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical,
                Padding = Device.RuntimePlatform == Device.Android
                    ? new Thickness(22, 11, 22, 8)
                    : Device.RuntimePlatform == Device.iOS
                        ? new Thickness(22, 11, 22, 7)
                        : default(Thickness),
                Children = { headerRow, hoursRow, timeOffDate, timeOffStatus }
            };

            var chevron = new SvgCachedImage
            {
                Style = (Style)FindResource("Chevron_Right"),
                Margin = new Thickness(20, 0, 20, 0)
            };

            // Details expand to take the free width, which pushes the chevron to the right edge.
            var row = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { details, chevron }
            };

            var separator = new BoxView
            {
                Style = (Style)FindResource("Gray6_Separator")
            };

            // Each call builds a new set of views, so no two rows share controls.
            return new ViewCell
            {
                View = new StackLayout
                {
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children = { row, separator }
                }
            };
        }
    }
}
