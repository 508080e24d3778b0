/*
 * Builds the time sheet details page in code and binds its views to view-model properties by path
 * name.
 */
using Humanizer;
using BrideLor.Helpers;
using BrideLor.ViewModels;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Telerik.XamarinForms.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class TimeSheetDetailsView : ContentPage, ITapLock
    {
        /// <summary>
        /// Assigns the page's named view fields, so they stay null until this method runs.
        /// </summary>
        private void InitializeComponent()
        {
            ImageSource LoadImage(string source) =>
                (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);

            var labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = AppConstants.Font14 });
            labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 });
            labelStyle.Setters.Add(new Setter
            {
                Property = Label.FontFamilyProperty,
                Value = (string)new OnPlatform<string> { Android = "sans-serif", iOS = "GrapheinPro-Book" }
            });

            var lightLabelStyle = new Style(typeof(Label)) { BasedOn = labelStyle };
            lightLabelStyle.Setters.Add(new Setter
            {
                Property = Label.FontFamilyProperty,
                Value = (string)new OnPlatform<string> { Android = "sans-serif", iOS = "GrapheinPro-Light" }
            });

            var resources = new ResourceDictionary();
            resources.Add("InvertBool", new InverseBoolConverter());
            resources.Add("LabelStyle", labelStyle);
            resources.Add("LightLabelStyle", lightLabelStyle);

            vwTimeSheetDetails = this;
            Resources = resources;
            AutomationId = "TimeSheetDetailView";
            ControlTemplate = (ControlTemplate)Application.Current.Resources["MainPageTemplate"];
            NavigationPage.SetBackButtonTitle(this, "");
            StyleId = "TimeSheetDetails";

            var rootLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 10),
                Spacing = 0,
                BackgroundColor = AppConstants.ColorGray6
            };

            // No records message
            var noRecordsView = new ContentView
            {
                AutomationId = "cvNoRecordsText",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            noRecordsView.SetBinding(VisualElement.IsVisibleProperty, "RefreshObj.IsNoRecordsTextVisible");

            var noRecordsLabel = new Label
            {
                AutomationId = "lblNoRecordsText",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
                FontSize = AppConstants.Font18,
                FontFamily = new OnPlatform<string> { Android = "Roboto-Regular", iOS = "Light" }
            };
            noRecordsLabel.SetBinding(Label.TextProperty, "NoRecordsText");
            noRecordsView.Content = noRecordsLabel;
            rootLayout.Children.Add(noRecordsView);

            // Refresh / retry
            var refreshContainer = new ContentView
            {
                AutomationId = "cvRefreshView",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            refreshContainer.SetBinding(VisualElement.IsVisibleProperty, "RefreshObj.DataRefresh");

            var refreshLayout = new StackLayout { AutomationId = "slRefreshView" };

            featureRefreshView = new FeatureRefreshView { AutomationId = "featureRefreshView" };
            featureRefreshView.SetBinding(FeatureRefreshView.ErrorTextProperty, "RefreshObj.ErrorText");
            refreshLayout.Children.Add(featureRefreshView);

            var retryLayout = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 0),
                AutomationId = "slRetryView"
            };
            var retryTap = new TapGestureRecognizer();
            retryTap.Tapped += RefreshButton_Clicked;
            retryLayout.GestureRecognizers.Add(retryTap);

            var resetImage = new SvgCachedImage
            {
                AutomationId = "imgReset",
                WidthRequest = 47,
                HeightRequest = 47,
                Source = LoadImage("reset_blue.svg")
            };
            retryLayout.Children.Add(resetImage);

            lblRetryMessage = new Label
            {
                AutomationId = "lblRetryMessage",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorBlue2,
                FontSize = AppConstants.Font18
            };
            retryLayout.Children.Add(lblRetryMessage);

            refreshLayout.Children.Add(retryLayout);
            refreshContainer.Content = refreshLayout;
            rootLayout.Children.Add(refreshContainer);

            // Daily data
            var scrollView = new ScrollView();
            scrollView.SetBinding(VisualElement.IsVisibleProperty, "HasDailyData");

            var contentLayout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical
            };

            // Day navigation header
            HeaderLayout = new StackLayout
            {
                AutomationId = "HeaderLayout",
                MinimumWidthRequest = 100,
                Padding = new Thickness(15, 10, 15, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal
            };

            slPrevDay = new StackLayout { AutomationId = "slPrevDay" };
            leftArrow = new SvgCachedImage
            {
                AutomationId = "leftArrow",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFit,
                WidthRequest = 30,
                HeightRequest = 30,
                Source = LoadImage("left_arrow_filled.svg")
            };
            leftArrow.SetBinding(VisualElement.IsVisibleProperty, "HasPreviousDay");
            var previousDayTap = new TapGestureRecognizer();
            previousDayTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowPreviousDayCommand");
            leftArrow.GestureRecognizers.Add(previousDayTap);
            slPrevDay.Children.Add(leftArrow);
            HeaderLayout.Children.Add(slPrevDay);

            var dayDetailLabel = new Label
            {
                AutomationId = "DayDetail",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = labelStyle,
                FontSize = 16
            };
            dayDetailLabel.SetBinding(Label.TextProperty, "DayDetail");
            HeaderLayout.Children.Add(dayDetailLabel);

            slNextDay = new StackLayout
            {
                AutomationId = "slNextDay",
                HorizontalOptions = LayoutOptions.End
            };
            rightArrow = new SvgCachedImage
            {
                AutomationId = "rightArrow",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFit,
                WidthRequest = 30,
                HeightRequest = 30,
                Source = LoadImage("right_arrow_filled.svg")
            };
            rightArrow.SetBinding(VisualElement.IsVisibleProperty, "HasNextDay");
            var nextDayTap = new TapGestureRecognizer();
            nextDayTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowNextDayCommand");
            rightArrow.GestureRecognizers.Add(nextDayTap);
            slNextDay.Children.Add(rightArrow);
            HeaderLayout.Children.Add(slNextDay);

            contentLayout.Children.Add(HeaderLayout);

            // Pay period
            var payPeriodLayout = new StackLayout { Spacing = 5 };
            var payPeriodGrid = new Grid { ColumnSpacing = 5 };
            payPeriodGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            payPeriodGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var payPeriodTitle = new Label
            {
                AutomationId = "PayPeriodTitle",
                HorizontalOptions = LayoutOptions.End,
                Style = labelStyle,
                FontSize = 10
            };
            payPeriodTitle.SetBinding(Label.TextProperty, "PayPeriodTitle");
            payPeriodGrid.Children.Add(payPeriodTitle, 0, 0);

            var payPeriodValue = new Label
            {
                AutomationId = "PayPeriodValue",
                HorizontalOptions = LayoutOptions.Start,
                Style = lightLabelStyle,
                FontSize = 10
            };
            payPeriodValue.SetBinding(Label.TextProperty, "PayPeriodValue");
            payPeriodGrid.Children.Add(payPeriodValue, 1, 0);

            payPeriodLayout.Children.Add(payPeriodGrid);
            payPeriodLayout.Children.Add(new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = AppConstants.ColorGray5
            });
            contentLayout.Children.Add(payPeriodLayout);

            // Punched hours
            var punchedHoursLayout = new StackLayout
            {
                Padding = new Thickness(15, 10, 15, 5),
                Orientation = StackOrientation.Horizontal
            };
            punchedHoursLayout.SetBinding(VisualElement.IsVisibleProperty, "HasPunchedHours");

            lblPunchedHours = new Label
            {
                AutomationId = "lblPunchedHours",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = labelStyle
            };
            punchedHoursLayout.Children.Add(lblPunchedHours);

            var punchedHoursValue = new Label
            {
                AutomationId = "lblPunchedHoursValue",
                Margin = new Thickness(0, 0, 5, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                Style = labelStyle,
                FontSize = 16
            };
            punchedHoursValue.SetBinding(Label.TextProperty, "PunchedHours");
            punchedHoursLayout.Children.Add(punchedHoursValue);
            contentLayout.Children.Add(punchedHoursLayout);

            var punchedHoursSeparator = new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            punchedHoursSeparator.SetBinding(VisualElement.IsVisibleProperty, "HasPunchedHours");
            punchedHoursSeparator.BackgroundColor = AppConstants.ColorGray5;
            contentLayout.Children.Add(punchedHoursSeparator);

            // Allocations header
            var allocationsHeader = new StackLayout
            {
                Padding = new Thickness(15, 10, 15, 5),
                Orientation = StackOrientation.Horizontal
            };
            allocationsHeader.SetBinding(VisualElement.IsVisibleProperty, "HasAllocations");

            lblAllocations = new Label
            {
                AutomationId = "lblAllocations",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Style = labelStyle
            };
            allocationsHeader.Children.Add(lblAllocations);

            lblHours = new Label
            {
                AutomationId = "lblHours",
                WidthRequest = 70,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                Style = labelStyle
            };
            allocationsHeader.Children.Add(lblHours);
            contentLayout.Children.Add(allocationsHeader);

            // Allocations list
            allocations = new BindableStackLayout
            {
                AutomationId = "slAllocations",
                Padding = new Thickness(15, 5, 15, 5)
            };
            allocations.SetBinding(VisualElement.IsVisibleProperty, "HasAllocations");
            allocations.SetBinding(BindableStackLayout.ItemsSourceProperty, "DailyAllocations");

            var allocationTemplateLoader = new AllocationRowTemplate();
            var allocationTemplate = new DataTemplate(allocationTemplateLoader.LoadDataTemplate);
            allocationTemplateLoader.parentValues = new object[] { allocationTemplate, allocations, contentLayout, scrollView, rootLayout, this };
            allocationTemplateLoader.root = this;
            allocations.SetValue(BindableStackLayout.ItemTemplateProperty, allocationTemplate);
            contentLayout.Children.Add(allocations);

            // Add allocation
            slAddAllocation = new StackLayout
            {
                AutomationId = "slAddAllocation",
                Padding = new Thickness(15, 10, 15, 10)
            };
            slAddAllocation.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsDayEditable", source: this));

            lblAddAllocation = new Label
            {
                AutomationId = "lblAddAllocation",
                Margin = new Thickness(0, 5, 0, 5),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = labelStyle,
                TextColor = AppConstants.ColorBlue2
            };
            slAddAllocation.Children.Add(lblAddAllocation);
            contentLayout.Children.Add(slAddAllocation);

            // Totals
            var totalsLayout = new StackLayout
            {
                Padding = new Thickness(15, 10, 15, 10),
                Spacing = 0,
                BackgroundColor = AppConstants.ColorGray6
            };

            var totalsGrid = new Grid
            {
                ColumnSpacing = 5,
                RowSpacing = 10
            };
            totalsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            totalsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            totalsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            totalsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            totalsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            totalsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            lblTotalHours = new Label
            {
                AutomationId = "TotalHoursLabel",
                HorizontalOptions = LayoutOptions.Start,
                Style = labelStyle
            };
            totalsGrid.Children.Add(lblTotalHours, 0, 0);

            lblToday = new Label
            {
                AutomationId = "TodayLabel",
                HorizontalOptions = LayoutOptions.Start,
                Style = lightLabelStyle,
                Text = "Today"
            };
            totalsGrid.Children.Add(lblToday, 0, 1);

            var todayHours = new Label
            {
                AutomationId = "TodayHours",
                HorizontalOptions = LayoutOptions.End,
                Style = labelStyle,
                FontSize = 16
            };
            todayHours.SetBinding(Label.TextProperty, "TodayHours");
            totalsGrid.Children.Add(todayHours, 1, 1);

            var totalsSeparator = new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = AppConstants.ColorGray2
            };
            totalsGrid.Children.Add(totalsSeparator, 0, 2, 2, 3);

            lblPayPeriodTotal = new Label
            {
                AutomationId = "TotalLabel",
                HorizontalOptions = LayoutOptions.Start,
                Style = lightLabelStyle
            };
            totalsGrid.Children.Add(lblPayPeriodTotal, 0, 3);

            var totalHours = new Label
            {
                AutomationId = "TotalHours",
                HorizontalOptions = LayoutOptions.End,
                Style = labelStyle,
                FontSize = 16
            };
            totalHours.SetBinding(Label.TextProperty, "TotalHours");
            totalsGrid.Children.Add(totalHours, 1, 3);

            totalsLayout.Children.Add(totalsGrid);
            contentLayout.Children.Add(totalsLayout);

            // Save
            btnSaveHours = new Button
            {
                AutomationId = "btnSaveHours",
                Margin = new Thickness(15, 15, 15, 15)
            };
            btnSaveHours.SetBinding(VisualElement.IsVisibleProperty, "IsDayEditable");
            btnSaveHours.SetBinding(Button.CommandProperty, "PostAllocationHoursCommand");
            contentLayout.Children.Add(btnSaveHours);

            scrollView.Content = contentLayout;
            rootLayout.Children.Add(scrollView);

            Content = rootLayout;
        }
    }
}
