/*
 * Builds the employee management page in code: a header with previous and next arrows around a
 * profile picture (or a placeholder) and the name, a loading and retry view, and a tabbed area
 * with Summary, Time Off and Time Card panels. Visibility, text and the selected tab come from
 * bindings to the page's BindingContext. Taps send a fixed string parameter to
 * EmployeeToggleCommand or SwapTabsCommand. The static helpers build the parts that repeat for
 * each tab, so all three tabs are wired the same way. The named fields are only set once
 * InitializeComponent has run.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.Services;
using BrideLor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class ManageEmployeeView : ContentPage, ITapLock
    {
        /// <summary>
        /// Set to this page inside InitializeComponent.
        /// </summary>
        private ManageEmployeeView vwManageEmployee;
        private StackLayout slPrevEmployee;
        private SvgCachedImage prevEmployee;
        private CachedImage profileImage;
        private SvgCachedImage placeholderImage;
        private Label employeeName;
        private StackLayout slNextEmployee;
        private SvgCachedImage nextEmployee;
        private Label SummaryTab;
        private Label TimeOffTab;
        private Label TimeCardTab;
        private StackLayout slSummary;
        private StackLayout slTimeOffs;
        private StackLayout slTimeCard;

        public ManageEmployeeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One InverseBool converter is shared. The placeholder and retry view are shown exactly
        /// when profileImage and contentLayout are hidden, since all four are keyed on
        /// HasResponseData. Resources is assigned before any StaticResource call, so those lookups
        /// search the page dictionary first.
        /// </summary>
        private void InitializeComponent()
        {
            var inverseBool = new InverseBoolConverter();

            vwManageEmployee = this;
            Resources = new ResourceDictionary();
            Resources.Add("InverseBool", inverseBool);
            AutomationId = "ManageEmployeeView";
            ControlTemplate = (ControlTemplate)StaticResource("MainPageTemplate");
            NavigationPage.SetBackButtonTitle(this, "");
            StyleId = "ManageEmployeeView";

            // Header: previous / profile / next
            prevEmployee = new SvgCachedImage
            {
                AutomationId = "prevEmployee",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 30,
                HeightRequest = 30,
                Aspect = Aspect.AspectFit,
                Source = ImageResource("left_arrow_filled.svg")
            };
            prevEmployee.SetBinding(VisualElement.IsVisibleProperty, "HasPrev");

            slPrevEmployee = new StackLayout
            {
                AutomationId = "slPrevEmployee",
                VerticalOptions = LayoutOptions.Center,
                Children = { prevEmployee }
            };
            slPrevEmployee.GestureRecognizers.Add(TapCommand("EmployeeToggleCommand", "Prev"));

            profileImage = new CachedImage
            {
                AutomationId = "profileImage",
                WidthRequest = 60,
                HeightRequest = 60,
                Margin = new Thickness(0, 0, 0, 9),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFit,
                DownsampleToViewSize = true,
                LoadingPlaceholder = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("profile_placeholder")
            };
            profileImage.SetBinding(VisualElement.IsVisibleProperty, "HasResponseData");
            profileImage.SetBinding(CachedImage.SourceProperty, "ProfilePicture");
            profileImage.Transformations.Add(new CircleTransformation { BorderHexColor = "#DFE1E5", BorderSize = 15 });

            placeholderImage = new SvgCachedImage
            {
                AutomationId = "placeholderImage",
                WidthRequest = 60,
                HeightRequest = 60,
                Margin = new Thickness(0, 0, 0, 9),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFit,
                Source = ImageResource("profile_placeholder.svg")
            };
            placeholderImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasResponseData", converter: inverseBool));
            placeholderImage.Transformations.Add(new CircleTransformation { BorderHexColor = "#DFE1E5", BorderSize = 15 });

            employeeName = new Label
            {
                AutomationId = "employeeName",
                Style = (Style)StaticResource("Gray2_Font22_Light"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            employeeName.SetBinding(Label.TextProperty, "NameFormatted");

            var profileLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Children = { profileImage, placeholderImage, employeeName }
            };

            nextEmployee = new SvgCachedImage
            {
                AutomationId = "nextEmployee",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 30,
                HeightRequest = 30,
                Aspect = Aspect.AspectFit,
                Source = ImageResource("right_arrow_filled.svg")
            };
            nextEmployee.SetBinding(VisualElement.IsVisibleProperty, "HasNext");

            slNextEmployee = new StackLayout
            {
                AutomationId = "slNextEmployee",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Children = { nextEmployee }
            };
            slNextEmployee.GestureRecognizers.Add(TapCommand("EmployeeToggleCommand", "Next"));

            var header = new StackLayout
            {
                Padding = new Thickness(20, 20, 20, 20),
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                Children = { slPrevEmployee, profileLayout, slNextEmployee }
            };

            // Loading / retry state
            var retryLoadingView = new RetryLoadingView
            {
                AutomationId = "RefreshObj",
                ErrorText = StringResource("lblEmployeeProfileRefreshError"),
                LoadingText = StringResource("LoadingEmployeeProfile"),
                NoDataText = StringResource("lblEmployeeProfileRefreshError")
            };
            retryLoadingView.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasResponseData", converter: inverseBool));
            retryLoadingView.SetBinding(RetryLoadingView.RefreshObjectProperty, "RefreshObj");

            // Tabs
            var gridTabs = new Grid
            {
                AutomationId = "gridTabs",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppConstants.ColorWhite,
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            gridTabs.SetBinding(VisualElement.IsVisibleProperty, "ShowTabs");

            var timeOffColumn = new ColumnDefinition();
            timeOffColumn.SetBinding(ColumnDefinition.WidthProperty, "TimeOffTabWidth");
            var timeCardColumn = new ColumnDefinition();
            timeCardColumn.SetBinding(ColumnDefinition.WidthProperty, "TimeCardTabWidth");
            gridTabs.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            gridTabs.ColumnDefinitions.Add(timeOffColumn);
            gridTabs.ColumnDefinitions.Add(timeCardColumn);
            gridTabs.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            SummaryTab = CreateTabLabel("SummaryTab", "lblSummary", "Summary", "IsSummaryShowing");
            SummaryTab.HorizontalOptions = LayoutOptions.Center;
            SummaryTab.VerticalOptions = LayoutOptions.CenterAndExpand;

            var summaryTabLayout = new StackLayout
            {
                AutomationId = "slSummaryTab",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = AppConstants.ColorWhite,
                Children = { SummaryTab, TabIndicator("bvSummaryTab", "IsSummaryShowing") }
            };
            Grid.SetRow(summaryTabLayout, 0);
            Grid.SetColumn(summaryTabLayout, 0);
            summaryTabLayout.GestureRecognizers.Add(TapCommand("SwapTabsCommand", "Summary"));
            gridTabs.Children.Add(summaryTabLayout);

            TimeOffTab = CreateTabLabel("TimeOffTab", "tbTimeOff", "TimeOff", "IsTimeOffShowing");

            var pendingApprovalsBadge = new Frame
            {
                WidthRequest = 6,
                HeightRequest = 6,
                Margin = new Thickness(2, -2, 0, 0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                CornerRadius = 3,
                BackgroundColor = AppConstants.ColorOrange1,
                HasShadow = false
            };
            pendingApprovalsBadge.SetBinding(VisualElement.IsVisibleProperty, "HasTimeOffApprovalsPending");

            var timeOffTabLayout = new StackLayout
            {
                AutomationId = "slTimeOffTab",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = AppConstants.ColorWhite,
                Children =
                {
                    TabHeader(TimeOffTab, pendingApprovalsBadge),
                    TabIndicator("bvTimeOffTab", "IsTimeOffShowing")
                }
            };
            Grid.SetRow(timeOffTabLayout, 0);
            Grid.SetColumn(timeOffTabLayout, 1);
            timeOffTabLayout.SetBinding(VisualElement.IsVisibleProperty, "HasManageTimeOff");
            timeOffTabLayout.GestureRecognizers.Add(TapCommand("SwapTabsCommand", "TimeOff"));
            gridTabs.Children.Add(timeOffTabLayout);

            TimeCardTab = CreateTabLabel("TimeCardTab", "lblTimeCard", "TimeCard", "IsTimeCardShowing");

            var timeCardTabLayout = new StackLayout
            {
                AutomationId = "slTimeCardTab",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = AppConstants.ColorWhite,
                Children =
                {
                    TabHeader(TimeCardTab),
                    TabIndicator("bvTimeCardTab", "IsTimeCardShowing")
                }
            };
            Grid.SetRow(timeCardTabLayout, 0);
            Grid.SetColumn(timeCardTabLayout, 2);
            timeCardTabLayout.SetBinding(VisualElement.IsVisibleProperty, "HasManageTimeCard");
            timeCardTabLayout.GestureRecognizers.Add(TapCommand("SwapTabsCommand", "TimeCard"));
            gridTabs.Children.Add(timeCardTabLayout);

            // Tab contents
            slSummary = new StackLayout
            {
                AutomationId = "slSummary",
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical
            };
            slTimeOffs = new StackLayout
            {
                AutomationId = "slTimeOffs",
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };
            slTimeCard = new StackLayout
            {
                AutomationId = "slTimeCard",
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical
            };

            var contentLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    gridTabs,
                    TabScrollView("svSummary", "IsSummaryShowing", slSummary),
                    TabScrollView("svTimeOffs", "IsTimeOffShowing", slTimeOffs),
                    TabScrollView("svTimeCard", "IsTimeCardShowing", slTimeCard)
                }
            };
            contentLayout.SetBinding(VisualElement.IsVisibleProperty, "HasResponseData");

            Content = new StackLayout
            {
                AutomationId = "slSummaryPage",
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = AppConstants.ColorWhite,
                Children = { header, retryLoadingView, contentLayout }
            };
        }

        /// <summary>
        /// The page's own dictionary only holds InverseBool. Keys such as MainPageTemplate and the
        /// label styles therefore fall through to Application.Current.Resources. That indexer is
        /// used without a check, so a key missing there too is not handled here.
        /// </summary>
        private object StaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Runs the markup extension directly with no service provider, as XAML would when it
        /// resolves an image source.
        /// </summary>
        private static ImageSource ImageResource(string source)
        {
            return (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);
        }

        private static string StringResource(string text)
        {
            return (string)((IMarkupExtension)new StringResourceExtension { Text = text }).ProvideValue(null);
        }

        /// <summary>
        /// iOS gets Font16 and Android gets Font15. Any other platform gets 0, which is then
        /// assigned to the tab label's FontSize.
        /// </summary>
        private static double TabFontSize()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    return AppConstants.Font16;
                case Device.Android:
                    return AppConstants.Font15;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The command is bound by path, so it resolves against whatever BindingContext is current.
        /// The constant parameter lets one command tell cases apart, for example "Prev" from
        /// "Next".
        /// </summary>
        private static TapGestureRecognizer TapCommand(string commandPath, string parameter)
        {
            var tap = new TapGestureRecognizer { CommandParameter = parameter };
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        /// <summary>
        /// The label carries its own tap as well as its container's, and both send the same tab
        /// name. The two triggers give the selected tab gray bold text and the other tabs blue
        /// plain text.
        /// </summary>
        private Label CreateTabLabel(string automationId, string textKey, string tabName, string showingPath)
        {
            var label = new Label
            {
                AutomationId = automationId,
                VerticalTextAlignment = TextAlignment.Center,
                Style = (Style)StaticResource("Gray2_Font14_Light"),
                Text = StringResource(textKey),
                FontSize = TabFontSize()
            };
            label.GestureRecognizers.Add(TapCommand("SwapTabsCommand", tabName));
            label.Triggers.Add(TabLabelTrigger(showingPath, "true", AppConstants.ColorGray2, FontAttributes.Bold));
            label.Triggers.Add(TabLabelTrigger(showingPath, "false", AppConstants.ColorBlue2, FontAttributes.None));
            return label;
        }

        private static StackLayout TabHeader(params View[] children)
        {
            var layout = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 3,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            foreach (var child in children)
                layout.Children.Add(child);
            return layout;
        }

        /// <summary>
        /// The trigger fires when the bound value matches the string given in value, here "true" or
        /// "false".
        /// </summary>
        private static DataTrigger TabLabelTrigger(string path, string value, Color textColor, FontAttributes fontAttributes)
        {
            var trigger = new DataTrigger(typeof(Label)) { Binding = new Binding(path), Value = value };
            trigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = textColor });
            trigger.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = fontAttributes });
            return trigger;
        }

        /// <summary>
        /// A bar 5 units tall that turns blue under the active tab. Otherwise it stays white, the
        /// same colour as the tab background, so it does not show.
        /// </summary>
        private static BoxView TabIndicator(string automationId, string showingPath)
        {
            var indicator = new BoxView
            {
                AutomationId = automationId,
                HeightRequest = 5,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End,
                Color = AppConstants.ColorWhite
            };

            var shown = new DataTrigger(typeof(BoxView)) { Binding = new Binding(showingPath), Value = "true" };
            shown.Setters.Add(new Setter { Property = BoxView.ColorProperty, Value = AppConstants.ColorBlue2 });
            indicator.Triggers.Add(shown);

            var hidden = new DataTrigger(typeof(BoxView)) { Binding = new Binding(showingPath), Value = "false" };
            hidden.Setters.Add(new Setter { Property = BoxView.ColorProperty, Value = AppConstants.ColorWhite });
            indicator.Triggers.Add(hidden);

            return indicator;
        }

        /// <summary>
        /// contentLayout stacks all three of these scroll views. Only those whose showing flag is
        /// true are visible, so if more than one flag is true the panels stack.
        /// </summary>
        private static ScrollView TabScrollView(string automationId, string showingPath, View content)
        {
            var scrollView = new ScrollView
            {
                AutomationId = automationId,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = ScrollOrientation.Vertical,
                BackgroundColor = AppConstants.ColorGray6,
                Content = content
            };
            scrollView.SetBinding(VisualElement.IsVisibleProperty, showingPath);
            return scrollView;
        }
    }
}
