using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using BrideLor.Helpers;

namespace BrideLor
{
    public partial class NewTimeOffView : ContentPage, ITapLock
    {
        private void InitializeComponent()
        {
            var scrollView = new ScrollView();
            var mainLayout = new StackLayout();
            var pageRefreshObj = new RetryLoadingView();
            var slTimeOff = new StackLayout();
            var requestLayout = new StackLayout();
            var requestButton = new Button();
            var subtitleLabel = new Label();
            var noTimeOffPoliciesLabel = new Label();
            var accrualSeparator = new BoxView();
            var accrualCategories = new BindableStackLayout();
            var slNoTORAccess = new StackLayout();
            var noTimeOffRequestsLabel = new Label();
            var slTimeOffRequests = new StackLayout();
            var slTORCount = new StackLayout();
            var torLabel = new Label();
            var torCountLabel = new Label();
            var torSeparator = new BoxView();
            var torRefreshObj = new RetryLoadingView();
            var timeOffRequests = new BindableStackLayout();
            var titleOnPlatform = new OnPlatform<string>();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("vwNewTimeOffView", this);
            nameScope.RegisterName("btnRequestTimeOff", requestButton);
            if (requestButton.StyleId == null)
            {
                requestButton.StyleId = "btnRequestTimeOff";
            }
            nameScope.RegisterName("TORRefreshObj", torRefreshObj);
            if (torRefreshObj.StyleId == null)
            {
                torRefreshObj.StyleId = "TORRefreshObj";
            }
            vwNewTimeOffView = this;
            btnRequestTimeOff = requestButton;
            TORRefreshObj = torRefreshObj;

            ControlTemplate = (ControlTemplate)FindStaticResource("MainPageTemplate");
            SetValue(NavigationPage.BackButtonTitleProperty, "");
            StyleId = "vwNewTimeOffView";
            SetValue(Page.TitleProperty, (string)titleOnPlatform);

            scrollView.BackgroundColor = Color.White;
            scrollView.VerticalOptions = LayoutOptions.FillAndExpand;

            mainLayout.Spacing = 0;
            mainLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            mainLayout.Orientation = StackOrientation.Vertical;
            mainLayout.BackgroundColor = AppConstants.ColorWhite;

            pageRefreshObj.AutomationId = "PageRefreshObj";
            pageRefreshObj.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasBenefitBalancesData", converter: InverseBoolConverter.Instance));
            pageRefreshObj.ErrorText = GetStringResource("lblTimeOffRefreshError");
            pageRefreshObj.LoadingText = GetStringResource("LoadingTimeOffDetails");
            pageRefreshObj.NoDataText = GetStringResource("NoTimeOffDetailsAvailable");
            pageRefreshObj.SetBinding(RetryLoadingView.RefreshObjectProperty, new Binding("PageRefreshObj"));
            mainLayout.Children.Add(pageRefreshObj);

            slTimeOff.AutomationId = "slTimeOff";
            slTimeOff.Spacing = 0;
            slTimeOff.VerticalOptions = LayoutOptions.FillAndExpand;
            slTimeOff.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasBenefitBalancesData"));

            requestLayout.Spacing = 0;
            requestLayout.Orientation = StackOrientation.Vertical;
            requestLayout.BackgroundColor = AppConstants.ColorGray6;

            requestButton.Margin = new Thickness(20, 25, 20, 15);
            requestButton.AutomationId = "btnRequestTimeOff";
            requestButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("HasTimeOffPolicies"));
            requestButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasCreateTimeOff"));
            requestButton.Style = (Style)FindStaticResource("BlueButton2");
            requestButton.Text = GetStringResource("RequestTimeOff");
            requestButton.SetBinding(Button.CommandProperty, new Binding("RequestTimeOffCommand"));
            requestLayout.Children.Add(requestButton);

            subtitleLabel.Margin = new Thickness(20, 14, 20, 15);
            subtitleLabel.Style = (Style)FindStaticResource("Gray3_Font12_Light");
            subtitleLabel.Text = GetStringResource("BalanceDetailsSubtitle");
            requestLayout.Children.Add(subtitleLabel);
            slTimeOff.Children.Add(requestLayout);

            noTimeOffPoliciesLabel.AutomationId = "NoTimeOffRequestsMessage";
            noTimeOffPoliciesLabel.Margin = new Thickness(20, 20, 20, 20);
            noTimeOffPoliciesLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            noTimeOffPoliciesLabel.HorizontalTextAlignment = TextAlignment.Center;
            noTimeOffPoliciesLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasTimeOffPolicies", converter: InverseBoolConverter.Instance));
            noTimeOffPoliciesLabel.Style = (Style)FindStaticResource("Gray3_Font18_Light");
            noTimeOffPoliciesLabel.Text = GetStringResource("NoTimeOffPolicies");
            slTimeOff.Children.Add(noTimeOffPoliciesLabel);

            accrualSeparator.Margin = new Thickness(0, 0, 0, 0);
            accrualSeparator.Style = (Style)FindStaticResource("Gray6_Separator");
            slTimeOff.Children.Add(accrualSeparator);

