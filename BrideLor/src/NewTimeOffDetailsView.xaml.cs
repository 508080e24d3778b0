/*
 * Builds the time-off request details page in code; a retry view shows until details data exists,
 * then status bindings switch the banners, note editor, balance grid and action buttons on or off.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class NewTimeOffDetailsView : ContentPage
    {
        private void InitializeComponent()
        {
            vwNewTimeOffDetails = this;
            AutomationId = "NewTimeOffDetailsView";
            ControlTemplate = GetStaticResource<ControlTemplate>("MainPageTemplate");
            StyleId = "NewTimeOffDetailsView";

            var scrollView = new ScrollView
            {
                AutomationId = "scrollView",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = ScrollOrientation.Vertical,
                BackgroundColor = Color.White
            };

            var rootLayout = new StackLayout();

            var retryLoadingView = new RetryLoadingView
            {
                AutomationId = "RefreshObj"
            };
            retryLoadingView.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasTimeOffDetailsData", converter: InverseBoolConverter.Instance));
            retryLoadingView.ErrorText = GetStringResource("lblTimeOffRefreshError");
            retryLoadingView.LoadingText = GetStringResource("LoadingTimeOffDetails");
            retryLoadingView.NoDataText = GetStringResource("NoTimeOffDetailsAvailable");
            retryLoadingView.SetBinding(RetryLoadingView.RefreshObjectProperty, new Binding("RefreshObj"));
            rootLayout.Children.Add(retryLoadingView);

            var timeOffLayout = new StackLayout
            {
                AutomationId = "slTimeOff"
            };
            timeOffLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasTimeOffDetailsData"));

            // Approved banner
            var approvedLayout = new StackLayout
            {
                Padding = new Thickness(20, 13, 20, 13),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorGray6
            };
            approvedLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("TimeOffRequestDetails.IsStatusApproved"));

            iconApproved = new SvgCachedImage
            {
                AutomationId = "iconApproved",
                WidthRequest = 25,
                HeightRequest = 25
            };
            iconApproved.Source = GetImageResource("check_green.svg");
            approvedLayout.Children.Add(iconApproved);

            lblTimeOffRequestApproved = new Label
            {
                AutomationId = "lblTimeOffRequestApproved",
                VerticalOptions = LayoutOptions.Center,
                Style = GetStaticResource<Style>("Gray2_Font16_Light")
            };
            lblTimeOffRequestApproved.SetBinding(Label.TextProperty, new Binding("StatusUpdateDate", stringFormat: GetStringResource("lblTimeOffRequestApproved")));
            approvedLayout.Children.Add(lblTimeOffRequestApproved);
            timeOffLayout.Children.Add(approvedLayout);

            // Denied banner
            var deniedLayout = new StackLayout
            {
                Padding = new Thickness(20, 13, 20, 13),
                Spacing = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorGray6
            };
            deniedLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("TimeOffRequestDetails.IsStatusDenied"));

            iconDenied = new SvgCachedImage
            {
                AutomationId = "iconDenied",
                WidthRequest = 25,
                HeightRequest = 25
            };
            iconDenied.Source = GetImageResource("denied.svg");
            deniedLayout.Children.Add(iconDenied);

            lblTimeOffRequestDenied = new Label
            {
                AutomationId = "lblTimeOffRequestDenied",
                VerticalOptions = LayoutOptions.Center,
                Style = GetStaticResource<Style>("Gray2_Font16_Light")
            };
            lblTimeOffRequestDenied.SetBinding(Label.TextProperty, new Binding("StatusUpdateDate", stringFormat: GetStringResource("lblTimeOffRequestDenied")));
            deniedLayout.Children.Add(lblTimeOffRequestDenied);
            timeOffLayout.Children.Add(deniedLayout);

            lblDate = new Label
            {
                AutomationId = "lblDate",
                Margin = new Thickness(15, 15, 10, 0),
                Style = GetStaticResource<Style>("Gray2_Font18_Light")
            };
            lblDate.SetBinding(Label.TextProperty, new Binding("TORDate"));
            timeOffLayout.Children.Add(lblDate);

            lblTotalHours = new Label
            {
                AutomationId = "lblTotalHours",
                Margin = new Thickness(15, 20, 10, 0),
                Style = GetStaticResource<Style>("Gray2_Font17_Default")
            };
            lblTotalHours.SetBinding(Label.TextProperty, new Binding("TimeOffRequestDetails.TotalHoursFormatted"));
            timeOffLayout.Children.Add(lblTotalHours);

            lblBenefit = new Label
            {
                AutomationId = "lblBenefit",
                Margin = new Thickness(15, 9, 15, 0),
                Style = GetStaticResource<Style>("Gray2_Font18_Light")
            };
            lblBenefit.SetBinding(Label.TextProperty, new Binding("TimeOffRequestDetails.BenefitCodeFormatted"));
            timeOffLayout.Children.Add(lblBenefit);

            DaysAndHours = new Label
            {
                AutomationId = "DaysAndHours",
                Margin = new Thickness(15, 15, 0, 10),
                Style = GetStaticResource<Style>("Gray2_Font14_Light")
            };
            DaysAndHours.Text = GetStringResource("RequestedDays");
            timeOffLayout.Children.Add(DaysAndHours);

            slTimeOffHours = new BindableStackLayout
            {
                AutomationId = "slTimeOffHours",
                Margin = new Thickness(15, 0, 0, 0),
                Padding = new Thickness(0),
                Spacing = 0
            };
            slTimeOffHours.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDayListDisplayed"));
            slTimeOffHours.SetBinding(BindableStackLayout.ItemsSourceProperty, new Binding("TimeOffDays"));
            var dayTemplateLoader = new DayTemplateLoader();
            var dayTemplate = new DataTemplate(dayTemplateLoader.LoadDataTemplate);
            dayTemplateLoader.parentValues = new object[] { dayTemplate, slTimeOffHours, timeOffLayout, rootLayout, scrollView, this };
            dayTemplateLoader.root = this;
            slTimeOffHours.SetValue(BindableStackLayout.ItemTemplateProperty, dayTemplate);
            timeOffLayout.Children.Add(slTimeOffHours);

            var separator = new BoxView
            {
                Style = GetStaticResource<Style>("Gray6_Separator")
            };
            timeOffLayout.Children.Add(separator);

            var messageDetails = new BindableStackLayout
            {
                AutomationId = "MessageDetails",
                Margin = new Thickness(15, 15, 10, 0),
                Spacing = 15,
                Orientation = StackOrientation.Vertical
            };
            messageDetails.ItemTemplate = GetStaticResource<DataTemplate>("EmployeeCommentTemplate");
            messageDetails.SetBinding(BindableStackLayout.ItemsSourceProperty, new Binding("TimeOffRequestDetails.Comments"));
            timeOffLayout.Children.Add(messageDetails);

            // Note editor
            var noteFrame = new Frame
            {
                Margin = new Thickness(10, 15, 10, 0),
                Padding = new Thickness(5, 0, 5, 0),
                CornerRadius = 4f,
                BorderColor = AppConstants.ColorGray3,
                HasShadow = false
            };
            noteFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("TimeOffRequestDetails.IsStatusApproved"));

            NoteEditor = new CustomEditor
            {
                AutomationId = "NoteEditor",
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            NoteEditor.SetBinding(VisualElement.IsVisibleProperty, new Binding("TimeOffRequestDetails.IsStatusPendingOrApproved"));
            NoteEditor.Style = GetStaticResource<Style>("ManagerEditorText");
            NoteEditor.PlaceholderColor = AppConstants.ColorGray5;
            NoteEditor.TextColor = AppConstants.ColorGray2;
            NoteEditor.SetBinding(Editor.TextProperty, new Binding("Note"));
            NoteEditor.Placeholder = GetStringResource("ReasonForCancellation");
            NoteEditor.MaxLength = 300;
            noteFrame.Content = NoteEditor;
            timeOffLayout.Children.Add(noteFrame);

            // Balance grid
            var balanceGrid = new Grid
            {
                Padding = new Thickness(10, 0, 10, 14),
                ColumnSpacing = 0
            };
            balanceGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("TimeOffRequestDetails.IsStatusPending"));
            balanceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            balanceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            balanceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });

            slAvailableBalance = new StackLayout
            {
                AutomationId = "slAvailableBalance",
                Padding = new Thickness(10, 6, 10, 5),
                BackgroundColor = AppConstants.ColorGray6
            };
            Grid.SetColumn(slAvailableBalance, 0);

            lblAvailableBalance = new Label
            {
                AutomationId = "lblAvailableBalance",
                HorizontalTextAlignment = TextAlignment.Center,
                Style = GetStaticResource<Style>("Gray2_Font14_Default")
            };
            lblAvailableBalance.SetBinding(Label.TextProperty, new Binding("TimeOffRequestDetails.BenefitCode", stringFormat: GetStringResource("AvailableBenefitBalance")));
            slAvailableBalance.Children.Add(lblAvailableBalance);

            lblAvailableBalanceInfo = new Label
            {
                AutomationId = "lblAvailableBalanceInfo",
                HorizontalTextAlignment = TextAlignment.Center,
                Style = GetStaticResource<Style>("Gray3_Font12_Light")
            };
            lblAvailableBalanceInfo.Text = GetStringResource("lblAvailableBalanceInfo");
            slAvailableBalance.Children.Add(lblAvailableBalanceInfo);

            lblAvailableHours = new Label
            {
                AutomationId = "lblAvailableHours",
                HorizontalTextAlignment = TextAlignment.Center,
                Style = GetStaticResource<Style>("Gray2_Font28_Light"),
                Opacity = 0.7
            };
            lblAvailableHours.SetBinding(Label.TextProperty, new Binding("TimeOffRequestDetails.AvailableHoursFormatted"));
            slAvailableBalance.Children.Add(lblAvailableHours);
            balanceGrid.Children.Add(slAvailableBalance);

            var balanceDivider = new BoxView
            {
                WidthRequest = 1,
                BackgroundColor = AppConstants.ColorOrange1
            };
            Grid.SetColumn(balanceDivider, 1);
            balanceGrid.Children.Add(balanceDivider);

            slNewBalance = new StackLayout
            {
                AutomationId = "slNewBalance",
                Padding = new Thickness(10, 6, 10, 5),
                BackgroundColor = AppConstants.ColorGray6
            };
            Grid.SetColumn(slNewBalance, 2);
            var pendingTrigger = new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("ManageTimeOffRequestDetails.Status"),
                Value = "Pending"
            };
            pendingTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            slNewBalance.Triggers.Add(pendingTrigger);

            lblNewBalance = new Label
            {
                AutomationId = "lblNewBalance",
                HorizontalTextAlignment = TextAlignment.Center,
                Style = GetStaticResource<Style>("Gray2_Font14_Default")
            };
            lblNewBalance.SetBinding(Label.TextProperty, new Binding("TimeOffRequestDetails.BenefitCode", stringFormat: GetStringResource("NewBenefitBalance")));
            slNewBalance.Children.Add(lblNewBalance);

            lblNewBalanceInfo = new Label
            {
                AutomationId = "lblNewBalanceInfo",
                HorizontalTextAlignment = TextAlignment.Center,
                Style = GetStaticResource<Style>("Gray3_Font12_Light")
            };
            lblNewBalanceInfo.Text = GetStringResource("lblNewBalanceInfo");
            slNewBalance.Children.Add(lblNewBalanceInfo);

            lblNewHours = new Label
            {
                AutomationId = "lblNewHours",
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.End,
                Style = GetStaticResource<Style>("Gray2_Font28_Light")
            };
            lblNewHours.SetBinding(Label.TextProperty, new Binding("TimeOffRequestDetails.NewHoursFormatted"));
            slNewBalance.Children.Add(lblNewHours);
            balanceGrid.Children.Add(slNewBalance);
            timeOffLayout.Children.Add(balanceGrid);

            // Actions
            btnDelete = new Button
            {
                AutomationId = "btnDelete",
                Margin = new Thickness(10, 10, 10, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            btnDelete.SetBinding(VisualElement.IsVisibleProperty, new Binding("TimeOffRequestDetails.IsStatusPending"));
            btnDelete.Style = GetStaticResource<Style>("BlueButton");
            btnDelete.Text = GetStringResource("Delete");
            btnDelete.SetBinding(Button.CommandProperty, new Binding("UpdateTimeOffRequestCommand"));
            timeOffLayout.Children.Add(btnDelete);

            btnCancelRequest = new Button
            {
                AutomationId = "btnCancelRequest",
                Margin = new Thickness(10, 10, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            btnCancelRequest.SetBinding(VisualElement.IsVisibleProperty, new Binding("TimeOffRequestDetails.IsStatusApproved"));
            btnCancelRequest.Style = GetStaticResource<Style>("BlueButton");
            btnCancelRequest.Text = GetStringResource("lblCancelRequest");
            btnCancelRequest.SetBinding(Button.CommandProperty, new Binding("UpdateTimeOffRequestCommand"));
            timeOffLayout.Children.Add(btnCancelRequest);

            lblCannedResponse = new Label
            {
                AutomationId = "lblCannedResponse",
                Margin = new Thickness(10, 10, 10, 10)
            };
            lblCannedResponse.SetBinding(VisualElement.IsVisibleProperty, new Binding("TimeOffRequestDetails.IsStatusApproved"));
            lblCannedResponse.Style = GetStaticResource<Style>("Gray3_Font12_LightItalic");
            lblCannedResponse.Text = GetStringResource("EmployeeCancelDefaultResponse");
            timeOffLayout.Children.Add(lblCannedResponse);

            rootLayout.Children.Add(timeOffLayout);
            scrollView.Content = rootLayout;
            Content = scrollView;
        }

        private static string GetStringResource(string key)
        {
            return (string)((IMarkupExtension)new StringResourceExtension { Text = key }).ProvideValue(null);
        }

        private static ImageSource GetImageResource(string source)
        {
            return (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);
        }

        private static T GetStaticResource<T>(string key) where T : class
        {
            // Yields null when no Application exists or the entry is not a T.
            return Application.Current?.Resources[key] as T;
        }
    }
}
