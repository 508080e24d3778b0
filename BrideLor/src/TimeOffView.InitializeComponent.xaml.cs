/*
 * Builds the time-off page in code: style resources, a header with a policy picker and balances, a
 * request button, and a refreshable request list, all bound by property name.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Converters;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.ViewModels.TimeOff;
using Telerik.XamarinForms.Primitives.PullToRefresh;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeOffView : ContentPage, IPullToRefreshHandler, ITapLock
    {
        public TimeOffView()
        {
            InitializeComponent();
        }

        static OnPlatform<T> OnPlatformValue<T>(T android, T ios)
        {
            return new OnPlatform<T> { Android = android, iOS = ios };
        }

        /// <summary>
        /// The policy picker is shrunk to 1x1, so taps on slPolicies go through
        /// ChangeTimeOffTypePickerFocus, and a separate label shows the picker's selected item.
        /// </summary>
        void InitializeComponent()
        {
            vwTimeOff = this;

            Resources = new ResourceDictionary
            {
                { "AcceptedColor", OnPlatformValue(AppConstants.ColorGreen2, AppConstants.ColorGreen2) },
                { "RemovalPendingColor", OnPlatformValue(AppConstants.ColorRed3, AppConstants.ColorRed3) },
                { "RequestPendingColor", OnPlatformValue(AppConstants.ColorBlue2, AppConstants.ColorBlue2) },
                { "PendingColor", OnPlatformValue(AppConstants.ColorGray3, AppConstants.ColorGray3) },
                { "DeniedColor", OnPlatformValue(AppConstants.ColorRed3, AppConstants.ColorRed3) },
                { "timeOffStatusConverter", new TimeOffStatusConverter() },
                {
                    "DateLabelStyle", new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.FontSizeProperty, Value = OnPlatformValue(AppConstants.Font16, AppConstants.Font17) },
                            new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray3 },
                            new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                            new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill },
                            new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start },
                            new Setter { Property = Label.FontFamilyProperty, Value = OnPlatformValue("sans-serif", "GrapheinPro-Book") }
                        }
                    }
                },
                {
                    "StatusLabelStyle", new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.FontSizeProperty, Value = OnPlatformValue(AppConstants.Font14, AppConstants.Font12) },
                            new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray3 },
                            new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                            new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill },
                            new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start },
                            new Setter { Property = Label.FontFamilyProperty, Value = OnPlatformValue("Bold", "Bold") }
                        }
                    }
                },
                {
                    "HoursLabelStyle", new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.FontSizeProperty, Value = OnPlatformValue(AppConstants.Font14, AppConstants.Font12) },
                            new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray3 },
                            new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                            new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill },
                            new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start },
                            new Setter { Property = Label.FontFamilyProperty, Value = OnPlatformValue("sans-serif-light", "GrapheinPro-Book-Light") }
                        }
                    }
                }
            };

            AutomationId = "TimeOffView";
            ControlTemplate = (ControlTemplate)Application.Current.Resources["MainPageTemplate"];
            NavigationPage.SetBackButtonTitle(this, "");
            StyleId = "TimeOffView";

            var rootLayout = new RelativeLayout { BackgroundColor = Color.White };

            var headerBackground = new StackLayout
            {
                HeightRequest = 170,
                BackgroundColor = AppConstants.ColorOrange1
            };
            rootLayout.Children.Add(headerBackground,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(parent => parent.Width));

            var contentLayout = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };

            var headerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                Padding = OnPlatformValue(new Thickness(0, 0, 0, 24), new Thickness(0, 15, 0, 20))
            };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = OnPlatformValue(new GridLength(100), new GridLength(100)) });

            HeaderLayout = new StackLayout
            {
                StyleId = "HeaderLayout",
                MinimumWidthRequest = 100,
                Spacing = 6,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical
            };
            Grid.SetRow(HeaderLayout, 0);
            Grid.SetColumn(HeaderLayout, 0);

            slPolicies = new StackLayout
            {
                StyleId = "slPolicies",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(5),
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorOrange1
            };
            slPolicies.SetBinding(IsVisibleProperty, "PTOHasData");
            var policiesTap = new TapGestureRecognizer();
            policiesTap.Tapped += ChangeTimeOffTypePickerFocus;
            slPolicies.GestureRecognizers.Add(policiesTap);

            pickerPolicies = new Picker
            {
                StyleId = "pickerPolicies",
                AutomationId = "pickerPolicies",
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 1,
                HeightRequest = 1,
                Margin = new Thickness(0, 0, 0, 0),
                IsEnabled = true,
                TextColor = AppConstants.ColorOrange1,
                BackgroundColor = AppConstants.ColorOrange1
            };
            pickerPolicies.SetBinding(Picker.ItemsSourceProperty, "PolicyPickerItems");
            pickerPolicies.SetBinding(Picker.SelectedIndexProperty, "AccrualPolicyIndex");
            pickerPolicies.SelectedIndexChanged += RefreshTimeOffBalances;
            slPolicies.Children.Add(pickerPolicies);

            var timeOffTypeLabel = new Label
            {
                AutomationId = "lblTimeOffTypeValue",
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)Application.Current.Resources["Gray2_Font18_Light"],
                TextColor = Color.White
            };
            timeOffTypeLabel.SetBinding(Label.TextProperty, new Binding("SelectedItem", source: pickerPolicies));
            slPolicies.Children.Add(timeOffTypeLabel);

            imgSelector = new SvgCachedImage
            {
                StyleId = "imgSelector",
                HeightRequest = 15,
                WidthRequest = 15,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Aspect = Aspect.AspectFit
            };
            imgSelector.Source = (ImageSource)new ImageResourceExtension { Source = "multiclient_dropdown.svg" }.ProvideValue(null);
            slPolicies.Children.Add(imgSelector);
            HeaderLayout.Children.Add(slPolicies);

            var accrualData = new StackLayout
            {
                AutomationId = "AccrualData",
                MinimumWidthRequest = 100,
                Padding = new Thickness(0, 10, 0, 0),
                Spacing = 20,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };

            var availableLayout = new StackLayout();
            var availableGrid = new Grid { VerticalOptions = LayoutOptions.Start };
            availableGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            availableGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            AvailableTitleText = new CustomLabel
            {
                StyleId = "AvailableTitleText",
                AutomationId = "AvailableTitleText",
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = Color.White,
                FontSize = AppConstants.Font30
            };
            Grid.SetRow(AvailableTitleText, 0);
            Grid.SetColumn(AvailableTitleText, 0);
            AvailableTitleText.SetValue(CustomLabel.FontNameProperty, FontTypes.Book);
            AvailableTitleText.SetBinding(Label.TextProperty, "AvailableTitleText");
            availableGrid.Children.Add(AvailableTitleText);

            AvailableSubTitleText = new CustomLabel
            {
                StyleId = "AvailableSubTitleText",
                AutomationId = "AvailableSubTitleText",
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = Color.White,
                FontSize = AppConstants.Font17
            };
            Grid.SetRow(AvailableSubTitleText, 1);
            Grid.SetColumn(AvailableSubTitleText, 0);
            AvailableSubTitleText.SetValue(CustomLabel.FontNameProperty, FontTypes.Light);
            AvailableSubTitleText.SetBinding(Label.TextProperty, "AvailableSubTitleText");
            availableGrid.Children.Add(AvailableSubTitleText);

            availableLayout.Children.Add(availableGrid);
            accrualData.Children.Add(availableLayout);

            var usedLayout = new StackLayout();
            usedLayout.SetBinding(IsVisibleProperty, new Binding("HasNewAccruals", converter: InverseBoolConverter.Instance));
            var usedGrid = new Grid { VerticalOptions = LayoutOptions.Start };
            usedGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            usedGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            UsedTitleText = new CustomLabel
            {
                StyleId = "UsedTitleText",
                AutomationId = "UsedTitleText",
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = Color.White,
                FontSize = AppConstants.Font30
            };
            Grid.SetRow(UsedTitleText, 0);
            Grid.SetColumn(UsedTitleText, 0);
            UsedTitleText.SetValue(CustomLabel.FontNameProperty, FontTypes.Book);
            UsedTitleText.SetBinding(Label.TextProperty, "UsedTitleText");
            usedGrid.Children.Add(UsedTitleText);

            UsedSubTitleText = new CustomLabel
            {
                StyleId = "UsedSubTitleText",
                AutomationId = "SubTitleText",
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = Color.White,
                FontSize = AppConstants.Font17
            };
            Grid.SetRow(UsedSubTitleText, 1);
            Grid.SetColumn(UsedSubTitleText, 0);
            UsedSubTitleText.SetValue(CustomLabel.FontNameProperty, FontTypes.Light);
            UsedSubTitleText.SetBinding(Label.TextProperty, "UsedSubTitleText");
            usedGrid.Children.Add(UsedSubTitleText);

            usedLayout.Children.Add(usedGrid);
            accrualData.Children.Add(usedLayout);
            HeaderLayout.Children.Add(accrualData);
            headerGrid.Children.Add(HeaderLayout);
            contentLayout.Children.Add(headerGrid);

            slTimeOff = new StackLayout
            {
                StyleId = "slTimeOff",
                Padding = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };

            var requestButtonLayout = new RelativeLayout
            {
                HeightRequest = OnPlatformValue(45d, 45d)
            };

            var upperBand = new BoxView
            {
                HeightRequest = 21,
                BackgroundColor = Color.Transparent
            };
            requestButtonLayout.Children.Add(upperBand,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(parent => parent.Width),
                Constraint.Constant(21));

            var lowerBand = new BoxView
            {
                HeightRequest = 21,
                BackgroundColor = Color.White
            };
            requestButtonLayout.Children.Add(lowerBand,
                Constraint.Constant(0),
                Constraint.Constant(22),
                Constraint.RelativeToParent(parent => parent.Width),
                Constraint.Constant(21));

            RequestTimeOff = new CustomButton
            {
                StyleId = "RequestTimeOff",
                AutomationId = "RequestPTO",
                HeightRequest = 42,
                TextColor = Color.White,
                Text = "Request Time Off",
                WidthRequest = OnPlatformValue(225d, 186d),
                FontSize = OnPlatformValue(13.5, AppConstants.Font14)
            };
            RequestTimeOff.SetBinding(IsVisibleProperty, "CanCreateTimeOffRequests");
            RequestTimeOff.SetBinding(IsEnabledProperty, "HasTimeOffAccruals");
            requestButtonLayout.Children.Add(RequestTimeOff,
                Constraint.RelativeToParent(parent => parent.Width * 0.25),
                Constraint.Constant(0),
                Constraint.RelativeToParent(parent => parent.Width * 0.5),
                Constraint.Constant(42));
            slTimeOff.Children.Add(requestButtonLayout);

            var requestsLayout = new StackLayout
            {
                MinimumHeightRequest = 300,
                Padding = new Thickness(5, 0, 5, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White
            };

            var noRecordsView = new ContentView
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            noRecordsView.SetBinding(IsVisibleProperty, "RefreshObj.IsNoRecordsTextVisible");
            var noRecordsLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorGray3,
                FontSize = AppConstants.Font18,
                FontFamily = OnPlatformValue("Roboto-Regular", "Light")
            };
            noRecordsLabel.SetBinding(Label.TextProperty, "NoRecordsText");
            noRecordsView.Content = noRecordsLabel;
            requestsLayout.Children.Add(noRecordsView);

            var refreshView = new ContentView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            refreshView.SetBinding(IsVisibleProperty, "RefreshObj.DataRefresh");
            var refreshLayout = new StackLayout();

            featureRefreshView = new FeatureRefreshView { StyleId = "featureRefreshView" };
            featureRefreshView.SetBinding(FeatureRefreshView.ErrorTextProperty, "RefreshObj.ErrorText");
            refreshLayout.Children.Add(featureRefreshView);

            var retryLayout = new StackLayout { Padding = new Thickness(0, 10, 0, 0) };
            var retryTap = new TapGestureRecognizer();
            retryTap.Tapped += RefreshButton_Clicked;
            retryLayout.GestureRecognizers.Add(retryTap);
            retryLayout.Children.Add(new Image { Source = "Reset" });

            lblRetryMessage = new Label
            {
                StyleId = "lblRetryMessage",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorBlue2,
                FontSize = AppConstants.Font18
            };
            retryLayout.Children.Add(lblRetryMessage);
            refreshLayout.Children.Add(retryLayout);
            refreshView.Content = refreshLayout;
            requestsLayout.Children.Add(refreshView);

            TimeOffRequests = new CustomNavigationList
            {
                StyleId = "TimeOffRequests",
                AutomationId = "TimeOffRequests",
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                BackgroundColor = Color.White,
                SeparatorColor = AppConstants.ColorGray5,
                IsPullToRefreshEnabled = true
            };
            TimeOffRequests.SetBinding(IsVisibleProperty, "CanViewTimeOffRequests");
            TimeOffRequests.SetBinding(ListView.ItemsSourceProperty, "TimeOffRequests");
            TimeOffRequests.ItemTapped += ShowTimeOffRequestDetails;
            AutomationProperties.SetIsInAccessibleTree(TimeOffRequests, false);
            TimeOffRequests.SetBinding(ListView.RefreshCommandProperty, "RefreshTimeOffRequestsCommand");

            var listHeader = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = OnPlatformValue(new Thickness(26, 23, 26, 7.9), new Thickness(22, 23, 22, 8.2))
            };
            RecentTimeOffRequestsLabel = new CustomLabel
            {
                StyleId = "RecentTimeOffRequestsLabel",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = OnPlatformValue(AppConstants.ColorGray5, AppConstants.ColorGray5),
                FontSize = OnPlatformValue(AppConstants.Font14, AppConstants.Font14)
            };
            RecentTimeOffRequestsLabel.SetValue(CustomLabel.FontNameProperty, (FontTypes)OnPlatformValue(FontTypes.Book, FontTypes.Light));
            listHeader.Children.Add(RecentTimeOffRequestsLabel);
            TimeOffRequests.Header = listHeader;

            var requestTemplateLoader = new RequestTemplateLoader { root = this };
            TimeOffRequests.ItemTemplate = new DataTemplate(requestTemplateLoader.LoadDataTemplate);
            requestsLayout.Children.Add(TimeOffRequests);

            slTimeOff.Children.Add(requestsLayout);
            contentLayout.Children.Add(slTimeOff);

            rootLayout.Children.Add(contentLayout,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(parent => parent.Width),
                Constraint.RelativeToParent(parent => parent.Height));

            Content = rootLayout;
        }
    }
}
