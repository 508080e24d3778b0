/*
 * Builds a missed-punch review page in code, bound to view-model properties and commands by name.
 */
using Telerik.XamarinForms.ConversationalUI;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;

namespace BrideLor.Views.ManagerDashboard
{
	public partial class ManagerHandleMissedPunchRequestView : ContentPage
	{
		/// <summary>
		/// parentValues holds the punch template itself, so it is assigned only after that
		/// DataTemplate exists.
		/// </summary>
		private void InitializeComponent()
		{
			bool isIOS = Device.RuntimePlatform == Device.iOS;
			bool isAndroid = Device.RuntimePlatform == Device.Android;

			var inverseBool = new InverseBoolConverter();
			string lightFontFamily = isIOS ? "GrapheinPro-Light" : isAndroid ? "sans-serif-light" : null;
			var darkFontTCLight = new Style(typeof(Label))
			{
				Setters =
				{
					new Setter { Property = Label.FontSizeProperty, Value = AppConstants.Font16 },
					new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 },
					new Setter { Property = Label.FontFamilyProperty, Value = lightFontFamily }
				}
			};
			Resources = new ResourceDictionary
			{
				{ "InverseBool", inverseBool },
				{ "DarkFontTCLight", darkFontTCLight }
			};
			SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

			var headerGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(0) },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				},
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(50) },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = new GridLength(50) }
				}
			};

			var headerSpacer = new Label { Text = "" };
			Grid.SetRow(headerSpacer, 0);
			headerGrid.Children.Add(headerSpacer);

			CancelTouchArea = new StackLayout
			{
				Margin = new Thickness(5, 0, 0, 0),
				Padding = isIOS ? new Thickness(0, 5, 20, 10) : isAndroid ? new Thickness(0, 10, 20, 10) : default(Thickness)
			};
			Grid.SetRow(CancelTouchArea, 1);
			Grid.SetColumn(CancelTouchArea, 0);
			var backTap = new TapGestureRecognizer();
			backTap.SetBinding(TapGestureRecognizer.CommandProperty, "PopBack");
			CancelTouchArea.GestureRecognizers.Add(backTap);
			ChevronBack = new SvgCachedImage
			{
				AutomationId = "ChevronBack",
				Style = (Style)Application.Current.Resources["Chevron_Back_Nav"]
			};
			CancelTouchArea.Children.Add(ChevronBack);
			headerGrid.Children.Add(CancelTouchArea);

			var titleStack = new StackLayout
			{
				Padding = isIOS ? new Thickness(0, 5, 5, 10) : isAndroid ? new Thickness(0, 10, 5, 10) : default(Thickness)
			};
			Grid.SetRow(titleStack, 1);
			Grid.SetColumn(titleStack, 1);
			TitleLabel = new Label
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Style = (Style)Application.Current.Resources["FeedbackToolbarTitle"]
			};
			titleStack.Children.Add(TitleLabel);
			headerGrid.Children.Add(titleStack);

			var headerDivider = new BoxView
			{
				HeightRequest = 2,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Color = AppConstants.ColorGray4
			};
			Grid.SetRow(headerDivider, 2);
			Grid.SetColumn(headerDivider, 0);
			Grid.SetColumnSpan(headerDivider, 3);
			headerGrid.Children.Add(headerDivider);

			var headerStack = new StackLayout();
			headerStack.Children.Add(headerGrid);

			var rootStack = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				BackgroundColor = Color.White
			};
			rootStack.Children.Add(headerStack);

			var scroll = new ScrollView
			{
				Orientation = ScrollOrientation.Vertical,
				BackgroundColor = Color.White
			};

			var contentGrid = new Grid
			{
				Margin = new Thickness(20, 20, 20, 20),
				RowSpacing = 0,
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				}
			};

			var fullNameLabel = new Label
			{
				Margin = new Thickness(0, 0, 0, 10),
				Style = darkFontTCLight,
				FontSize = AppConstants.Font22
			};
			Grid.SetRow(fullNameLabel, 0);
			fullNameLabel.SetBinding(Label.TextProperty, "FullName");
			contentGrid.Children.Add(fullNameLabel);

			var detailsStack = new StackLayout { Spacing = 0 };
			Grid.SetRow(detailsStack, 1);

			var punchDetailsLabel = new Label
			{
				Margin = new Thickness(0, 0, 0, 5),
				Style = darkFontTCLight,
				Text = "Punch Details"
			};
			detailsStack.Children.Add(punchDetailsLabel);

			var punchTimeStack = new StackLayout
			{
				Margin = new Thickness(0, 0, 0, 19),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal
			};
			var punchOutImage = new SvgCachedImage
			{
				WidthRequest = 10,
				HeightRequest = 10,
				Margin = new Thickness(0),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Opacity = 0.4,
				Source = (ImageSource)new ImageResourceExtension { Source = "punch_out.svg" }.ProvideValue(null)
			};
			punchTimeStack.Children.Add(punchOutImage);
			var punchTimeLabel = new Label
			{
				Margin = new Thickness(0, 1, 0, 0),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center,
				Style = (Style)Application.Current.Resources["DarkFontTCDescription"]
			};
			punchTimeLabel.SetBinding(Label.TextProperty, "DisplayPunchTime");
			punchTimeStack.Children.Add(punchTimeLabel);
			var punchDateLabel = new Label
			{
				Margin = new Thickness(8, 1, 0, 0),
				VerticalTextAlignment = TextAlignment.Center,
				Style = darkFontTCLight
			};
			punchDateLabel.SetBinding(Label.TextProperty, "DisplayPunchDate");
			punchTimeStack.Children.Add(punchDateLabel);
			detailsStack.Children.Add(punchTimeStack);

			NotesFrom = new Label
			{
				Margin = new Thickness(0, 0, 0, 10),
				Style = (Style)Application.Current.Resources["DarkFontTCDescription"]
			};
			NotesFrom.SetBinding(Label.TextProperty, "NotesFrom");
			detailsStack.Children.Add(NotesFrom);

			EmployeeNote = new Label
			{
				Margin = new Thickness(10, 0, 0, 25),
				Style = darkFontTCLight,
				FontSize = AppConstants.Font14
			};
			EmployeeNote.SetBinding(Label.TextProperty, "SelectedPunch.Note.NoteText");
			detailsStack.Children.Add(EmployeeNote);

			var detailsDivider = new BoxView
			{
				HeightRequest = 1,
				Margin = new Thickness(0, 22, 0, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Color = AppConstants.ColorGray6
			};
			detailsStack.Children.Add(detailsDivider);
			contentGrid.Children.Add(detailsStack);

			slActualDetails = new StackLayout
			{
				AutomationId = "slActualDetails",
				Margin = new Thickness(0, 20, 0, 27),
				Spacing = 0
			};
			Grid.SetRow(slActualDetails, 2);

			lblPunchesFor = new Label
			{
				AutomationId = "lblAsOf",
				HorizontalOptions = LayoutOptions.StartAndExpand,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center,
				Style = darkFontTCLight
			};
			lblPunchesFor.SetBinding(Label.TextProperty, "PunchesFor");
			slActualDetails.Children.Add(lblPunchesFor);

			lblPunchStatus = new CustomLabel
			{
				AutomationId = "lblNoPunches",
				Margin = new Thickness(0, 40, 0, 0),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				TextColor = AppConstants.ColorGray3,
				FontSize = AppConstants.Font16
			};
			lblPunchStatus.SetBinding(VisualElement.IsVisibleProperty, "IsLoadingPunchesVisible");
			lblPunchStatus.SetValue(CustomLabel.FontNameProperty, FontTypes.LightItalic);
			lblPunchStatus.SetBinding(Label.TextProperty, "PunchesStatus");
			slActualDetails.Children.Add(lblPunchStatus);

			var retryStack = new StackLayout { Padding = new Thickness(0, 10, 0, 0) };
			retryStack.SetBinding(VisualElement.IsVisibleProperty, "IsTapToRetryVisible");
			var retryTap = new TapGestureRecognizer();
			retryTap.SetBinding(TapGestureRecognizer.CommandProperty, "TapToRefreshCommand");
			retryStack.GestureRecognizers.Add(retryTap);

			lblCantLoadPunches = new Label
			{
				Margin = new Thickness(0, 30, 0, 0),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Style = (Style)Application.Current.Resources["DarkFontTCDescription"],
				FontSize = 15
			};
			retryStack.Children.Add(lblCantLoadPunches);

			var retryImage = new SvgCachedImage
			{
				WidthRequest = 31,
				HeightRequest = 31,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Source = (ImageSource)new ImageResourceExtension { Source = "reset_blue.svg" }.ProvideValue(null)
			};
			retryStack.Children.Add(retryImage);

			lblRetryMessage = new Label
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Style = (Style)Application.Current.Resources["DarkFontTCDescription"],
				TextColor = AppConstants.ColorBlue2,
				FontSize = AppConstants.Font15
			};
			retryStack.Children.Add(lblRetryMessage);
			slActualDetails.Children.Add(retryStack);

			slPunches = new BindableStackLayout
			{
				AutomationId = "slPunches",
				Padding = new Thickness(29, 28, 20, 0),
				Spacing = 0,
				BackgroundColor = AppConstants.ColorWhite
			};
			slPunches.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasNoTimeLogged", converter: inverseBool));
			slPunches.SetBinding(BindableStackLayout.ItemsSourceProperty, "DisplayPunches");
			var punchTemplateLoader = new PunchPairTemplate { root = this };
			var punchTemplate = new DataTemplate(punchTemplateLoader.LoadDataTemplate);
			punchTemplateLoader.parentValues = new object[] { punchTemplate, slPunches, slActualDetails, contentGrid, scroll, rootStack, this };
			slPunches.SetValue(BindableStackLayout.ItemTemplateProperty, punchTemplate);
			slActualDetails.Children.Add(slPunches);
			contentGrid.Children.Add(slActualDetails);

			var buttonsStack = new StackLayout { Spacing = 0 };
			Grid.SetRow(buttonsStack, 3);

			ApprovePunch = new Button
			{
				Margin = new Thickness(0, 36, 0, 18),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = AppConstants.ColorBlue2,
				TextColor = AppConstants.ColorWhite,
				FontAttributes = FontAttributes.Bold
			};
			ApprovePunch.SetBinding(Button.CommandProperty, "ApproveMissedPunchRequestCommand");
			buttonsStack.Children.Add(ApprovePunch);

			DenyPunch = new Button
			{
				Margin = new Thickness(0, 0, 0, 20),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Style = (Style)Application.Current.Resources["RedButton"],
				BorderWidth = 1
			};
			DenyPunch.SetBinding(Button.CommandProperty, "DenyMissedPunchRequestCommand");
			buttonsStack.Children.Add(DenyPunch);
			contentGrid.Children.Add(buttonsStack);

			scroll.Content = contentGrid;
			rootStack.Children.Add(scroll);
			Content = rootStack;
		}
	}
}
