/*
 * Builds the row layouts for a pay-details list. The constructor creates a template selector,
 * attaches a command provider to listView, and fills two DataTemplate fields. Both templates lay
 * out a row with a pay item's Header on the left; one shows Hours on the right, the other shows
 * Amount. The selector picks a row layout from each item's runtime type. Every label gets its text
 * from a binding by property name, so each row shows the object that the list sets as that cell's
 * binding context.
 */
using BrideLor.Helpers;
using BrideLor.ViewModels;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.DataControls.ListView.Commands;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PayItem = BrideLor.ViewModels.PayDetails.PayDetailSummaryViewModel;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PayDetailsView : ContentView
    {
        /// <summary>
        /// Holds the selector built in the constructor, so the left-aligned style is looked up once
        /// rather than once per row.
        /// </summary>
        DesktopDataTemplateSelector _desktopDataTemplateSelector;

        public PayDetailsView()
        {
            // Loads the XAML part of the view; listView is used after this call.
            InitializeComponent();

            // The style is read from application resources here, so it must be registered before
            // this view is constructed.
            _desktopDataTemplateSelector = new DesktopDataTemplateSelector((Style)Application.Current.Resources["DetailValueLeftAligned"]);

            ListViewCommandManager.SetCommandProvider(listView, new ListCommandProvider());

            // The factory runs each time the list needs a new cell. Each row is padded 26 left and
            // right on Android and 20 on iOS, with 10 on top and 0 below.
            accrualDataTemplate = new DataTemplate(() => {
                var root = new StackLayout
                {
                    AutomationId = "accrualDataTemplateListItem",
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Padding = new OnPlatform<Thickness>
                    {
                        Android = new Thickness(26, 10, 26, 0),
                        iOS = new Thickness(20, 10, 20, 0)
                    },
                    Children =
                    {
                        new Label
                        {
                            // StartAndExpand lets the header take the free width, which pushes the
                            // second label to the right edge of the row.
                            Style = (Style)Application.Current.Resources["DetailValueLeftAligned"],
                            HorizontalOptions = LayoutOptions.StartAndExpand
                        }.Bind(Label.TextProperty, nameof(PayItem.Header)),
                        new Label
                        {
                            Style = (Style)Application.Current.Resources["DetailValue"],
                            HorizontalOptions = LayoutOptions.End
                        }.Bind(Label.TextProperty, nameof(PayItem.Hours))
                    }
                };

                return new ViewCell { View = root };
            });

            // Same layout as the accrual row; only the right-hand label differs, showing Amount
            // instead of Hours.
            summaryDataTemplate = new DataTemplate(() => {
                var root = new StackLayout
                {
                    AutomationId = "summaryDataTemplateListItem",
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Padding = new OnPlatform<Thickness>
                    {
                        Android = new Thickness(26, 10, 26, 0),
                        iOS = new Thickness(20, 10, 20, 0)
                    },
                    Children =
                    {
                        new Label
                        {
                            Style = (Style)Application.Current.Resources["DetailValueLeftAligned"],
                            HorizontalOptions = LayoutOptions.StartAndExpand
                        }.Bind(Label.TextProperty, nameof(PayItem.Header)),
                        new Label
                        {
                            Style = (Style)Application.Current.Resources["DetailValue"],
                            HorizontalOptions = LayoutOptions.End
                        }.Bind(Label.TextProperty, nameof(PayItem.Amount))
                    }
                };

                return new ViewCell { View = root };
            });
        }
    }


    /// <summary>
    /// Picks the row layout per item: each PayItem gets a heading-and-hours row, and any other item
    /// gets a DataTemplate for an empty row instead of null.
    /// </summary>
    public class DesktopDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Kept from the constructor so every row this selector builds reuses the same style
        /// instance.
        /// </summary>
        readonly Style _detailValueLeftAlignmentLabelStyle;

        public DesktopDataTemplateSelector(Style detailValueLeftAlignedLabelStyle)
        {
            _detailValueLeftAlignmentLabelStyle = detailValueLeftAlignedLabelStyle;
        }

        /// <summary>
        /// Each call builds and returns a new DataTemplate, so the selector keeps no cache of
        /// templates.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            switch (item)
            {
                case PayItem payItem:
                    // The factory does not capture payItem; the row gets its values from its
                    // binding context. Padding here is a fixed 26 left and right on every
                    // platform, unlike the platform-dependent padding in the view's own templates.
                    return new DataTemplate(() =>
                    {
                        var root = new StackLayout
                        {
                            AutomationId = "payDetailsListItem",
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            Orientation = StackOrientation.Horizontal,
                            Padding = new Thickness(26, 10, 26, 0),
                            Children =
                            {
                            new Label
                            {
                                Style = _detailValueLeftAlignmentLabelStyle,
                                HorizontalOptions = LayoutOptions.StartAndExpand
                            }.Bind(Label.TextProperty, nameof(PayItem.Header)),
                            new Label
                            {
                                Style = (Style)Application.Current.Resources["DetailValue"],
                                HorizontalOptions = LayoutOptions.End
                            }.Bind(Label.TextProperty, nameof(PayItem.Hours))
                            }
                        };

                        return new ViewCell { View = root };
                    });

                default:
                    // Unmatched items get a cell holding an empty StackLayout, so the list still
                    // receives a usable template.
                    return new DataTemplate(() => new ViewCell { View = new StackLayout() });
            }
        }
    }
}
