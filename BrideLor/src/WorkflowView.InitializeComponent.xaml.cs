/*
 * Builds the workflow details page in code: a no-records message, a refresh and retry panel, and a
 * details grid shown only while the no-records flag is false. Labels bind to SelectedTask and
 * TaskDetails, and the retry tap and the Approve and Deny buttons call the page's handlers.
 */
using System.Collections.Generic;
using FFImageLoading.Svg.Forms;
using Microsoft.AppCenter.Analytics;
using BrideLor.Helpers;
using BrideLor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class WorkflowView : ContentPage, ITapLock
    {
        private WorkflowView vwWorkflow;
        private Label NoRecordsText;
        private FeatureRefreshView featureRefreshView;
        private Label lblRetryMessage;
        private Label VisitZallariaDotComOnError;
        private Grid WorkflowDetails;
        private Label TaskType;
        private Label InitiatedBy;
        private Label InitiatedOn;
        private Label InitiatedFor;
        private Label DueDate;
        private Label Approvers;
        private Label EffectiveOn;
        private Grid gdPendingChanges;
        private Label lblHeaderWhatChanged;
        private Label lblHeaderOldValue;
        private Label lblHeaderNewValue;
        private Button Approve;
        private Button Deny;

        public WorkflowView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Android and iOS get a light font; any other platform gets no value from this object.
        /// </summary>
        private static OnPlatform<string> LightFontFamily()
        {
            var fontFamily = new OnPlatform<string>();
            fontFamily.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = "sans-serif-light" });
            fontFamily.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = "GrapheinPro-Light" });
            return fontFamily;
        }

        /// <summary>
        /// Throws if the key is missing from the application resources or the value is not a T.
        /// </summary>
        private static T AppResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// The approver and pending-change loaders get parent arrays with a null slot, which is
        /// filled with the scroll view only after that view is created.
        /// </summary>
        private void InitializeComponent()
        {
            vwWorkflow = this;

            var resources = new ResourceDictionary();
            resources.Add("bgColor", new BackgroundConverter());
            var labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = LightFontFamily() });
            resources.Add(labelStyle);
            Resources = resources;

            ControlTemplate = AppResource<ControlTemplate>("MainPageTemplate");
            NavigationPage.SetBackButtonTitle(this, "Workflow Details");
            StyleId = "TaskDetails";
            Title = new OnPlatform<string>();

            var mainLayout = new StackLayout();

            // No records
            var noRecordsView = new ContentView
            {
                AutomationId = "cvNoRecordsText",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            noRecordsView.SetBinding(VisualElement.IsVisibleProperty, "RefreshObj.IsNoRecordsTextVisible");
            NoRecordsText = new Label
            {
                AutomationId = "NoRecordsText",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorGray3,
                FontSize = AppConstants.Font18
            };
            NoRecordsText.SetBinding(Label.TextProperty, "NoRecordsText");
            noRecordsView.Content = NoRecordsText;
            mainLayout.Children.Add(noRecordsView);

            // Refresh / retry
            var refreshView = new ContentView
            {
                AutomationId = "cvRefreshView",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            refreshView.SetBinding(VisualElement.IsVisibleProperty, "RefreshObj.DataRefresh");
            var refreshLayout = new StackLayout
            {
                Padding = new Thickness(25, 0, 25, 0),
                AutomationId = "slRefreshView"
            };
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

            var retryImage = new SvgCachedImage { WidthRequest = 47, HeightRequest = 47 };
            retryImage.Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "reset_blue.svg" }).ProvideValue(null);
            retryLayout.Children.Add(retryImage);

            lblRetryMessage = new Label
            {
                AutomationId = "lblRetryMessage",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
                FontSize = AppConstants.Font18
            };
            retryLayout.Children.Add(lblRetryMessage);

            VisitZallariaDotComOnError = new Label
            {
                AutomationId = "VisitZallariaDorComLinkOnError",
                Margin = new Thickness(0, 60, 0, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorBlue2
            };
            var urlTap = new TapGestureRecognizer();
            urlTap.SetBinding(TapGestureRecognizer.CommandProperty, "TappedZallariaUrlCommand");
            VisitZallariaDotComOnError.GestureRecognizers.Add(urlTap);
            retryLayout.Children.Add(VisitZallariaDotComOnError);

            refreshLayout.Children.Add(retryLayout);
            refreshView.Content = refreshLayout;
            mainLayout.Children.Add(refreshView);

            // Workflow details
            WorkflowDetails = new Grid
            {
                AutomationId = "WorkflowDetails",
                Margin = new Thickness(20, 30, 20, 0),
                RowSpacing = 0
            };
            WorkflowDetails.SetBinding(VisualElement.IsVisibleProperty, new Binding("RefreshObj.IsNoRecordsTextVisible", converter: InverseBoolConverter.Instance));
            WorkflowDetails.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            WorkflowDetails.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            for (int row = 0; row < 10; row++)
            {
                WorkflowDetails.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            TaskType = new Label
            {
                AutomationId = "TaskType",
                TextColor = AppConstants.ColorGray3,
                FontSize = 14
            };
            Grid.SetRow(TaskType, 0);
            Grid.SetColumn(TaskType, 0);
            Grid.SetColumnSpan(TaskType, 2);
            TaskType.SetBinding(Label.TextProperty, "SelectedTask.TaskTypeDisplay");
            TaskType.FontFamily = LightFontFamily();
            WorkflowDetails.Children.Add(TaskType);

            var taskDescription = new Label
            {
                AutomationId = "TaskDescriptionData",
                Margin = new Thickness(0, 15, 0, 0),
                TextColor = AppConstants.ColorGray2,
                FontSize = 22
            };
            Grid.SetRow(taskDescription, 1);
            Grid.SetColumn(taskDescription, 0);
            Grid.SetColumnSpan(taskDescription, 2);
            taskDescription.SetBinding(Label.TextProperty, "SelectedTask.TaskDescription");
            taskDescription.FontFamily = LightFontFamily();
            WorkflowDetails.Children.Add(taskDescription);

            // Initiated by
            var initiatedByLayout = new StackLayout { Margin = new Thickness(0, 15, 0, 0), Spacing = 8 };
            Grid.SetRow(initiatedByLayout, 2);
            Grid.SetColumn(initiatedByLayout, 0);
            InitiatedBy = new Label { AutomationId = "InitiatedBy", Style = AppResource<Style>("DetailsLabel") };
            initiatedByLayout.Children.Add(InitiatedBy);
            var initiatedByData = new Label { AutomationId = "InitiatedByData", Style = AppResource<Style>("DetailsData") };
            initiatedByData.SetBinding(Label.TextProperty, "SelectedTask.TaskInitiatorName");
            initiatedByLayout.Children.Add(initiatedByData);
            WorkflowDetails.Children.Add(initiatedByLayout);

            // Initiated on
            var initiatedOnLayout = new StackLayout { Margin = new Thickness(0, 11, 0, 0), Spacing = 8 };
            Grid.SetRow(initiatedOnLayout, 2);
            Grid.SetColumn(initiatedOnLayout, 1);
            InitiatedOn = new Label { AutomationId = "InitiatedOn", Style = AppResource<Style>("DetailsLabel") };
            initiatedOnLayout.Children.Add(InitiatedOn);
            var initiatedOnData = new Label { AutomationId = "InitiatedOnData", Style = AppResource<Style>("DetailsData") };
            initiatedOnData.SetBinding(Label.TextProperty, "SelectedTask.DisplayTaskAssignedDateTime");
            initiatedOnLayout.Children.Add(initiatedOnData);
            WorkflowDetails.Children.Add(initiatedOnLayout);

            // Initiated for
            var initiatedForLayout = new StackLayout { Margin = new Thickness(0, 11, 0, 0), Spacing = 8 };
            Grid.SetRow(initiatedForLayout, 3);
            Grid.SetColumn(initiatedForLayout, 0);
            InitiatedFor = new Label { AutomationId = "InitiatedFor", Style = AppResource<Style>("DetailsLabel") };
            initiatedForLayout.Children.Add(InitiatedFor);
            var initiatedForData = new Label { AutomationId = "InitiatedForData", Style = AppResource<Style>("DetailsData") };
            initiatedForData.SetBinding(Label.TextProperty, "SelectedTask.TaskInitiatedForName");
            initiatedForLayout.Children.Add(initiatedForData);
            WorkflowDetails.Children.Add(initiatedForLayout);

            // Due date
            var dueDateLayout = new StackLayout { Margin = new Thickness(0, 11, 0, 0), Spacing = 8 };
            Grid.SetRow(dueDateLayout, 3);
            Grid.SetColumn(dueDateLayout, 1);
            DueDate = new Label { AutomationId = "DueDate", Style = AppResource<Style>("DetailsLabel") };
            dueDateLayout.Children.Add(DueDate);
            var dueDateData = new Label { AutomationId = "DueDateData", Style = AppResource<Style>("DetailsData") };
            dueDateData.SetBinding(Label.TextProperty, "SelectedTask.DisplayDueDate");
            dueDateLayout.Children.Add(dueDateData);
            var dueDateHumanizedData = new Label { AutomationId = "DueDateHumanizedData", Style = AppResource<Style>("DetailsData") };
            dueDateHumanizedData.SetBinding(Label.TextProperty, "SelectedTask.DueDateDisplay");
            dueDateHumanizedData.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("SelectedTask.TaskDueState"),
                Value = TaskDueStates.DueTodayOrPastDue,
                Setters = { new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorRed2 } }
            });
            dueDateHumanizedData.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("SelectedTask.TaskDueState"),
                Value = TaskDueStates.DueIn10DaysOrLess,
                Setters = { new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorOrange1 } }
            });
            dueDateHumanizedData.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("SelectedTask.TaskDueState"),
                Value = TaskDueStates.DueDateGreaterThan10Days,
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
            });
            dueDateLayout.Children.Add(dueDateHumanizedData);
            WorkflowDetails.Children.Add(dueDateLayout);

            // Approvers
            var approversLayout = new StackLayout { Margin = new Thickness(0, 11, 0, 0), Spacing = 8 };
            Grid.SetRow(approversLayout, 4);
            Grid.SetColumn(approversLayout, 0);
            Grid.SetColumnSpan(approversLayout, 2);
            approversLayout.Triggers.Add(new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("TaskDetails.Approvers", converter: IsEmptyConverter.Instance),
                Value = "True",
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
            });
            approversLayout.Triggers.Add(new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("TaskDetails.Approvers", converter: IsEmptyConverter.Instance),
                Value = "False",
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
            });
            Approvers = new Label { AutomationId = "Approvers", Style = AppResource<Style>("DetailsLabel") };
            approversLayout.Children.Add(Approvers);
            var approversList = new BindableStackLayout { AutomationId = "ApproversList" };
            approversList.SetBinding(BindableStackLayout.ItemsSourceProperty, "TaskDetails.Approvers");
            var approverLoader = new ApproverTemplate { root = this };
            var approverTemplate = new DataTemplate(approverLoader.LoadDataTemplate);
            approverLoader.parentValues = new object[] { approverTemplate, approversList, approversLayout, WorkflowDetails, mainLayout, null, this };
            approversList.SetValue(BindableStackLayout.ItemTemplateProperty, approverTemplate);
            approversLayout.Children.Add(approversList);
            WorkflowDetails.Children.Add(approversLayout);

            // Effective on
            var effectiveOnLayout = new StackLayout { Margin = new Thickness(0, 13, 0, 0), Spacing = 8 };
            Grid.SetRow(effectiveOnLayout, 5);
            Grid.SetColumn(effectiveOnLayout, 0);
            effectiveOnLayout.Triggers.Add(new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("TaskDetails.EffectiveOn", converter: IsNullToBoolConverter.Instance),
                Value = "False",
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
            });
            effectiveOnLayout.Triggers.Add(new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("TaskDetails.EffectiveOn", converter: IsNullToBoolConverter.Instance),
                Value = "True",
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
            });
            EffectiveOn = new Label { AutomationId = "EffectiveOn", Style = AppResource<Style>("DetailsLabel") };
            effectiveOnLayout.Children.Add(EffectiveOn);
            var effectiveOnData = new Label { AutomationId = "EffectiveOnData", Style = AppResource<Style>("DetailsData") };
            effectiveOnData.SetBinding(Label.TextProperty, "TaskDetails.EffectiveOnDisplay");
            effectiveOnLayout.Children.Add(effectiveOnData);
            WorkflowDetails.Children.Add(effectiveOnLayout);

            // Pending changes header
            gdPendingChanges = new Grid
            {
                Padding = new Thickness(0, 15, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0
            };
            Grid.SetRow(gdPendingChanges, 6);
            Grid.SetColumnSpan(gdPendingChanges, 2);
            gdPendingChanges.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            gdPendingChanges.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            gdPendingChanges.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            gdPendingChanges.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var headerBackground = new BoxView { Color = AppConstants.ColorGray3 };
            Grid.SetColumn(headerBackground, 0);
            Grid.SetColumnSpan(headerBackground, 3);
            gdPendingChanges.Children.Add(headerBackground);

            lblHeaderWhatChanged = new Label
            {
                AutomationId = "lblHeaderWhatChanged",
                Margin = new Thickness(10),
                Style = AppResource<Style>("OldNewHeader"),
                FontSize = AppConstants.Font12
            };
            Grid.SetRow(lblHeaderWhatChanged, 0);
            Grid.SetColumn(lblHeaderWhatChanged, 0);
            gdPendingChanges.Children.Add(lblHeaderWhatChanged);

            lblHeaderOldValue = new Label
            {
                AutomationId = "lblHeaderOldValue",
                Margin = new Thickness(10),
                Style = AppResource<Style>("OldNewHeader"),
                FontSize = AppConstants.Font12
            };
            Grid.SetRow(lblHeaderOldValue, 0);
            Grid.SetColumn(lblHeaderOldValue, 1);
            gdPendingChanges.Children.Add(lblHeaderOldValue);

            lblHeaderNewValue = new Label
            {
                AutomationId = "lblHeaderNewValue",
                Margin = new Thickness(10),
                Style = AppResource<Style>("OldNewHeader"),
                FontSize = AppConstants.Font12
            };
            Grid.SetRow(lblHeaderNewValue, 0);
            Grid.SetColumn(lblHeaderNewValue, 2);
            gdPendingChanges.Children.Add(lblHeaderNewValue);
            WorkflowDetails.Children.Add(gdPendingChanges);

            // Pending changes rows
            var pendingList = new BindableStackLayout { Padding = new Thickness(0), Spacing = 0 };
            Grid.SetRow(pendingList, 7);
            Grid.SetColumnSpan(pendingList, 2);
            pendingList.SetBinding(BindableStackLayout.ItemsSourceProperty, "PendingData");
            var pendingLoader = new PendingChangeTemplate { root = this };
            var pendingTemplate = new DataTemplate(pendingLoader.LoadDataTemplate);
            pendingLoader.parentValues = new object[] { pendingTemplate, pendingList, WorkflowDetails, mainLayout, null, this };
            pendingList.SetValue(BindableStackLayout.ItemTemplateProperty, pendingTemplate);
            WorkflowDetails.Children.Add(pendingList);

            // Separator
            var separatorLayout = new StackLayout();
            Grid.SetRow(separatorLayout, 8);
            Grid.SetColumn(separatorLayout, 0);
            Grid.SetColumnSpan(separatorLayout, 2);
            separatorLayout.Children.Add(new BoxView
            {
                HeightRequest = 1,
                Margin = new Thickness(0, 5, 0, 30),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Color = AppConstants.ColorGray6
            });
            WorkflowDetails.Children.Add(separatorLayout);

            // Actions
            var buttonsLayout = new StackLayout { Spacing = 12, Orientation = StackOrientation.Vertical };
            Grid.SetRow(buttonsLayout, 9);
            Grid.SetColumn(buttonsLayout, 0);
            Grid.SetColumnSpan(buttonsLayout, 2);
            Approve = new Button { AutomationId = "Approve", Style = AppResource<Style>("BlueButton") };
            Approve.Clicked += OnApproveAsync;
            buttonsLayout.Children.Add(Approve);
            Deny = new Button { AutomationId = "Deny", Style = AppResource<Style>("RedButton") };
            Deny.Clicked += OnDenyAsync;
            buttonsLayout.Children.Add(Deny);
            WorkflowDetails.Children.Add(buttonsLayout);

            mainLayout.Children.Add(WorkflowDetails);

            var scrollView = new ScrollView { Content = mainLayout };
            approverLoader.parentValues[5] = scrollView;
            pendingLoader.parentValues[4] = scrollView;
            Content = scrollView;
        }
    }
}
