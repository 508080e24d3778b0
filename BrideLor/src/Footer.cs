/*
 * Builds the footer in code as a one-row grid of four tabs bound to a FooterViewModel that it
 * creates. AddTab puts an optional badge above a localized caption in one column and adds a tap
 * that runs the view model's GoToPage with the tab's page name. The grid height follows
 * FooterHeight through a converter, and the chat column width and chat tab visibility come from
 * the view model.
 */
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// The bottom tab bar of the page templates: Home, Alerts (pending task badge), Chat (unread
    /// message badge, only for users with chat) and Menu. Each tab runs FooterViewModel.GoToPage
    /// with its page name.
    /// </summary>
    public class Footer : ContentView
    {
        public Footer()
        {
            // Each Footer creates its own view model, and every binding below resolves against it
            // through the inherited BindingContext.
            BindingContext = new FooterViewModel();

            var grid = new Grid
            {
                AutomationId = "gridFooter",
                ColumnSpacing = 0,
                RowSpacing = 0,
                BackgroundColor = AppConstants.ColorWhite
            };
            // The converter turns the GridLength from FooterHeight into a plain number for
            // HeightRequest.
            grid.SetBinding(HeightRequestProperty, new Binding(nameof(FooterViewModel.FooterHeight), converter: new GridLengthToHeightConverter()));
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var chatColumn = new ColumnDefinition { Width = GridLength.Star };
            // The path is chosen once, at construction: iOS binds iOSChatColumnWidth, and every
            // other platform binds AndroidChatColumnWidth.
            chatColumn.SetBinding(ColumnDefinition.WidthProperty,
                Device.RuntimePlatform == Device.iOS ? nameof(FooterViewModel.iOSChatColumnWidth) : nameof(FooterViewModel.AndroidChatColumnWidth));
            grid.ColumnDefinitions.Add(chatColumn);
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Home and Menu pass null badge paths, so they get no badge label.
            AddTab(grid, 0, "footerHome", "HomeMenu", "Home", null, null);
            AddTab(grid, 1, "footerAlerts", "AlertsMenu", "Alerts", nameof(FooterViewModel.PendingTasksCount), nameof(FooterViewModel.HasPendingTasks));
            var chatTab = AddTab(grid, 2, "footerChat", "lblChat", "Chat", nameof(FooterViewModel.UnreadChatMessagesCount), nameof(FooterViewModel.HasUnreadChatMessages));
            // This hides only the tab's content; the column keeps its bound width.
            chatTab.SetBinding(IsVisibleProperty, nameof(FooterViewModel.HasChatFeatures));
            AddTab(grid, 3, "footerMenu", "lblMenu", "Menu", null, null);

            Content = grid;
        }

        private static View AddTab(Grid grid, int column, string automationId, string textKey, string pageName, string badgeText, string badgeVisible)
        {
            var tab = new StackLayout
            {
                AutomationId = automationId,
                Spacing = 2,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // badgeVisible is read only when badgeText is given, so a badge needs both paths.
            if (badgeText != null)
            {
                var badge = new Label
                {
                    AutomationId = automationId + "Badge",
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = AppConstants.ColorRed2,
                    FontSize = AppConstants.Font12
                };
                badge.SetBinding(Label.TextProperty, badgeText);
                badge.SetBinding(IsVisibleProperty, badgeVisible);
                tab.Children.Add(badge);
            }

            tab.Children.Add(new Label
            {
                AutomationId = automationId + "Text",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorGray3,
                FontSize = AppConstants.Font12,
                Text = ResourceHandler.GetControlValue(textKey)
            });

            // The parameter is fixed per tab, so GoToPage receives "Home", "Alerts", "Chat" or
            // "Menu".
            var tap = new TapGestureRecognizer { CommandParameter = pageName };
            tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(FooterViewModel.GoToPage));
            tab.GestureRecognizers.Add(tap);

            // Columns 0 to 3 match the four ColumnDefinitions added in the constructor.
            Grid.SetColumn(tab, column);
            grid.Children.Add(tab);
            return tab;
        }

        private class GridLengthToHeightConverter : IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // A GridLength of 60 gives 60.0; any other value gives -1, the default
                // HeightRequest meaning no requested height.
                return value is GridLength length ? length.Value : -1d;
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Conversion is one-way; converting back throws NotSupportedException.
                throw new System.NotSupportedException();
            }
        }
    }
}
