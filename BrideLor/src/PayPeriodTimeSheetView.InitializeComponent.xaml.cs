/*
 * Builds the timesheet page and its approval popup in code.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class PayPeriodTimeSheetView : ContentPage
    {
        /// <summary>
        /// The popup is added to the grid last, so it overlays the page.
        /// </summary>
        private void InitializeComponent()
        {
            Style AppStyle(string key) => (Style)Application.Current.Resources[key];
            ImageSource SvgImage(string source) => (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);

            var approvalStringLabelStyle = new Style(typeof(Label));
            approvalStringLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = AppConstants.Font14 });
            approvalStringLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray3 });
            approvalStringLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = new OnPlatform<string> { Android = "sans-serif-light", iOS = "GrapheinPro-Light" } });

            var handleCancelStyle = new Style(typeof(Label));
            handleCancelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = AppConstants.Font14 });
            handleCancelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray3 });
            handleCancelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = new OnPlatform<string> { Android = "sans-serif-light", iOS = "GrapheinPro-Light" } });

            var buttonTextStyle = new Style(typeof(Button));
            buttonTextStyle.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = AppConstants.Font14 });
            buttonTextStyle.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = AppConstants.ColorBlue2 });
            buttonTextStyle.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = new OnPlatform<string> { Android = "sans-serif", iOS = "GrapheinPro-Bold" } });

            var lightButtonTextStyle = new Style(typeof(Button)) { BasedOn = buttonTextStyle };
            lightButtonTextStyle.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = new OnPlatform<string> { Android = "sans-serif-light", iOS = "GrapheinPro-Light" } });

            Resources = new ResourceDictionary
            {
                { "ApprovalStringLabelStyle", approvalStringLabelStyle },
                { "HandleCancel", handleCancelStyle },
                { "ButtonTextStyle", buttonTextStyle },
                { "LightButtonTextStyle", lightButtonTextStyle }
            };

            vwPayPeriodTimeSheet = this;
            AutomationId = "PayPeriodTimeSheetView";
            ControlTemplate = (ControlTemplate)Application.Current.Resources["MainPageTemplate"];
            NavigationPage.SetBackButtonTitle(this, "");

            var rootGrid = new Grid();

            var svPayPeriodTimeSheet = new ScrollView
            {
                AutomationId = "svPayPeriodTimeSheet",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = ScrollOrientation.Vertical,
                BackgroundColor = AppConstants.ColorGray6
            };

            var slNoRecordsText = new StackLayout
            {
                AutomationId = "slNoRecordsText",
                Padding = new Thickness(5, 0, 5, 0),
                Orientation = StackOrientation.Vertical
            };

            // No records message
            var cvNoRecordsText = new ContentView
            {
                AutomationId = "cvNoRecordsText",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            cvNoRecordsText.SetBinding(VisualElement.IsVisibleProperty, "RefreshObj.IsNoRecordsTextVisible");
            var lblNoRecordsText = new Label
            {
                AutomationId = "lblNoRecordsText",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
                FontSize = AppConstants.Font18,
                FontFamily = (string)new OnPlatform<string> { Android = "Roboto-Regular", iOS = "Light" }
            };
            lblNoRecordsText.SetBinding(Label.TextProperty, "NoRecordsText");
            cvNoRecordsText.Content = lblNoRecordsText;
            slNoRecordsText.Children.Add(cvNoRecordsText);

            // Refresh and retry
            var cvRefreshView = new ContentView
            {
                AutomationId = "cvRefreshView",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            cvRefreshView.SetBinding(VisualElement.IsVisibleProperty, "RefreshObj.DataRefresh");
            var slRefreshView = new StackLayout { AutomationId = "slRefreshView" };
            featureRefreshView = new FeatureRefreshView { AutomationId = "featureRefreshView" };
            featureRefreshView.SetBinding(FeatureRefreshView.ErrorTextProperty, "RefreshObj.ErrorText");
            slRefreshView.Children.Add(featureRefreshView);
            var slRetryView = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 0),
                AutomationId = "slRetryView"
            };
            var retryTap = new TapGestureRecognizer();
            retryTap.Tapped += RefreshButton_Clicked;
            slRetryView.GestureRecognizers.Add(retryTap);
            var imgReset = new SvgCachedImage
            {
                AutomationId = "imgReset",
                WidthRequest = 47,
                HeightRequest = 47
            };
            imgReset.Source = SvgImage("reset_blue.svg");
            slRetryView.Children.Add(imgReset);
            lblRetryMessage = new Label
            {
                AutomationId = "lblRetryMessage",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorBlue2,
                FontSize = AppConstants.Font18
            };
            slRetryView.Children.Add(lblRetryMessage);
            slRefreshView.Children.Add(slRetryView);
            cvRefreshView.Content = slRefreshView;
            slNoRecordsText.Children.Add(cvRefreshView);

            // Locked timesheet notice
            var frTimeSheetLocked = new Frame
            {
                AutomationId = "frTimeSheetLocked",
                Margin = new Thickness(15, 15, 15, 0),
                Padding = new Thickness(3),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            frTimeSheetLocked.SetBinding(VisualElement.IsVisibleProperty, "IsLocked");
            frTimeSheetLocked.CornerRadius = 4f;
            frTimeSheetLocked.BackgroundColor = AppConstants.ColorGray6;
            frTimeSheetLocked.SetValue(Frame.OutlineColorProperty, AppConstants.ColorGray6);
            frTimeSheetLocked.Opacity = 1;
            AbsoluteLayout.SetLayoutFlags(frTimeSheetLocked, AbsoluteLayoutFlags.All);
            frTimeSheetLocked.HasShadow = false;
            var slTimeSheetLocked = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorGray6
            };
            var imgTimeSheetLocked = new SvgCachedImage
            {
                AutomationId = "imgTimeSheetLocked",
                WidthRequest = 15,
                HeightRequest = 15,
                Margin = new Thickness(10, 10, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            imgTimeSheetLocked.Source = SvgImage("lock.svg");
            slTimeSheetLocked.Children.Add(imgTimeSheetLocked);
            lblTimeSheetLocked = new Label
            {
                AutomationId = "lblTimeSheetLocked",
                Margin = new Thickness(5, 10, 10, 10),
                Style = approvalStringLabelStyle
            };
            slTimeSheetLocked.Children.Add(lblTimeSheetLocked);
            frTimeSheetLocked.Content = slTimeSheetLocked;
            slNoRecordsText.Children.Add(frTimeSheetLocked);

            // Pay period
            slPayPeriod = new StackLayout
            {
                AutomationId = "slPayPeriod",
                Padding = new Thickness(15, 15, 15, 15),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Vertical
            };
            slPayPeriod.SetBinding(VisualElement.IsVisibleProperty, "HasPayPeriodData");

            var slPayPeriodHeader = new StackLayout
            {
                AutomationId = "slPayPeriodHeader",
                Margin = new Thickness(0, 0, 0, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            lblPayPeriod = new Label { AutomationId = "lblPayPeriod" };
            lblPayPeriod.Style = AppStyle("Gray2_Font20_Light");
            slPayPeriodHeader.Children.Add(lblPayPeriod);
            lblPayPeriodEndInDays = new Label
            {
                AutomationId = "lblPayPeriodEndInDays",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.End
            };
            lblPayPeriodEndInDays.Style = AppStyle("Orange1_Font14_Default");
            lblPayPeriodEndInDays.SetBinding(Label.TextProperty, "ThisPeriodEndsInDays");
            slPayPeriodHeader.Children.Add(lblPayPeriodEndInDays);
            slPayPeriod.Children.Add(slPayPeriodHeader);

            var slPayPeriodDates = new StackLayout
            {
                AutomationId = "slPayPeriodDates",
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = AppConstants.ColorGray3
            };
            lblPayPeriodDates = new Label
            {
                AutomationId = "lblPayPeriodDates",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            lblPayPeriodDates.Style = AppStyle("White_Font12_Book");
            lblPayPeriodDates.SetBinding(Label.TextProperty, "PayPeriodDatesText");
            slPayPeriodDates.Children.Add(lblPayPeriodDates);
            slPayPeriod.Children.Add(slPayPeriodDates);

            slPayPeriodDailyHours = new StackLayout
            {
                AutomationId = "slPayPeriodDailyHours",
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White
            };
            slPayPeriod.Children.Add(slPayPeriodDailyHours);

            slPayPeriod.Children.Add(new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppConstants.ColorGray5
            });

            slPayPeriodItems = new StackLayout
            {
                AutomationId = "slPayPeriodItems",
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White
            };
            slPayPeriod.Children.Add(slPayPeriodItems);

            // Timesheet approval
            slTimeSheetApproval = new StackLayout
            {
                AutomationId = "slTimeSheetApproval",
                Spacing = 10,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };
            slTimeSheetApproval.SetBinding(VisualElement.IsVisibleProperty, "ShowApproveTimeSheet");
            slTimeSheetApproval.BackgroundColor = Color.White;
            slTimeSheetApproval.SetBinding(BindableObject.BindingContextProperty, "TimeSheetApprovalSummaryData");

            slApproveTimeSheetInfo = new StackLayout
            {
                AutomationId = "slApproveTimeSheetInfo",
                Padding = new Thickness(20, 5, 20, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };
            imgApproveTimeSheetInfo = new SvgCachedImage
            {
                AutomationId = "imgApproveTimeSheetInfo",
                WidthRequest = 15,
                HeightRequest = 15,
                Margin = new Thickness(0, 0, 10, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            imgApproveTimeSheetInfo.Source = SvgImage("exclamation_grey.svg");
            slApproveTimeSheetInfo.Children.Add(imgApproveTimeSheetInfo);
            lblApproveTimeSheetInfo = new Label { AutomationId = "lblApproveTimeSheetInfo" };
            lblApproveTimeSheetInfo.Style = AppStyle("Gray3_Font13_Light");
            slApproveTimeSheetInfo.Children.Add(lblApproveTimeSheetInfo);
            slTimeSheetApproval.Children.Add(slApproveTimeSheetInfo);

            divTimeSheetApproval = new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppConstants.ColorGray6
            };
            slTimeSheetApproval.Children.Add(divTimeSheetApproval);

            btnTimeSheetApproval = new Button
            {
                AutomationId = "btnTimeSheetApproval",
                Margin = new Thickness(20, 10, 20, 20)
            };
            btnTimeSheetApproval.Clicked += DisplayConfirmationPopup;
            slTimeSheetApproval.Children.Add(btnTimeSheetApproval);

            lvTimeSheetApproval = new ListView
            {
                AutomationId = "lvTimeSheetApproval",
                MinimumHeightRequest = 0,
                Margin = new Thickness(30, 0, 30, 10)
            };
            AutomationProperties.SetIsInAccessibleTree(lvTimeSheetApproval, false);
            lvTimeSheetApproval.HasUnevenRows = true;
            lvTimeSheetApproval.SeparatorVisibility = SeparatorVisibility.None;
            lvTimeSheetApproval.IsEnabled = false;
            lvTimeSheetApproval.BackgroundColor = Color.White;
            lvTimeSheetApproval.SeparatorColor = Color.Transparent;
            var approvalDetailsTemplate = new ApprovalDetailsTemplate { root = this };
            var approvalItemTemplate = new DataTemplate(approvalDetailsTemplate.LoadDataTemplate);
            approvalDetailsTemplate.parentValues = new object[]
            {
                approvalItemTemplate,
                lvTimeSheetApproval,
                slTimeSheetApproval,
                slPayPeriod,
                slNoRecordsText,
                svPayPeriodTimeSheet,
                rootGrid,
                this
            };
            lvTimeSheetApproval.ItemTemplate = approvalItemTemplate;
            slTimeSheetApproval.Children.Add(lvTimeSheetApproval);

            slPayPeriod.Children.Add(slTimeSheetApproval);
            slNoRecordsText.Children.Add(slPayPeriod);
            svPayPeriodTimeSheet.Content = slNoRecordsText;
            rootGrid.Children.Add(svPayPeriodTimeSheet);

            // Approval confirmation popup
            slWarning = new StackLayout
            {
                AutomationId = "slWarning",
                Padding = new Thickness(TimeCardApprovalDetailsRowHeight_Android),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            slWarning.SetBinding(VisualElement.IsVisibleProperty, "PopupVisible");
            slWarning.BackgroundColor = new Color(0.1882352977991104, 0.21176470816135406, 0.250980406999588, 0.7529411911964417);
            RelativeLayout.SetXConstraint(slWarning, Constraint.RelativeToParent(parent => parent.Width));
            RelativeLayout.SetYConstraint(slWarning, Constraint.RelativeToParent(parent => parent.Height));

            var frApprovalPopup = new Frame
            {
                Padding = new Thickness(3),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                CornerRadius = 10f,
                BackgroundColor = Color.White
            };
            frApprovalPopup.SetValue(Frame.OutlineColorProperty, Color.White);
            frApprovalPopup.Opacity = 1;
            AbsoluteLayout.SetLayoutFlags(frApprovalPopup, AbsoluteLayoutFlags.All);
            frApprovalPopup.HasShadow = false;

            var slApprovalPopup = new StackLayout
            {
                Margin = new Thickness(3, 3, 3, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White
            };

            lblApprovalPopupTitle = new Label
            {
                AutomationId = "lblApprovalPopupTitle",
                Margin = new Thickness(15, 10, 15, 10),
                Style = approvalStringLabelStyle,
                TextColor = AppConstants.ColorGray2,
                FontSize = AppConstants.Font20
            };
            slApprovalPopup.Children.Add(lblApprovalPopupTitle);

            var svApprovalVerbiage = new ScrollView();
            var lblApprovalVerbiage = new Label
            {
                AutomationId = "lblApprovalVerbiage",
                Margin = new Thickness(15, 10, 15, 10),
                Style = approvalStringLabelStyle,
                TextColor = AppConstants.ColorGray2
            };
            lblApprovalVerbiage.SetBinding(Label.TextProperty, "ApprovalVerbiage");
            svApprovalVerbiage.Content = lblApprovalVerbiage;
            slApprovalPopup.Children.Add(svApprovalVerbiage);

            slApprovalPopup.Children.Add(new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = AppConstants.ColorGray6
            });

            var slApprovalButtons = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };
            btnCancelApproval = new Button
            {
                AutomationId = "btnCancelApproval",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Style = lightButtonTextStyle,
                BackgroundColor = Color.Transparent,
                BorderColor = Color.Transparent
            };
            btnCancelApproval.Clicked += HandleCancel;
            btnCancelApproval.BorderWidth = 0;
            slApprovalButtons.Children.Add(btnCancelApproval);
            slApprovalButtons.Children.Add(new BoxView
            {
                WidthRequest = 1,
                BackgroundColor = AppConstants.ColorGray6
            });
            btnConfirmApproval = new Button
            {
                AutomationId = "btnConfirmApproval",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Style = buttonTextStyle,
                BackgroundColor = Color.Transparent,
                BorderColor = Color.Transparent,
                BorderWidth = 0
            };
            slApprovalButtons.Children.Add(btnConfirmApproval);
            slApprovalPopup.Children.Add(slApprovalButtons);

            frApprovalPopup.Content = slApprovalPopup;
            slWarning.Children.Add(frApprovalPopup);
            rootGrid.Children.Add(slWarning);

            Content = rootGrid;
        }
    }
}
