/*
 * Loads the page's XAML at runtime and then fills each named field by looking its element up by
 * x:Name and casting it to the declared type. LoadFromXaml must run first because it creates the
 * elements and registers the names that the lookups search. A name missing from the XAML leaves
 * its field null, since casting null succeeds. A name on an element of another type throws
 * InvalidCastException.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class iOSNavigationListView : ContentPage, ITapLock
    {
        #region Initialization in Runtime
        private void __InitComponentRuntime()
        {
            // Builds the page's content from the XAML tied to this type. A later FindByName call
            // only finds names registered by this load.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(iOSNavigationListView));
            // This lookup expects the element named here to be a ContentPage, and any other type
            // fails the cast.
            iOSNavigationListViewStyle = (global::Xamarin.Forms.ContentPage)this.FindByName("iOSNavigationListViewStyle");
            gridClientInfo = (global::Xamarin.Forms.Grid)this.FindByName("gridClientInfo");
            lblClientName = (global::Xamarin.Forms.Label)this.FindByName("lblClientName");
            lblClientID = (global::Xamarin.Forms.Label)this.FindByName("lblClientID");
            // The client switcher must be declared in XAML as an FFImageLoading SVG cached image,
            // not a plain Image, for this cast to hold.
            imgClientSwitcher = (global::FFImageLoading.Svg.Forms.SvgCachedImage)this.FindByName("imgClientSwitcher");
            slMyProfile = (global::Xamarin.Forms.StackLayout)this.FindByName("slMyProfile");
            profileImage = (global::FFImageLoading.Forms.CachedImage)this.FindByName("profileImage");
            lblMyProfile = (global::Xamarin.Forms.Label)this.FindByName("lblMyProfile");
            // Every menu entry from here down is cast to MenuCustomListItem. Each name must match
            // its x:Name exactly, including case.
            HomeMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("HomeMenu");
            ManageEmployeesMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("ManageEmployeesMenu");
            ChatMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("ChatMenu");
            ATSMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("ATSMenu");
            TimeCardMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("TimeCardMenu");
            TimeSheetMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("TimeSheetMenu");
            PayMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("PayMenu");
            RecognitionMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("RecognitionMenu");
            CalendarMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("CalendarMenu");
            TimeOffMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("TimeOffMenu");
            DirectoryMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("DirectoryMenu");
            MyDocumentsMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("MyDocumentsMenu");
            BenefitsMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("BenefitsMenu");
            BswiftMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("BswiftMenu");
            AlertsMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("AlertsMenu");
            LearningMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("LearningMenu");
            CompanyNewsMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("CompanyNewsMenu");
            SettingsMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("SettingsMenu");
            FeedbackMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("FeedbackMenu");
            AboutMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("AboutMenu");
            // The sign-out item is the last field filled. Code that reads these fields before this
            // method returns finds them null.
            SignoutMenu = (global::BrideLor.MenuCustomListItem)this.FindByName("SignoutMenu");
        }

        #endregion
    }
}
