/*
 * Builds the time card details page in code, with bound visibility flags.
 */
namespace BrideLor
{
	using FFImageLoading.Svg.Forms;
	using BrideLor.Helpers;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	public partial class TimeCardDetailsView : ContentPage, ITapLock
	{
		/// <summary>
		/// PlatformFont returns null on platforms other than Android and iOS.
		/// </summary>
		void InitializeComponent()
		{
			object StaticResource(string key) => Application.Current.Resources[key];
			ImageSource ImageResource(string source) => (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);
			string PlatformFont(string android, string ios) => Device.RuntimePlatform == Device.Android ? android : Device.RuntimePlatform == Device.iOS ? ios : null;

			vwTimeCardDetails = this;
			ControlTemplate = (ControlTemplate)StaticResource("MainPageTemplate");
			StyleId = "TimeCardDetails";

			var svTimeCardDetail = new ScrollView
			{
				AutomationId = "svTimeCardDetail",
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
				FontFamily = PlatformFont("Roboto-Regular", "Light")
			};
			lblNoRecordsText.SetBinding(Label.TextProperty, "NoRecordsText");
			cvNoRecordsText.Content = lblNoRecordsText;
			slNoRecordsText.Children.Add(cvNoRecordsText);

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
			var retryTapGesture = new TapGestureRecognizer();
			retryTapGesture.Tapped += RefreshButton_Clicked;
			slRetryView.GestureRecognizers.Add(retryTapGesture);
			var imgReset = new SvgCachedImage
			{
				AutomationId = "imgReset",
				WidthRequest = 47,
				HeightRequest = 47,
				Source = ImageResource("reset_blue.svg")
			};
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

			slTimeCardDetail = new StackLayout
			{
				AutomationId = "slTimeCardDetail",
				Padding = new Thickness(10, 15, 10, 15),
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				Orientation = StackOrientation.Vertical
			};
			slTimeCardDetail.SetBinding(VisualElement.IsVisibleProperty, "HasTimeCardDetails");

			slGuide = new StackLayout
			{
				AutomationId = "slGuide",
				HeightRequest = 30,
				Padding = new Thickness(5, 0, 0, 0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Orientation = StackOrientation.Horizontal
			};
			slGuide.SetBinding(VisualElement.IsVisibleProperty, "HasPunch");
			var imgIconClock = new SvgCachedImage
			{
				AutomationId = "imgIconClock",
				WidthRequest = 15,
				HeightRequest = 15,
				Source = ImageResource("clock_blue.svg")
			};
			slGuide.Children.Add(imgIconClock);
			lblGuide = new Label
			{
				AutomationId = "lblGuide",
				VerticalTextAlignment = TextAlignment.Center,
				Style = (Style)StaticResource("Blue2_Font16_Book")
			};
			slGuide.Children.Add(lblGuide);
			slTimeCardDetail.Children.Add(slGuide);

			var frmException = new Frame
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				CornerRadius = 4f,
				BackgroundColor = AppConstants.ColorWhite,
				HasShadow = false
			};
			frmException.SetBinding(VisualElement.IsVisibleProperty, "HasAnException");
			frmException.SetValue(Frame.OutlineColorProperty, Color.Transparent);
			var slException = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal,
				BackgroundColor = AppConstants.ColorWhite
			};
			var imgExclamationGrey = new SvgCachedImage
			{
				WidthRequest = 21,
				HeightRequest = 21,
				Margin = new Thickness(0, 0, 9, 0),
				VerticalOptions = LayoutOptions.Start,
				Source = ImageResource("exclamation_grey.svg")
			};
			slException.Children.Add(imgExclamationGrey);
			TimecardDetailsExceptionMessage = new Label
			{
				FontSize = 14,
				Text = "Did you report a missed punch? Hold tight! We'll update your time card after it's approved. If something else looks wrong, ask your manager for help.",
				FontFamily = PlatformFont("sans-serif-light", "GrapheinPro-Light")
			};
			slException.Children.Add(TimecardDetailsExceptionMessage);
			frmException.Content = slException;
			slTimeCardDetail.Children.Add(frmException);

			var slTimeCardDetailHeader = new StackLayout
			{
				AutomationId = "slTimeCardDetailHeader",
				Margin = new Thickness(0, 10, 0, 5),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal
			};
			lblTimeCardDetailDay = new Label
			{
				AutomationId = "lblTimeCardDetailDay",
				Style = (Style)StaticResource("Gray2_Font20_Light")
			};
			slTimeCardDetailHeader.Children.Add(lblTimeCardDetailDay);
			slTimeCardDetail.Children.Add(slTimeCardDetailHeader);

			var slTimeCardDetailsDate = new StackLayout
			{
				AutomationId = "slTimeCardDetailsDate",
				HeightRequest = 30,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				BackgroundColor = AppConstants.ColorGray3
			};
			lblTimeCardDetailsDate = new Label
			{
				AutomationId = "lblTimeCardDetailsDate",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				Style = (Style)StaticResource("White_Font12_Book")
			};
			slTimeCardDetailsDate.Children.Add(lblTimeCardDetailsDate);
			slTimeCardDetail.Children.Add(slTimeCardDetailsDate);

			punchErrors = new Grid
			{
				Padding = new Thickness(19, 19, 22, 25),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand,
				BackgroundColor = AppConstants.ColorGray6,
				RowSpacing = 0,
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				},
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Auto }
				}
			};
			punchErrors.SetBinding(VisualElement.IsVisibleProperty, "HasAnException");
			TimecardError = new Label
			{
				Margin = new Thickness(0, 0, 0, 19),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TextColor = AppConstants.ColorGray2,
				FontSize = 14,
				Text = "ERROR",
				FontFamily = PlatformFont("sans-serif-light", "GrapheinPro-Light")
			};
			Grid.SetRow(TimecardError, 0);
			Grid.SetColumn(TimecardError, 0);
			Grid.SetColumnSpan(TimecardError, 2);
			punchErrors.Children.Add(TimecardError);
			var imgExclamationRed = new SvgCachedImage
			{
				WidthRequest = 15,
				HeightRequest = 15,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
				Source = ImageResource("exclamation_red.svg")
			};
			Grid.SetRow(imgExclamationRed, 1);
			Grid.SetColumn(imgExclamationRed, 0);
			punchErrors.Children.Add(imgExclamationRed);
			reportMissedPunch = new StackLayout
			{
				Spacing = 0,
				VerticalOptions = LayoutOptions.Start,
				Orientation = StackOrientation.Vertical
			};
			Grid.SetRow(reportMissedPunch, 1);
			Grid.SetColumn(reportMissedPunch, 1);
			TimecardMissedPunch = new Label
			{
				Margin = new Thickness(0, 0, 0, 10),
				TextColor = AppConstants.ColorGray2,
				FontSize = 16,
				Text = "Missed Punch",
				FontFamily = PlatformFont("sans-serif", "GrapheinPro-Book")
			};
			reportMissedPunch.Children.Add(TimecardMissedPunch);
			ReportAMissedPunch = new Label
			{
				TextColor = AppConstants.ColorBlue2,
				FontSize = 14,
				Text = "Report a Missed Punch",
				FontFamily = PlatformFont("sans-serif", "GrapheinPro-Book")
			};
			ReportAMissedPunch.SetBinding(VisualElement.IsVisibleProperty, "HasPunch");
			reportMissedPunch.Children.Add(ReportAMissedPunch);
			punchErrors.Children.Add(reportMissedPunch);
			slTimeCardDetail.Children.Add(punchErrors);

			var bvTimeCardDetail = new BoxView
			{
				HeightRequest = 1,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = AppConstants.ColorGray5
			};
			slTimeCardDetail.Children.Add(bvTimeCardDetail);

			slTimeCardDetailsItems = new StackLayout
			{
				AutomationId = "slTimeCardDetailsItems",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical,
				BackgroundColor = Color.White
			};

			slScheduleDetails = new StackLayout
			{
				AutomationId = "slScheduleDetails",
				Margin = new Thickness(15, 20, 15, 20)
			};
			var slSchedule = new StackLayout
			{
				AutomationId = "slSchedule",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal
			};
			lblSchedule = new Label
			{
				AutomationId = "lblSchedule",
				Style = (Style)StaticResource("Gray2_Font14_Light")
			};
			slSchedule.Children.Add(lblSchedule);
			lblScheduleHours = new Label
			{
				AutomationId = "lblScheduleHours",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalTextAlignment = TextAlignment.End
			};
			slSchedule.Children.Add(lblScheduleHours);
			slScheduleDetails.Children.Add(slSchedule);
			lblScheduleTotal = new Label
			{
				AutomationId = "lblScheduleTotal",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalTextAlignment = TextAlignment.End,
				Style = (Style)StaticResource("Gray3_Font14_Light")
			};
			slScheduleDetails.Children.Add(lblScheduleTotal);
			lblNoScheduleData = new CustomLabel
			{
				AutomationId = "lblNoScheduleData",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				IsVisible = false,
				TextColor = AppConstants.ColorGray3
			};
			lblNoScheduleData.SetValue(CustomLabel.FontNameProperty, FontTypes.LightItalic);
			lblNoScheduleData.SetValue(Label.FontSizeProperty, AppConstants.Font16);
			slScheduleDetails.Children.Add(lblNoScheduleData);
			lblScheduleData = new Label
			{
				AutomationId = "lblScheduleData",
				Margin = new Thickness(30, 0, 0, 0),
				IsVisible = false,
				TextColor = AppConstants.ColorGray2
			};
			slScheduleDetails.Children.Add(lblScheduleData);
			slTimeCardDetailsItems.Children.Add(slScheduleDetails);

			var bvScheduleDetails = new BoxView
			{
				HeightRequest = 1,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = AppConstants.ColorGray5
			};
			slTimeCardDetailsItems.Children.Add(bvScheduleDetails);

			slActualDetails = new StackLayout
			{
				AutomationId = "slActualDetails",
				Margin = new Thickness(15, 16, 15, 20)
			};
			var slActual = new StackLayout
			{
				AutomationId = "slActualDetails",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal
			};
			lblActual = new Label
			{
				AutomationId = "lblActual",
				Style = (Style)StaticResource("Gray2_Font14_Light")
			};
			slActual.Children.Add(lblActual);
			lblActualHours = new Label
			{
				AutomationId = "lblActualHours",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalTextAlignment = TextAlignment.End
			};
			slActual.Children.Add(lblActualHours);
			slActualDetails.Children.Add(slActual);
			lblAsOf = new Label
			{
				AutomationId = "lblAsOf",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalTextAlignment = TextAlignment.End,
				IsVisible = false,
				Style = (Style)StaticResource("Gray3_Font14_Light"),
				FontSize = AppConstants.Font12
			};
			slActualDetails.Children.Add(lblAsOf);
			lblNoTimeLogged = new CustomLabel
			{
				AutomationId = "lblNoTimeLogged",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				IsVisible = false,
				TextColor = AppConstants.ColorGray3
			};
			lblNoTimeLogged.SetValue(CustomLabel.FontNameProperty, FontTypes.LightItalic);
			lblNoTimeLogged.SetValue(Label.FontSizeProperty, AppConstants.Font16);
			slActualDetails.Children.Add(lblNoTimeLogged);

			slDataContainer = new StackLayout { AutomationId = "slDataContainer" };
			dgPunches = new Grid
			{
				AutomationId = "gdPunches",
				Margin = new Thickness(5, 15, 6, 0),
				IsVisible = false,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Star }
				}
			};
			slDataContainer.Children.Add(dgPunches);

			slOtherHours = new StackLayout
			{
				AutomationId = "slOtherHours",
				Margin = new Thickness(5, 15, 6, 0),
				IsVisible = false
			};
			lblOtherHours = new Label
			{
				AutomationId = "lblOtherHours",
				Style = (Style)StaticResource("Gray2_Font14_Light")
			};
			slOtherHours.Children.Add(lblOtherHours);
			slOtherHoursData = new StackLayout
			{
				AutomationId = "slOtherHoursData",
				Margin = new Thickness(0),
				Spacing = 0,
				BackgroundColor = AppConstants.ColorGray6
			};
			slOtherHours.Children.Add(slOtherHoursData);
			slDataContainer.Children.Add(slOtherHours);

			slDepartmentAndEarningCodes = new StackLayout
			{
				AutomationId = "slDepartmentAndEarningCodes",
				IsVisible = false
			};
			lblDepartmentAndEarningCodes = new Label
			{
				AutomationId = "lblDepartmentAndEarningCodes",
				Margin = new Thickness(0, 10, 0, 10)
			};
			slDepartmentAndEarningCodes.Children.Add(lblDepartmentAndEarningCodes);
			var bvDepartmentAndEarningCodes = new BoxView
			{
				HeightRequest = 1,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = AppConstants.ColorGray5
			};
			slDepartmentAndEarningCodes.Children.Add(bvDepartmentAndEarningCodes);
			slDepartmentAndEarningCodesData = new StackLayout
			{
				AutomationId = "slDepartmentAndEarningCodesData",
				Margin = new Thickness(0),
				Spacing = 0
			};
			slDepartmentAndEarningCodes.Children.Add(slDepartmentAndEarningCodesData);
			slDataContainer.Children.Add(slDepartmentAndEarningCodes);
			slActualDetails.Children.Add(slDataContainer);
			slTimeCardDetailsItems.Children.Add(slActualDetails);

			bvAdditionalPay = new BoxView
			{
				HeightRequest = 1,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				IsVisible = false,
				BackgroundColor = AppConstants.ColorGray5
			};
			slTimeCardDetailsItems.Children.Add(bvAdditionalPay);

			slAdditionalPay = new StackLayout
			{
				AutomationId = "slAdditionalPay",
				Margin = new Thickness(15, 16, 20, 20),
				IsVisible = false
			};
			lblAdditionalPay = new Label
			{
				AutomationId = "lblAdditionalPay",
				Style = (Style)StaticResource("Gray2_Font14_Light")
			};
			slAdditionalPay.Children.Add(lblAdditionalPay);
			slAdditionalPayData = new StackLayout
			{
				AutomationId = "slAdditionalPayData",
				Margin = new Thickness(0),
				Spacing = 0
			};
			slAdditionalPay.Children.Add(slAdditionalPayData);
			slTimeCardDetailsItems.Children.Add(slAdditionalPay);

			slTimeCardDetail.Children.Add(slTimeCardDetailsItems);
			slNoRecordsText.Children.Add(slTimeCardDetail);
			svTimeCardDetail.Content = slNoRecordsText;
			Content = svTimeCardDetail;
		}
	}
}