            accrualCategories.AutomationId = "AccrualCategories";
            accrualCategories.Spacing = 0;
            accrualCategories.BackgroundColor = Color.White;
            accrualCategories.SetBinding(BindableStackLayout.ItemsSourceProperty, new Binding("Benefits"));
            var benefitsTemplateLoader = new BenefitsTemplateLoader();
            var benefitsTemplate = new DataTemplate(benefitsTemplateLoader.LoadDataTemplate);
            benefitsTemplateLoader.parentValues = new object[] { benefitsTemplate, accrualCategories, slTimeOff, mainLayout, scrollView, this };
            benefitsTemplateLoader.root = this;
            accrualCategories.SetValue(BindableStackLayout.ItemTemplateProperty, benefitsTemplate);
            slTimeOff.Children.Add(accrualCategories);

            slNoTORAccess.AutomationId = "slNoTORAccess";
            slNoTORAccess.Orientation = StackOrientation.Vertical;
            slNoTORAccess.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasCreateTimeOff", converter: InverseBoolConverter.Instance));
            slNoTORAccess.VerticalOptions = LayoutOptions.CenterAndExpand;
            slNoTORAccess.HorizontalOptions = LayoutOptions.FillAndExpand;

            noTimeOffRequestsLabel.AutomationId = "NoTimeOffRequests";
            noTimeOffRequestsLabel.Margin = new Thickness(20, 50, 20, 50);
            noTimeOffRequestsLabel.VerticalOptions = LayoutOptions.Center;
            noTimeOffRequestsLabel.VerticalTextAlignment = TextAlignment.Center;
            noTimeOffRequestsLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            noTimeOffRequestsLabel.HorizontalTextAlignment = TextAlignment.Center;
            noTimeOffRequestsLabel.Style = (Style)FindStaticResource("Gray3_Font18_Light");
            noTimeOffRequestsLabel.Text = GetStringResource("RequestTimeOffDisabledMessage");
            slNoTORAccess.Children.Add(noTimeOffRequestsLabel);
            slTimeOff.Children.Add(slNoTORAccess);

            slTimeOffRequests.AutomationId = "slTimeOffRequests";
            slTimeOffRequests.Spacing = 0;
            slTimeOffRequests.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasCreateTimeOff"));
            slTimeOffRequests.VerticalOptions = LayoutOptions.FillAndExpand;
            slTimeOffRequests.HorizontalOptions = LayoutOptions.FillAndExpand;

            slTORCount.AutomationId = "slTORCount";
            slTORCount.MinimumHeightRequest = 52;
            slTORCount.Padding = new Thickness(20, 20, 0, 15);
            slTORCount.HorizontalOptions = LayoutOptions.FillAndExpand;
            slTORCount.Orientation = StackOrientation.Horizontal;
            slTORCount.Spacing = 5;
            slTORCount.BackgroundColor = AppConstants.ColorGray6;

            torLabel.AutomationId = "lblTOR";
            torLabel.Text = GetStringResource("tbManageTimeOff#UPPER");
            torLabel.Style = (Style)FindStaticResource("Gray3_Font12_Light");
            slTORCount.Children.Add(torLabel);

            torCountLabel.AutomationId = "lblTORCount";
            torCountLabel.SetBinding(Label.TextProperty, new Binding("TimeOffRequestsCount", stringFormat: " ({0})"));
            torCountLabel.Style = (Style)FindStaticResource("Gray3_Font12_Light");
            slTORCount.Children.Add(torCountLabel);
            slTimeOffRequests.Children.Add(slTORCount);

            torSeparator.Margin = new Thickness(0, 0, 0, 0);
            torSeparator.Style = (Style)FindStaticResource("Gray6_Separator");
            slTimeOffRequests.Children.Add(torSeparator);

            torRefreshObj.AutomationId = "TORRefreshObj";
            torRefreshObj.Margin = new Thickness(20, 40, 20, 20);
            torRefreshObj.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasTORData", converter: InverseBoolConverter.Instance));
            torRefreshObj.ErrorText = GetStringResource("TORRefreshError");
            torRefreshObj.LoadingText = GetStringResource("LoadingTOR");
            torRefreshObj.NoDataText = GetStringResource("NoTOR");
            torRefreshObj.SetBinding(RetryLoadingView.RefreshObjectProperty, new Binding("TORRefreshObj"));
            slTimeOffRequests.Children.Add(torRefreshObj);

            timeOffRequests.AutomationId = "TimeOffRequests";
            timeOffRequests.Spacing = 0;
            timeOffRequests.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasTORData"));
            timeOffRequests.BackgroundColor = AppConstants.ColorWhite;
            timeOffRequests.SetBinding(BindableStackLayout.ItemsSourceProperty, new Binding("TimeOffRequests"));
            var timeOffRequestsTemplateLoader = new TimeOffRequestsTemplateLoader();
            var timeOffRequestsTemplate = new DataTemplate(timeOffRequestsTemplateLoader.LoadDataTemplate);
            timeOffRequestsTemplateLoader.parentValues = new object[] { timeOffRequestsTemplate, timeOffRequests, slTimeOffRequests, slTimeOff, mainLayout, scrollView, this };
            timeOffRequestsTemplateLoader.root = this;
            timeOffRequests.SetValue(BindableStackLayout.ItemTemplateProperty, timeOffRequestsTemplate);
            slTimeOffRequests.Children.Add(timeOffRequests);

            slTimeOff.Children.Add(slTimeOffRequests);
            mainLayout.Children.Add(slTimeOff);
            scrollView.Content = mainLayout;
            Content = scrollView;
        }

        private object FindStaticResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value;
            }
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        private static string GetStringResource(string key)
        {
            var extension = new StringResourceExtension();
            extension.Text = key;
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }
    }
}
