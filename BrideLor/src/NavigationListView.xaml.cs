/*
 * Builds the navigation menu page entirely in code. A colored header shows the current client's
 * name and id beside a client-switch icon, and below it a scrollable list holds a profile row and
 * the menu entries, split into two groups by gray bars. Almost every changing value is a data
 * binding resolved against the page's BindingContext, so the view model must supply ClientName,
 * ClientIdString, CanSelectClient, ProfilePictureUrl, HasProfileAccess, MenuTapped, MenuSelected
 * and the per-entry visibility flags. Each entry comes from CreateMenuItem and is tied to the
 * shared MenuTapped command with a fixed string naming the entry.
 */
using System;

using System.Globalization;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using BrideLor.Helpers;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;

namespace BrideLor
{
    public partial class NavigationListView : ContentPage, ITapLock
	{
		/// <summary>
		/// Holds a reference to the page itself; InitializeComponent assigns it.
		/// </summary>
		private NavigationListView NavigationListViewStyle;
		private Grid gridClientInfo;
		private Label lblClientName;
		private Label lblClientID;
		private SvgCachedImage imgClientSwitcher;
		private StackLayout slMyProfile;
		private Label lblMyProfile;
		private MenuCustomListItem HomeMenu;
		private MenuCustomListItem ManageEmployeesMenu;
		private MenuCustomListItem ChatMenu;
		private MenuCustomListItem ATSMenu;
		private MenuCustomListItem TimeCardMenu;
		private MenuCustomListItem TimeSheetMenu;
		private MenuCustomListItem PayMenu;
		private MenuCustomListItem RecognitionMenu;
		private MenuCustomListItem CalendarMenu;
		private MenuCustomListItem TimeOffMenu;
		private MenuCustomListItem DirectoryMenu;
		private MenuCustomListItem MyDocumentsMenu;
		private MenuCustomListItem BenefitsMenu;
		private MenuCustomListItem BswiftMenu;
		private MenuCustomListItem AlertsMenu;
		private MenuCustomListItem LearningMenu;
		private MenuCustomListItem CompanyNewsMenu;
		private MenuCustomListItem SettingsMenu;
		private MenuCustomListItem FeedbackMenu;
		private MenuCustomListItem AboutMenu;
		private MenuCustomListItem SignoutMenu;

