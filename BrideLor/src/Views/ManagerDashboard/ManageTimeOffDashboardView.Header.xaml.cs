using Xamarin.Forms;

namespace BrideLor.Views.ManagerDashboard
{
    public partial class ManageTimeOffDashboardView
    {
        /// <summary>
        /// The list's templates from code: the XAML's inline ones bind another model. Each group
        /// header is a tappable row whose first child carries the group's status and count, as
        /// ToggleRequests reads them.
        /// </summary>
        void UseCodeTemplates()
        {
            lvTimeoffRequests.ItemTemplate = new DataTemplate(CreateTimeOffListItem);
            lvTimeoffRequests.GroupHeaderTemplate = new DataTemplate(() =>
            {
                var groupName = new CustomLabel { AutomationId = "GroupName", Style = (Style)FindResource("Gray2_Font17_Light") };
                groupName.SetBinding(Label.TextProperty, "GroupStatus");
                groupName.SetBinding(CustomLabel.TimeOffCountProperty, "GroupCount");
                groupName.SetBinding(CustomLabel.TimeOffStatusProperty, "GroupStatusCode");
                var header = new StackLayout { Orientation = StackOrientation.Horizontal, BackgroundColor = AppConstants.ColorGray6, Padding = new Thickness(22, 14, 18, 14), Children = { groupName } };
                var headerTap = new TapGestureRecognizer();
                headerTap.Tapped += (sender, args) => ToggleRequests(sender, args);
                header.GestureRecognizers.Add(headerTap);
                return new ViewCell { View = header };
            });
        }
    }
}
