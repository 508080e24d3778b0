namespace BrideLor.Views.MyProfile {
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;
    using FFImageLoading.Svg.Forms;
    using BrideLor;
    using BrideLor.Converters;
    using BrideLor.Helpers;
    
    
    public partial class ImmunizationRecordsView : ContentPage, ITapLock {
        
        private void InitializeComponent() {
            vwImmunizationRecords = this;
            lvImmunizationRecords = new ListView();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("vwImmunizationRecords", this);
            nameScope.RegisterName("lvImmunizationRecords", lvImmunizationRecords);
            if (lvImmunizationRecords.StyleId is null) {
                lvImmunizationRecords.StyleId = "lvImmunizationRecords";
            }

            AutomationId = "vwImmunizationRecords";
            NavigationPage.SetBackButtonTitle(this, "");
            StyleId = "vwImmunizationRecords";
            ControlTemplate = GetResource<ControlTemplate>("MainPageTemplate");

            var slContent = new StackLayout {
                AutomationId = "slContent",
                Padding = new Thickness(0),
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppConstants.ColorGray6
            };

            var slRetry = new StackLayout {
                AutomationId = "slRetry",
                Padding = new Thickness(0),
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppConstants.ColorWhite
            };
            slRetry.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasDataLoaded", converter: InverseBoolConverter.Instance));

            var immunizationRecordsRetryView = new RetryLoadingView {
                AutomationId = "RefreshObj",
                ErrorText = GetString("ImmunizationRecordsRefreshError"),
                LoadingText = GetString("LoadingImmunizationRecords"),
                NoDataText = GetString("ImmunizationRecordsRefreshError")
            };
            immunizationRecordsRetryView.SetBinding(RetryLoadingView.RefreshObjectProperty, new Binding("RefreshObj"));
            slRetry.Children.Add(immunizationRecordsRetryView);
            slContent.Children.Add(slRetry);

            var slImmunizationData = new StackLayout {
                AutomationId = "slImmunizationData",
                Padding = new Thickness(0),
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            slImmunizationData.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasDataLoaded"));

            var slImmunizationRecords = new StackLayout {
                AutomationId = "slImmunizationRecords",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Padding = new Thickness(0)
            };

            var slNoData = new StackLayout {
                AutomationId = "slNoData",
                Padding = new Thickness(0),
                Spacing = 0,
                BackgroundColor = AppConstants.ColorWhite,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            slNoData.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasImmunizationRecords", converter: InverseBoolConverter.Instance));

            var noImmunizationRecords = new Label {
                AutomationId = "NoImmunizationRecords",
                Style = GetResource<Style>("Gray5_Font14_LightItalic"),
                Margin = new Thickness(0, 20, 0, 20),
                Text = GetString("NoImmunizationRecords"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            slNoData.Children.Add(noImmunizationRecords);
            slImmunizationRecords.Children.Add(slNoData);

            var bvSeparator = new BoxView {
                AutomationId = "bvSeparator",
                Style = GetResource<Style>("Gray6_Separator")
            };
            bvSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasImmunizationRecords", converter: InverseBoolConverter.Instance));
            slImmunizationRecords.Children.Add(bvSeparator);

            var slReviewColumns = new StackLayout {
                AutomationId = "slImmunizationRecords",
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };

            lvImmunizationRecords.AutomationId = "lvImmunizationRecords";
            lvImmunizationRecords.VerticalOptions = LayoutOptions.FillAndExpand;
            lvImmunizationRecords.HorizontalOptions = LayoutOptions.FillAndExpand;
            lvImmunizationRecords.HeightRequest = 3000;
            lvImmunizationRecords.HasUnevenRows = true;
            lvImmunizationRecords.SeparatorVisibility = SeparatorVisibility.None;
            lvImmunizationRecords.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            lvImmunizationRecords.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasImmunizationRecords"));
            lvImmunizationRecords.SelectionMode = ListViewSelectionMode.None;
            lvImmunizationRecords.IsPullToRefreshEnabled = true;
            lvImmunizationRecords.SetBinding(ListView.IsRefreshingProperty, new Binding("IsRefreshingList"));
            lvImmunizationRecords.SetBinding(ListView.RefreshCommandProperty, new Binding("RefreshImmunizationRecordsCommand"));
            AutomationProperties.SetIsInAccessibleTree(lvImmunizationRecords, false);
            lvImmunizationRecords.SetBinding(ListView.ItemsSourceProperty, new Binding("ImmunizationRecords"));

            var recordTemplate = new ImmunizationRecordTemplate();
            recordTemplate.root = this;
            lvImmunizationRecords.ItemTemplate = new DataTemplate(recordTemplate.LoadDataTemplate);

            var slBottomBar = new StackLayout {
                Margin = new Thickness(0),
                Spacing = 10,
                Padding = new Thickness(24, 20),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            slBottomBar.SetBinding(VisualElement.IsVisibleProperty, new Binding("AccessPermissions.HasEmployeeEmergencyContactEdit", source: Util.Instance));

            var tapGestureAddRecord = new TapGestureRecognizer {
                NumberOfTapsRequired = 1
            };
            tapGestureAddRecord.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddNewRecordCommand", source: this));
            slBottomBar.GestureRecognizers.Add(tapGestureAddRecord);

            var imageAdd = new SvgCachedImage {
                AutomationId = "Add",
                WidthRequest = 16,
                HeightRequest = 16,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Source = GetImage("add.svg")
            };
            slBottomBar.Children.Add(imageAdd);

            var lblAddRecord = new Label {
                AutomationId = "NewEmergencyContact",
                Style = GetResource<Style>("Blue2_Font16_Bold"),
                Text = GetString("AddImmunizationOrTest"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            slBottomBar.Children.Add(lblAddRecord);

            lvImmunizationRecords.Header = slBottomBar;
            slReviewColumns.Children.Add(lvImmunizationRecords);
            slImmunizationRecords.Children.Add(slReviewColumns);
            slImmunizationData.Children.Add(slImmunizationRecords);
            slContent.Children.Add(slImmunizationData);
            Content = slContent;
        }

        private static T GetResource<T>(string key) {
            return (T)Application.Current.Resources[key];
        }

    }
}
