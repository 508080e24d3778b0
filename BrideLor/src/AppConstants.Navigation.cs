namespace BrideLor
{
    public static partial class AppConstants
    {
        // MessagingCenter sender and message names for navigation, as the senders write them
        // (Droid MainActivity and FooterViewModel send "Navigation"/"ShowPage"; NoAccessView and
        // NavigationListView use "NavigationListSelectedIndex" with "SelectedMenuItem" and
        // "PreviousSelected"/"Previous").
        public const string Navigation = "Navigation";
        public const string ShowPage = "ShowPage";
        public const string NavigationListSelectedIndex = "NavigationListSelectedIndex";
        public const string SelectedMenuItem = "SelectedMenuItem";
        public const string PreviousSelected = "PreviousSelected";
        public const string Previous = "Previous";
        public const string ProfileImage = "ProfileImage";
        public const string ImageChanged = "ImageChanged";

        // Menu keys and page names (NavigationListView menu items, CustomNavigationPage.PageName).
        public const string Menu = "Menu";
        public const string HomePage = "HomePage";
        public const string MyProfile = "MyProfile";
        public const string Signout = "Signout";
        public const string CompanyLearning = "CompanyLearning";
        public const string Bswift = "Bswift";
        public const string ATS = "ATS";
    }
}