		/// <summary>
		/// Builds the visual tree from the inside out: each control is created and configured
		/// before it is added to its container, and Content is assigned only at the end. Every
		/// control field stays null until this runs.
		/// </summary>
		private void InitializeComponent ()
		{
			NavigationListViewStyle = this;
			StyleId = "NavigationListViewStyle";
			AutomationId = "NavigationListViewStyle";
			Title = "Menu";
			Icon = "menu_icon";

			// Header with the current client and the client switcher
			lblClientName = new Label
			{
				StyleId = "lblClientName",
				AutomationId = "ClientName",
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// Resolves against the page's BindingContext, so the label stays empty until a context
			// with ClientName is set.
			lblClientName.SetBinding (Label.TextProperty, "ClientName");

			lblClientID = new Label
			{
				StyleId = "lblClientID",
				AutomationId = "ClientId",
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			lblClientID.SetBinding (Label.TextProperty, "ClientIdString");

			var slClientInfo = new StackLayout
			{
				AutomationId = "slClientInfo",
				Padding = new Thickness (0, 10, 0, 10),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Orientation = StackOrientation.Vertical
			};
			slClientInfo.Children.Add (lblClientName);
			slClientInfo.Children.Add (lblClientID);
			// Row and column are attached properties, so they can be set before the grid exists.
			// Column 1 is the star column between the two 5-unit spacer columns.
			Grid.SetRow (slClientInfo, 0);
			Grid.SetColumn (slClientInfo, 1);

			imgClientSwitcher = new SvgCachedImage
			{
				StyleId = "imgClientSwitcher",
				AutomationId = "ClientSelector",
				WidthRequest = 18,
				HeightRequest = 17,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetRow (imgClientSwitcher, 0);
			Grid.SetColumn (imgClientSwitcher, 2);
			// The switch icon is shown only while CanSelectClient is true.
			imgClientSwitcher.SetBinding (VisualElement.IsVisibleProperty, "CanSelectClient");
			// Runs the image markup extension in code, as XAML would, and casts its result to
			// ImageSource.
			imgClientSwitcher.Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "swap_horiz_white.svg" }).ProvideValue (null);

			// Height is 70 on Android, 60 on iOS and 0 on any other platform. Padding of 5,20,5,10
			// applies only on those two platforms and is zero elsewhere.
			gridClientInfo = new Grid
			{
				StyleId = "gridClientInfo",
				AutomationId = "gridNavigation",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = AppConstants.ColorOrange1,
				HeightRequest = Device.RuntimePlatform == Device.Android ? 70d : Device.RuntimePlatform == Device.iOS ? 60d : 0d,
				Padding = Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS ? new Thickness (5, 20, 5, 10) : new Thickness (0)
			};
			gridClientInfo.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			// The four columns are 5, star, 45 and 5 wide. For example, on Android a 300-wide
			// header minus 10 of horizontal padding leaves 290, and the star column gets 290 - 55
			// = 235. Columns 0 and 3 hold no child and act only as margins.
			gridClientInfo.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (5) });
			gridClientInfo.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
			// The 18-wide icon sits at the right edge of this 45-wide column because of
			// EndAndExpand.
			gridClientInfo.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (45) });
			gridClientInfo.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (5) });
			gridClientInfo.Children.Add (slClientInfo);
			gridClientInfo.Children.Add (imgClientSwitcher);

			// Profile entry
			var profileImage = new CachedImage
			{
				AutomationId = "profileImage",
				WidthRequest = 48,
				HeightRequest = 48,
				CacheType = CacheType.None,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Aspect = Aspect.AspectFit,
				DownsampleHeight = 48,
				CacheDuration = TimeSpan.Zero,
				DownsampleToViewSize = true,
				DownsampleWidth = 48,
				LoadingPlaceholder = "profile_placeholder"
			};
			// CacheType None and a zero CacheDuration make the picture load again rather than come
			// from the cache. It is downsampled to 48x48 and cropped to a circle by the
			// transformation below. The placeholder shows while it loads.
			profileImage.SetBinding (CachedImage.SourceProperty, "ProfilePictureUrl");
			profileImage.Transformations.Add (new CircleTransformation ());

			// The text is looked up once at build time, so it does not follow a later change of
			// culture.
			lblMyProfile = new Label
			{
				StyleId = "lblMyProfile",
				AutomationId = "lblMyProfile",
				VerticalOptions = LayoutOptions.Center,
				Text = Localize ("lblMyProfile")
			};

			var slProfile = new StackLayout
			{
				AutomationId = "slProfile",
				Margin = new Thickness (10, 0, 0, 0),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			slProfile.Children.Add (lblMyProfile);

			slMyProfile = new StackLayout
			{
				StyleId = "slMyProfile",
				AutomationId = "slMyProfile",
				Padding = new Thickness (10),
				Spacing = 0,
				Orientation = StackOrientation.Horizontal
			};
			// Hiding the row when HasProfileAccess is false also removes its tap target.
			slMyProfile.SetBinding (VisualElement.IsVisibleProperty, "HasProfileAccess");
			var profileTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			// A single tap anywhere in the row, on the image or on the label, calls
			// MyProfileSelected.
			profileTap.Tapped += MyProfileSelected;
			slMyProfile.GestureRecognizers.Add (profileTap);
			slMyProfile.Children.Add (profileImage);
			slMyProfile.Children.Add (slProfile);

			// Menu entries
			HomeMenu = CreateMenuItem ("HomeMenu", Localize ("HomeMenu"), "home_active_menu", "home_inactive", null, "Home");
			// The entries with a null visibility binding (Home, Settings, Feedback, About and
			// Signout) keep the default IsVisible of true. Every other entry is shown only while
			// its flag is true.
			ManageEmployeesMenu = CreateMenuItem ("ManageEmployeesMenu", Localize ("ManageEmployees"), "org_active_menu", "org_inactive", "ManageEmployeesVisible", "ManageEmployees");
			ChatMenu = CreateMenuItem ("ChatMenu", Localize ("lblChat"), "app_feedback_active", "app_feedback_inactive", "ChatVisible", "Chat");
			ATSMenu = CreateMenuItem ("ATSMenu", Localize ("ATS"), "icon_recruiting_active", "icon_recruiting_gray", "ATSVisible", "ATS");
			// This entry's label is the literal "TimeCard" and does not go through Localize.
			TimeCardMenu = CreateMenuItem ("TimeCardMenu", "TimeCard", "punchclock_active_menu", "punchclock_inactive", "TimeCardTileVisible", "TimeCard");
			TimeSheetMenu = CreateMenuItem ("TimeSheetMenu", Localize ("TimeSheetMenu"), "punchclock_active_menu", "punchclock_inactive", "TimeSheetTileVisible", "TimeSheet");
			PayMenu = CreateMenuItem ("PayMenu", Localize ("tbPaycheck"), "pay_active_menu", "pay_inactive", "PayVisible", "Pay");
			RecognitionMenu = CreateMenuItem ("RecognitionMenu", Localize ("lblRecognition"), "recognition_active_menu", "recognition_inactive", "RecognitionVisible", "Recognition");
			CalendarMenu = CreateMenuItem ("CalendarMenu", Localize ("CalendarMenu"), "calendar_active_menu", "calendar_inactive", "CalendarVisible", "Calendar");
			TimeOffMenu = CreateMenuItem ("TimeOffMenu", Localize ("tbTimeOff"), "timeoff_active_menu", "timeoff_inactive", "TimeOffVisible", "TimeOff");
			DirectoryMenu = CreateMenuItem ("DirectoryMenu", Localize ("lblCompanyDirectory"), "company_active_menu", "company_inactive", "CompanyDirectoryVisible", "CompanyDirectory");
			MyDocumentsMenu = CreateMenuItem ("MyDocumentsMenu", Localize ("MyDocuments"), "mydocuments_active_menu", "mydocuments_inactive_menu", "MyDocumentsVisible", "MyDocuments");
			BenefitsMenu = CreateMenuItem ("BenefitsMenu", Localize ("BenefitsMenu"), "benefits_active_menu", "benefits_inactive", "BenefitsVisible", "Benefits");
			// Shares its label and icons with BenefitsMenu and differs only in its visibility flag
			// and its command parameter.
			BswiftMenu = CreateMenuItem ("BswiftMenu", Localize ("BenefitsMenu"), "benefits_active_menu", "benefits_inactive", "BswiftVisible", "Bswift");
			AlertsMenu = CreateMenuItem ("AlertsMenu", Localize ("AlertsMenu"), "alert_active_menu", "alert_inactive", "AlertsVisible", "Alerts");
			LearningMenu = CreateMenuItem ("LearningMenu", Localize ("lblCompanyLearning"), "learning_active_menu", "learning_inactive", "CompanyLearningVisible", "CompanyLearning");
			CompanyNewsMenu = CreateMenuItem ("CompanyNewsMenu", Localize ("CompanyNews"), "company_news_active", "company_news_inactive", "CompanyNewsVisible", "CompanyNews");
			SettingsMenu = CreateMenuItem ("SettingsMenu", Localize ("SettingsMenu"), "settings_active_menu", "settings_inactive", null, "Settings");
			FeedbackMenu = CreateMenuItem ("FeedbackMenu", Localize ("FeedbackMenu"), "app_feedback_active", "app_feedback_inactive", null, "Feedback");
			AboutMenu = CreateMenuItem ("AboutMenu", Localize ("AboutApp"), "info_active_menu", "info_inactive", null, "AboutApp");
			SignoutMenu = CreateMenuItem ("SignoutMenu", Localize ("SignoutMenu"), "signout_active_menu", "signout_inactive", null, "Signout");

			// The order of the Children.Add calls below sets the top-to-bottom order of the menu.
			var slNavigationList = new StackLayout
			{
				AutomationId = "slNavigationList",
				Padding = new Thickness (0, 10, 0, 0),
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical
			};
			slNavigationList.Children.Add (slMyProfile);
			// An 18-high gray bar separates the profile row from the feature entries.
			slNavigationList.Children.Add (new BoxView
			{
				AutomationId = "bvFill",
				HeightRequest = 18,
				HorizontalOptions = LayoutOptions.Fill,
				BackgroundColor = AppConstants.ColorGray5
			});
			slNavigationList.Children.Add (HomeMenu);
			slNavigationList.Children.Add (ManageEmployeesMenu);
			slNavigationList.Children.Add (ChatMenu);
			slNavigationList.Children.Add (ATSMenu);
			slNavigationList.Children.Add (TimeCardMenu);
			slNavigationList.Children.Add (TimeSheetMenu);
			slNavigationList.Children.Add (PayMenu);
			slNavigationList.Children.Add (RecognitionMenu);
			slNavigationList.Children.Add (CalendarMenu);
			slNavigationList.Children.Add (TimeOffMenu);
			slNavigationList.Children.Add (DirectoryMenu);
			slNavigationList.Children.Add (MyDocumentsMenu);
			slNavigationList.Children.Add (BenefitsMenu);
			slNavigationList.Children.Add (BswiftMenu);
			slNavigationList.Children.Add (AlertsMenu);
			slNavigationList.Children.Add (LearningMenu);
			slNavigationList.Children.Add (CompanyNewsMenu);
			// A second bar, in a different gray, sets Settings, Feedback, About and Signout apart
			// from the feature entries.
			slNavigationList.Children.Add (new BoxView
			{
				AutomationId = "bvFill2",
				HeightRequest = 18,
				HorizontalOptions = LayoutOptions.Fill,
				BackgroundColor = AppConstants.ColorGray6
			});
			slNavigationList.Children.Add (SettingsMenu);
			slNavigationList.Children.Add (FeedbackMenu);
			slNavigationList.Children.Add (AboutMenu);
			slNavigationList.Children.Add (SignoutMenu);

			// Only the list scrolls. The header is added outside the ScrollView, so it stays fixed
			// at the top.
			var svNavigation = new ScrollView
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				AutomationId = "svNavigation",
				Content = slNavigationList
			};

			var slNavigationContent = new StackLayout
			{
				AutomationId = "slNavigationContent",
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical
			};
			// The header goes first with zero spacing, so the scroll area starts right below it.
			slNavigationContent.Children.Add (gridClientInfo);
			slNavigationContent.Children.Add (svNavigation);

			// Setting Content last attaches the finished tree in one step.
			Content = slNavigationContent;
		}

		/// <summary>
		/// Gives both StyleId and AutomationId the value name. The item is bound to the view
		/// model's MenuTapped command with a constant parameter, and its ClickedItem is bound to
		/// MenuSelected. For example, ("PayMenu", …, "PayVisible", "Pay") gives an item that is
		/// visible while PayVisible is true and passes "Pay" to MenuTapped.
		/// </summary>
		private static MenuCustomListItem CreateMenuItem (string name, string menuName, string selectImage, string unSelectImage, string visibleBinding, string commandParameter)
		{
			var item = new MenuCustomListItem
			{
				StyleId = name,
				AutomationId = name,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			// When menuName is null, MenuName keeps its default value.
			if (menuName != null)
				item.SetValue (MenuCustomListItem.MenuNameProperty, menuName);
			item.SetValue (MenuCustomListItem.SelectImageProperty, selectImage);
			item.SetValue (MenuCustomListItem.UnSelectImageProperty, unSelectImage);
			// When visibleBinding is null, no IsVisible binding is made, so the item stays
			// visible.
			if (visibleBinding != null)
				item.SetBinding (VisualElement.IsVisibleProperty, visibleBinding);
			item.SetBinding (MenuCustomListItem.CommandProperty, "MenuTapped");
			item.SetValue (MenuCustomListItem.CommandParameterProperty, commandParameter);
			item.SetBinding (MenuCustomListItem.ClickedItemProperty, "MenuSelected");
			return item;
		}

		/// <summary>
		/// Looks the key up through the string resource markup extension and casts the result to
		/// string. It is called only while the page is built, so the text is fixed from then on.
		/// </summary>
		private static string Localize (string key)
		{
			return (string)((IMarkupExtension)new StringResourceExtension { Text = key }).ProvideValue (null);
		}
	}
}
