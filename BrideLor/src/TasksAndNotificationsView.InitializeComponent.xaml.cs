/*
 * Builds a two-tab page whose bound IsNotificationsShowing flag switches tab highlighting and
 * shows either the task list or the notification list.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BrideLor {
    public partial class TasksAndNotificationsView : ContentPage {

        private void InitializeComponent() {
            var title = new OnPlatform<string> ();
            var inverseBool = new InverseBoolConverter ();
            var resources = new ResourceDictionary ();
            resources.Add ("InverseBool", inverseBool);

            vwTasksAndNotifications = this;
            Resources = resources;
            AutomationId = "TasksAndNotificationsView";
            ControlTemplate = (ControlTemplate)Application.Current.Resources ["MainPageTemplateNoBar"];
            NavigationPage.SetBackButtonTitle (this, "");
            StyleId = "TasksAndNotificationsView";
            Title = title;

            var slAlertsPage = new StackLayout {
                AutomationId = "slAlertsPage",
                Spacing = 0.0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White
            };

            var gridTabs = new Grid {
                AutomationId = "gridTabs",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0.0,
                RowSpacing = 0.0
            };
            gridTabs.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
            gridTabs.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
            gridTabs.RowDefinitions.Add (new RowDefinition { Height = new GridLength (50.0) });
            gridTabs.RowDefinitions.Add (new RowDefinition { Height = new GridLength (1.0) });

            TasksTab = new StackLayout {
                AutomationId = "TasksTab",
                Margin = new Thickness (0.0, 10.0, 0.0, 0.0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White
            };
            Grid.SetRow (TasksTab, 0);
            Grid.SetColumn (TasksTab, 0);
            var tasksTabTap = new TapGestureRecognizer { CommandParameter = "Tasks" };
            tasksTabTap.SetBinding (TapGestureRecognizer.CommandProperty, "SwapTabsCommand");
            TasksTab.GestureRecognizers.Add (tasksTabTap);

            TasksLabel = new Label {
                AutomationId = "TasksLabel",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Style = (Style)Application.Current.Resources ["Gray2_Font16_Light"],
                Text = "Tasks"
            };
            var tasksLabelTap = new TapGestureRecognizer { CommandParameter = "Tasks" };
            tasksLabelTap.SetBinding (TapGestureRecognizer.CommandProperty, "SwapTabsCommand");
            TasksLabel.GestureRecognizers.Add (tasksLabelTap);
            var tasksLabelActiveTrigger = new DataTrigger (typeof (Label)) {
                Binding = new Binding ("IsNotificationsShowing"),
                Value = "false"
            };
            tasksLabelActiveTrigger.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorBlue2 });
            tasksLabelActiveTrigger.Setters.Add (new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            TasksLabel.Triggers.Add (tasksLabelActiveTrigger);
            var tasksLabelInactiveTrigger = new DataTrigger (typeof (Label)) {
                Binding = new Binding ("IsNotificationsShowing"),
                Value = "true"
            };
            tasksLabelInactiveTrigger.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 });
            tasksLabelInactiveTrigger.Setters.Add (new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.None });
            TasksLabel.Triggers.Add (tasksLabelInactiveTrigger);
            TasksTab.Children.Add (TasksLabel);

            var tasksTabBottomBar = new BoxView {
                AutomationId = "bvTasksTabBottomBar",
                HeightRequest = 5.0,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End,
                Color = Color.White
            };
            var tasksTabBottomBarTrigger = new DataTrigger (typeof (BoxView)) {
                Binding = new Binding ("IsNotificationsShowing"),
                Value = "false"
            };
            tasksTabBottomBarTrigger.Setters.Add (new Setter { Property = BoxView.ColorProperty, Value = AppConstants.ColorBlue2 });
            tasksTabBottomBar.Triggers.Add (tasksTabBottomBarTrigger);
            TasksTab.Children.Add (tasksTabBottomBar);
            gridTabs.Children.Add (TasksTab);

            NotificationsTab = new StackLayout {
                AutomationId = "NotificationsTab",
                Margin = new Thickness (0.0, 10.0, 0.0, 0.0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White
            };
            Grid.SetRow (NotificationsTab, 0);
            Grid.SetColumn (NotificationsTab, 1);
            var notificationsTabTap = new TapGestureRecognizer { CommandParameter = "Notifications" };
            notificationsTabTap.SetBinding (TapGestureRecognizer.CommandProperty, "SwapTabsCommand");
            NotificationsTab.GestureRecognizers.Add (notificationsTabTap);

            NotificationsLabel = new Label {
                AutomationId = "NotificationsLabel",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Style = (Style)Application.Current.Resources ["Gray2_Font16_Light"],
                Text = "Notifications"
            };
            var notificationsLabelTap = new TapGestureRecognizer { CommandParameter = "Notifications" };
            notificationsLabelTap.SetBinding (TapGestureRecognizer.CommandProperty, "SwapTabsCommand");
            NotificationsLabel.GestureRecognizers.Add (notificationsLabelTap);
            var notificationsLabelActiveTrigger = new DataTrigger (typeof (Label)) {
                Binding = new Binding ("IsNotificationsShowing"),
                Value = "true"
            };
            notificationsLabelActiveTrigger.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorBlue2 });
            notificationsLabelActiveTrigger.Setters.Add (new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            NotificationsLabel.Triggers.Add (notificationsLabelActiveTrigger);
            var notificationsLabelInactiveTrigger = new DataTrigger (typeof (Label)) {
                Binding = new Binding ("IsNotificationsShowing"),
                Value = "false"
            };
            notificationsLabelInactiveTrigger.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 });
            notificationsLabelInactiveTrigger.Setters.Add (new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.None });
            NotificationsLabel.Triggers.Add (notificationsLabelInactiveTrigger);
            NotificationsTab.Children.Add (NotificationsLabel);

            var notificationsTabBottomBar = new BoxView {
                AutomationId = "bvNotificationsTabBottomBar",
                HeightRequest = 5.0,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End,
                Color = Color.White
            };
            var notificationsTabBottomBarTrigger = new DataTrigger (typeof (BoxView)) {
                Binding = new Binding ("IsNotificationsShowing"),
                Value = "true"
            };
            notificationsTabBottomBarTrigger.Setters.Add (new Setter { Property = BoxView.ColorProperty, Value = AppConstants.ColorBlue2 });
            notificationsTabBottomBar.Triggers.Add (notificationsTabBottomBarTrigger);
            NotificationsTab.Children.Add (notificationsTabBottomBar);
            gridTabs.Children.Add (NotificationsTab);

            var tabsDivider = new BoxView {
                HeightRequest = 1.0,
                BackgroundColor = AppConstants.ColorGray6
            };
            Grid.SetRow (tabsDivider, 1);
            Grid.SetColumnSpan (tabsDivider, 2);
            gridTabs.Children.Add (tabsDivider);
            slAlertsPage.Children.Add (gridTabs);

            Tasks = new StackLayout {
                AutomationId = "slTasks",
                Spacing = 0.0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };
            Tasks.SetBinding (VisualElement.IsVisibleProperty, new Binding ("IsNotificationsShowing", converter: inverseBool));

            var cvNoTasksText = new ContentView {
                AutomationId = "cvNoTasksText",
                Margin = new Thickness (12.0, 35.0, 12.0, 35.0),
                Padding = new Thickness (12.0, 10.0, 12.0, 0.0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            cvNoTasksText.SetBinding (VisualElement.IsVisibleProperty, "TasksRefreshObj.IsNoRecordsTextVisible");
            var lblNoTasksText = new Label {
                AutomationId = "lblNoTasksText",
                Style = (Style)Application.Current.Resources ["NoItemsStyle"]
            };
            lblNoTasksText.SetBinding (Label.TextProperty, "NoTasksText");
            cvNoTasksText.Content = lblNoTasksText;
            Tasks.Children.Add (cvNoTasksText);

            var cvTasksRetryView = new ContentView {
                AutomationId = "cvTasksRefreshView",
                Margin = new Thickness (12.0, 35.0, 12.0, 35.0),
                Padding = new Thickness (12.0, 10.0, 12.0, 0.0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            cvTasksRetryView.SetBinding (VisualElement.IsVisibleProperty, "TasksRefreshObj.DataRefresh");
            var slTasksRefreshView = new StackLayout { AutomationId = "slTasksRefreshView" };
            TasksRefreshView = new FeatureRefreshView { AutomationId = "TasksRefreshView" };
            TasksRefreshView.SetBinding (FeatureRefreshView.ErrorTextProperty, "TasksRefreshObj.ErrorText");
            slTasksRefreshView.Children.Add (TasksRefreshView);
            var slTasksRetryView = new StackLayout {
                Padding = new Thickness (0.0, 10.0, 0.0, 0.0),
                AutomationId = "slTasksRetryView"
            };
            var tasksRetryTap = new TapGestureRecognizer ();
            tasksRetryTap.SetBinding (TapGestureRecognizer.CommandProperty, "ReloadTasksCommand");
            slTasksRetryView.GestureRecognizers.Add (tasksRetryTap);
            var tasksRetryImage = new SvgCachedImage {
                WidthRequest = 47.0,
                HeightRequest = 47.0,
                Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "reset_blue.svg" }).ProvideValue (null)
            };
            slTasksRetryView.Children.Add (tasksRetryImage);
            lblTasksRetryMessage = new Label {
                AutomationId = "lblTasksRetryMessage",
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)Application.Current.Resources ["Blue2_Font18_Standard"]
            };
            slTasksRetryView.Children.Add (lblTasksRetryMessage);
            slTasksRefreshView.Children.Add (slTasksRetryView);
            cvTasksRetryView.Content = slTasksRefreshView;
            Tasks.Children.Add (cvTasksRetryView);

            lvTasks = new ListView {
                AutomationId = "lvTasks",
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            lvTasks.SetBinding (ItemsView<Cell>.ItemsSourceProperty, "TaskList");
            lvTasks.ItemTapped += ShowTaskDetails;
            AutomationProperties.SetIsInAccessibleTree (lvTasks, false);
            lvTasks.IsPullToRefreshEnabled = true;
            lvTasks.SetBinding (ListView.IsRefreshingProperty, "IsRefreshingTasks");
            lvTasks.ItemAppearing += ScrollTasksList;
            lvTasks.SetBinding (ListView.RefreshCommandProperty, "RefreshTasksCommand");
            lvTasks.SetBinding (ListView.SelectedItemProperty, new Binding ("SelectedTask", BindingMode.TwoWay));
            var taskTemplate = new DataTemplate ();
            var taskTemplateLoader = new TasksItemTemplate {
                parentValues = new object[] { taskTemplate, lvTasks, Tasks, slAlertsPage, this },
                root = this
            };
            ((IDataTemplate)taskTemplate).LoadTemplate = taskTemplateLoader.LoadDataTemplate;
            lvTasks.ItemTemplate = taskTemplate;
            Tasks.Children.Add (lvTasks);
            slAlertsPage.Children.Add (Tasks);

            Notifications = new StackLayout {
                AutomationId = "slNotifications",
                Spacing = 0.0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };
            Notifications.SetBinding (VisualElement.IsVisibleProperty, "IsNotificationsShowing");

            var cvNoNotificationsText = new ContentView {
                AutomationId = "cvNoNotificationsText",
                Margin = new Thickness (12.0, 35.0, 12.0, 35.0),
                Padding = new Thickness (12.0, 10.0, 12.0, 0.0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            cvNoNotificationsText.SetBinding (VisualElement.IsVisibleProperty, "NotificationsRefreshObj.IsNoRecordsTextVisible");
            var lblNoNotificationsText = new Label {
                AutomationId = "lblNoNotificationsText",
                Style = (Style)Application.Current.Resources ["NoItemsStyle"]
            };
            lblNoNotificationsText.SetBinding (Label.TextProperty, "NoNotificationsText");
            cvNoNotificationsText.Content = lblNoNotificationsText;
            Notifications.Children.Add (cvNoNotificationsText);

            var cvNotificationsRefreshView = new ContentView {
                AutomationId = "cvNotificationsRefreshView",
                Margin = new Thickness (12.0, 35.0, 12.0, 35.0),
                Padding = new Thickness (12.0, 10.0, 12.0, 0.0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            cvNotificationsRefreshView.SetBinding (VisualElement.IsVisibleProperty, "NotificationsRefreshObj.DataRefresh");
            var slNotificationsRefreshView = new StackLayout { AutomationId = "slNotificationsRefreshView" };
            NotificationsRefreshView = new FeatureRefreshView { AutomationId = "NotificationsRefreshView" };
            NotificationsRefreshView.SetBinding (FeatureRefreshView.ErrorTextProperty, "NotificationsRefreshObj.ErrorText");
            slNotificationsRefreshView.Children.Add (NotificationsRefreshView);
            var slNotificationsRetryView = new StackLayout {
                Padding = new Thickness (0.0, 10.0, 0.0, 0.0),
                AutomationId = "slNotificationsRetryView"
            };
            var notificationsRetryTap = new TapGestureRecognizer ();
            notificationsRetryTap.SetBinding (TapGestureRecognizer.CommandProperty, "ReloadNotificationsCommand");
            slNotificationsRetryView.GestureRecognizers.Add (notificationsRetryTap);
            var notificationsRetryImage = new SvgCachedImage {
                WidthRequest = 47.0,
                HeightRequest = 47.0,
                Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "reset_blue.svg" }).ProvideValue (null)
            };
            slNotificationsRetryView.Children.Add (notificationsRetryImage);
            lblNotificationsRetryMessage = new Label {
                AutomationId = "lblNotificationsRetryMessage",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorBlue2,
                FontSize = AppConstants.Font18
            };
            slNotificationsRetryView.Children.Add (lblNotificationsRetryMessage);
            slNotificationsRefreshView.Children.Add (slNotificationsRetryView);
            cvNotificationsRefreshView.Content = slNotificationsRefreshView;
            Notifications.Children.Add (cvNotificationsRefreshView);

            lvNotifications = new ListView {
                AutomationId = "lvNotifications",
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            AutomationProperties.SetIsInAccessibleTree (lvNotifications, false);
            lvNotifications.SetBinding (ItemsView<Cell>.ItemsSourceProperty, "NotificationList");
            lvNotifications.ItemTapped += ShowNotificationDetails;
            lvNotifications.IsPullToRefreshEnabled = true;
            lvNotifications.SetBinding (ListView.IsRefreshingProperty, "IsRefreshingNotifications");
            lvNotifications.ItemAppearing += ScrollNotificationsList;
            lvNotifications.SetBinding (ListView.RefreshCommandProperty, "RefreshNotificationsCommand");
            lvNotifications.SetBinding (ListView.SelectedItemProperty, new Binding ("SelectedNotification", BindingMode.TwoWay));
            var notificationTemplate = new DataTemplate ();
            var notificationTemplateLoader = new NotificationsItemTemplate {
                parentValues = new object[] { notificationTemplate, lvNotifications, Notifications, slAlertsPage, this },
                root = this
            };
            ((IDataTemplate)notificationTemplate).LoadTemplate = notificationTemplateLoader.LoadDataTemplate;
            lvNotifications.ItemTemplate = notificationTemplate;
            Notifications.Children.Add (lvNotifications);
            slAlertsPage.Children.Add (Notifications);

            Content = slAlertsPage;
        }
    }
}
