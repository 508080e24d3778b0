/*
 * Builds the time card summary page entirely in code, with no XAML parsing at run time.
 * InitializeComponent sets page-level properties, then calls the four section builders in a fixed
 * order: guide, current week, current pay period and previous pay period. Each builder stores its
 * controls in the fields below and returns its section's root for stacking. Data arrives only
 * through binding paths resolved against the page's BindingContext. Styles, texts and images are
 * read once, at build time, through the three static helpers at the end.
 */
using Microsoft.AppCenter.Analytics;
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	public partial class TimeCardSummaryView : ContentPage, ITapLock
	{
		/// <summary>
		/// Holds the page itself. It is assigned as the first step of InitializeComponent, so it is
		/// null until that method runs.
		/// </summary>
		private TimeCardSummaryView vwTimeCardSummary;
		private StackLayout slGuide;
		private Label lblGuide;
		private StackLayout slCurrentWeek;
		private Label lblCurrentWeek;
		private Label lblCurrentWeekDates;
		/// <summary>
		/// Created with no children and no bindings here. Whatever rows it shows must be added
		/// through this field after InitializeComponent.
		/// </summary>
		private StackLayout slCurrentWeekItems;
		private StackLayout slCurrentPayPeriod;
		private Label lblCurrentPayPeriod;
		/// <summary>
		/// Bound to ThisPeriodEndsInDays. Its EndAndExpand option takes the header row's leftover
		/// width, so the text sits at the right edge opposite the title.
		/// </summary>
		private Label lblEndInDays;
		private Label lblCurrentPeriodDates;
		/// <summary>
		/// Pink row with icon, count, text and chevron. Its visibility follows
		/// HasACurrentPayPeriodException, so it collapses when that value is false.
		/// </summary>
		private StackLayout currentMissedPunches;
		private Label currentMissedPunchCount;
		private Label currentMissedPunchText;
		/// <summary>
		/// Like slCurrentWeekItems, this is an empty vertical stack that receives its content only
		/// through this field.
		/// </summary>
		private StackLayout slCurrentPeriodItems;
		private StackLayout slTotalInCurrentPeriod;
		private Label lblTotalInCurrentPeriod;
		/// <summary>
		/// Has neither Text nor a binding set here. It shows nothing until code assigns its Text
		/// through this field.
		/// </summary>
		private Label lblTotalInCurrentPeriodAmount;
		private StackLayout slViewCurrentTimeCard;
		private Label lblViewCurrentTimeCard;
		private StackLayout slPreviousPayPeriod;
		private Label lblPreviousPayPeriod;
		private Label lblPreviousPeriodDates;
		private StackLayout previousMissedPunches;
		private Label previousMissedPunchCount;
		private Label previousMissedPunchText;
		private StackLayout slPreviousPeriodItems;
		private StackLayout slTotalInPreviousPeriod;
		private Label lblTotalInPreviousPeriod;
		/// <summary>
		/// The previous-period twin of lblTotalInCurrentPeriodAmount. It too starts with no text
		/// and no binding.
		/// </summary>
		private Label lblTotalInPreviousPeriodAmount;
		private StackLayout slViewPreviousTimeCard;
		private Label lblViewPreviousTimeCard;


		/// <summary>
		/// Satisfies ITapLock as a plain auto-property that starts false.
		/// </summary>
		public bool ProcessingTap { get; set; }

		/// <summary>
		/// Every field is null until this method runs, so it must run before any of them is
		/// touched. refreshView binds IsVisible to HasTimeCardSummary through InverseBoolConverter,
		/// while slTimeCard binds to the same path directly. As a result exactly one of the two
		/// shows: for example, false shows the retry/loading view and true shows the summary. The
		/// four Children.Add calls set the top-to-bottom order on screen. Both stacks sit inside
		/// one vertical ScrollView, so a long summary scrolls as a single page. BackButtonTitle is
		/// set to an empty string.
		/// </summary>
		private void InitializeComponent()
		{
			vwTimeCardSummary = this;
			AutomationId = "TimeCardSummary";
			ControlTemplate = GetResource<ControlTemplate>("MainPageTemplate");
			NavigationPage.SetBackButtonTitle(this, "");
			StyleId = "TimeCardSummary";

			var refreshView = new RetryLoadingView
			{
				AutomationId = "RefreshObj"
			};
			refreshView.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasTimeCardSummary", converter: InverseBoolConverter.Instance));
			refreshView.ErrorText = GetText("lblTimeCardSummaryRefreshError");
			refreshView.LoadingText = GetText("LoadingTimeCardSummary");
			refreshView.NoDataText = GetText("NoTimeCardSummaryRecords");
			refreshView.SetBinding(RetryLoadingView.RefreshObjectProperty, "RefreshObj");

			var slTimeCard = new StackLayout
			{
				AutomationId = "slTimeCard",
				Padding = new Thickness(10, 15, 10, 15),
				Orientation = StackOrientation.Vertical
			};
			slTimeCard.SetBinding(VisualElement.IsVisibleProperty, "HasTimeCardSummary");
			slTimeCard.Children.Add(BuildGuide());
			slTimeCard.Children.Add(BuildCurrentWeek());
			slTimeCard.Children.Add(BuildCurrentPayPeriod());
			slTimeCard.Children.Add(BuildPreviousPayPeriod());

			var slNoRecordsText = new StackLayout
			{
				AutomationId = "slNoRecordsText",
				Padding = new Thickness(5, 0, 5, 0),
				Orientation = StackOrientation.Vertical,
				Children = { refreshView, slTimeCard }
			};

			Content = new ScrollView
			{
				AutomationId = "svTimeCardSummary",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Orientation = ScrollOrientation.Vertical,
				BackgroundColor = AppConstants.ColorGray6,
				Content = slNoRecordsText
			};
		}

		/// <summary>
		/// Builds a 30-unit-high centered row holding a 15 by 15 clock icon beside a hint label. It
		/// also assigns slGuide and lblGuide.
		/// </summary>
		private View BuildGuide()
		{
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
			// Binds to HasPunch, so the whole guide row, icon included, hides when that value is
			// false.
			slGuide.SetBinding(VisualElement.IsVisibleProperty, "HasPunch");

			var imgIconClock = new SvgCachedImage
			{
				AutomationId = "imgIconClock",
				WidthRequest = 15,
				HeightRequest = 15,
				Source = GetImage("clock_blue.svg")
			};
			slGuide.Children.Add(imgIconClock);

			lblGuide = new Label
			{
				AutomationId = "lblGuide",
				VerticalTextAlignment = TextAlignment.Center,
				Style = GetResource<Style>("Blue2_Font16_Book"),
				Text = GetText("lblTimeCardSummaryGuideHint")
			};
			slGuide.Children.Add(lblGuide);

			return slGuide;
		}

		/// <summary>
		/// Builds the current-week section top to bottom: a title label, a gray 30-unit bar with
		/// the week's dates, and an empty white items stack. It returns the section root.
		/// </summary>
		private View BuildCurrentWeek()
		{
			slCurrentWeek = new StackLayout
			{
				AutomationId = "slCurrentWeek",
				Padding = new Thickness(0, 15, 0, 0),
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				Orientation = StackOrientation.Vertical
			};

			lblCurrentWeek = new Label
			{
				AutomationId = "lblCurrentWeek",
				Margin = new Thickness(0, 0, 0, 5),
				Style = GetResource<Style>("Gray2_Font20_Light"),
				Text = GetText("lblCurrentWeek")
			};
			slCurrentWeek.Children.Add(lblCurrentWeek);

			// The dates bar gets its fixed height and gray fill from this wrapper. The label
			// inside only centers its text.
			var slCurrentWeekDates = new StackLayout
			{
				AutomationId = "slCurrentWeekDates",
				HeightRequest = 30,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				BackgroundColor = AppConstants.ColorGray3
			};

			lblCurrentWeekDates = new Label
			{
				AutomationId = "lblCurrentWeekDates",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				Style = GetResource<Style>("White_Font12_Book"),
				TextColor = AppConstants.ColorWhite
			};
			// The week's date text comes only from ThisWeekDatesText, with no fallback text if the
			// path is missing.
			lblCurrentWeekDates.SetBinding(Label.TextProperty, "ThisWeekDatesText");
			slCurrentWeekDates.Children.Add(lblCurrentWeekDates);
			slCurrentWeek.Children.Add(slCurrentWeekDates);

			slCurrentWeekItems = new StackLayout
			{
				AutomationId = "slCurrentWeekItems",
				Padding = new Thickness(0, 10, 0, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical,
				BackgroundColor = AppConstants.ColorWhite
			};
			slCurrentWeek.Children.Add(slCurrentWeekItems);

			return slCurrentWeek;
		}

		/// <summary>
		/// Builds the current-pay-period section in this order: a header row, a dates bar, a
		/// missed-punch row, a separator, the items stack, a total row and a view button row.
		/// Reordering the Children.Add calls reorders them on screen, because the root is a
		/// vertical stack with zero spacing.
		/// </summary>
		private View BuildCurrentPayPeriod()
		{
			slCurrentPayPeriod = new StackLayout
			{
				AutomationId = "slCurrentPayPeriod",
				Padding = new Thickness(0, 25, 0, 0),
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				Orientation = StackOrientation.Vertical
			};

			// A horizontal header holds the title on the left and the days-left label pushed to
			// the right by lblEndInDays's EndAndExpand option.
			var slCurrentPayPeriodHeader = new StackLayout
			{
				AutomationId = "slCurrentPayPeriodHeader",
				Margin = new Thickness(0, 0, 0, 5),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal
			};

			lblCurrentPayPeriod = new Label
			{
				AutomationId = "lblCurrentPayPeriod",
				Style = GetResource<Style>("Gray2_Font20_Light"),
				Text = GetText("lblCurrentPayPeriod")
			};
			slCurrentPayPeriodHeader.Children.Add(lblCurrentPayPeriod);

			lblEndInDays = new Label
			{
				AutomationId = "lblEndInDays",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalTextAlignment = TextAlignment.End,
				Style = GetResource<Style>("Orange1_Font14_Default")
			};
			lblEndInDays.SetBinding(Label.TextProperty, "ThisPeriodEndsInDays");
			slCurrentPayPeriodHeader.Children.Add(lblEndInDays);
			slCurrentPayPeriod.Children.Add(slCurrentPayPeriodHeader);

			var slCurrentPeriodDates = new StackLayout
			{
				AutomationId = "slCurrentPeriodDates",
				HeightRequest = 30,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				BackgroundColor = AppConstants.ColorGray3
			};

			lblCurrentPeriodDates = new Label
			{
				AutomationId = "lblCurrentPeriodDates",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				Style = GetResource<Style>("White_Font12_Book"),
				TextColor = AppConstants.ColorWhite
			};
			// The path is spelled ThisPayperiodDatesText, with a lowercase p. It must match the
			// source property's name exactly for the binding to resolve.
			lblCurrentPeriodDates.SetBinding(Label.TextProperty, "ThisPayperiodDatesText");
			slCurrentPeriodDates.Children.Add(lblCurrentPeriodDates);
			slCurrentPayPeriod.Children.Add(slCurrentPeriodDates);

			// The 24-unit right padding keeps the chevron away from the edge. Unlike the other
			// containers, this row has no AutomationId.
			currentMissedPunches = new StackLayout
			{
				HeightRequest = 50,
				Padding = new Thickness(0, 0, 24, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal
			};
			currentMissedPunches.SetBinding(VisualElement.IsVisibleProperty, "HasACurrentPayPeriodException");
			// Setting the background after the binding has no effect on visibility. The two
			// properties are independent.
			currentMissedPunches.BackgroundColor = AppConstants.ColorPink1;

			var imgCurrentException = new SvgCachedImage
			{
				VerticalOptions = LayoutOptions.Center,
				Style = GetResource<Style>("ExceptionStyle"),
				Source = GetImage("exclamation_red.svg")
			};
			currentMissedPunches.Children.Add(imgCurrentException);

			// The font family is read from the resource "Default". GetResource casts it to string,
			// so a non-string resource under that key throws while the page is built.
			currentMissedPunchCount = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				TextColor = AppConstants.ColorGray2,
				FontFamily = GetResource<string>("Default"),
				FontSize = AppConstants.Font15
			};
			// The count label's text comes from CurrentPayPeriodExceptionCount. The fixed
			// "MissedPunches" text sits beside it.
			currentMissedPunchCount.SetBinding(Label.TextProperty, "CurrentPayPeriodExceptionCount");
			currentMissedPunches.Children.Add(currentMissedPunchCount);

			currentMissedPunchText = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				TextColor = AppConstants.ColorGray2,
				FontFamily = GetResource<string>("Default"),
				FontSize = AppConstants.Font15,
				Text = GetText("MissedPunches")
			};
			currentMissedPunches.Children.Add(currentMissedPunchText);

			// The chevron gets its image only from the Chevron_Right style, since no Source is set
			// here.
			var imgCurrentChevron = new SvgCachedImage
			{
				Style = GetResource<Style>("Chevron_Right")
			};
			currentMissedPunches.Children.Add(imgCurrentChevron);
			slCurrentPayPeriod.Children.Add(currentMissedPunches);

			var currentSeparator = new BoxView
			{
				Style = GetResource<Style>("Gray6_Separator")
			};
			slCurrentPayPeriod.Children.Add(currentSeparator);

			slCurrentPeriodItems = new StackLayout
			{
				AutomationId = "slCurrentPeriodItems",
				Padding = new Thickness(0, 10, 0, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical,
				BackgroundColor = AppConstants.ColorWhite
			};
			slCurrentPayPeriod.Children.Add(slCurrentPeriodItems);

			// lblTotalInCurrentPeriod uses EndAndExpand, so it absorbs the free width and pushes
			// itself and the amount label to the right end of this 50-unit row.
			slTotalInCurrentPeriod = new StackLayout
			{
				AutomationId = "slTotalInCurrentPeriod",
				HeightRequest = 50,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Orientation = StackOrientation.Horizontal,
				BackgroundColor = AppConstants.ColorWhite
			};

			lblTotalInCurrentPeriod = new Label
			{
				AutomationId = "lblTotalInCurrentPeriod",
				Margin = new Thickness(0, 0, 10, 0),
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.End,
				Style = GetResource<Style>("Gray2_Font14_Light"),
				Text = GetText("lblTotalHours")
			};
			slTotalInCurrentPeriod.Children.Add(lblTotalInCurrentPeriod);

			// The 20-unit right margin, added to the 10-unit margin on the caption, spaces the
			// amount away from both the caption and the edge.
			lblTotalInCurrentPeriodAmount = new Label
			{
				AutomationId = "lblTotalInCurrentPeriodAmount",
				Margin = new Thickness(0, 0, 20, 0),
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
				Style = GetResource<Style>("Gray2_Font18_Default")
			};
			slTotalInCurrentPeriod.Children.Add(lblTotalInCurrentPeriodAmount);
			slCurrentPayPeriod.Children.Add(slTotalInCurrentPeriod);

			// A blue 50-unit row with a centered white label. No gesture recognizer is attached in
			// this method.
			slViewCurrentTimeCard = new StackLayout
			{
				AutomationId = "slViewCurrentTimeCard",
				HeightRequest = 50,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Orientation = StackOrientation.Horizontal,
				BackgroundColor = AppConstants.ColorBlue2
			};

			lblViewCurrentTimeCard = new Label
			{
				AutomationId = "lblViewCurrentTimeCard",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Style = GetResource<Style>("White_Font14_Bold"),
				Text = GetText("lblViewTimeCard")
			};
			slViewCurrentTimeCard.Children.Add(lblViewCurrentTimeCard);
			slCurrentPayPeriod.Children.Add(slViewCurrentTimeCard);

			return slCurrentPayPeriod;
		}

		/// <summary>
		/// Mirrors BuildCurrentPayPeriod for the previous period, with two differences. The header
		/// is a single title label with no days-left counterpart. The bindings use
		/// LastPayperiodDatesText, HasAPreviousPayPeriodException and
		/// PreviousPayPeriodExceptionCount.
		/// </summary>
		private View BuildPreviousPayPeriod()
		{
			slPreviousPayPeriod = new StackLayout
			{
				AutomationId = "slPreviousPayPeriod",
				Padding = new Thickness(0, 25, 0, 0),
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				Orientation = StackOrientation.Vertical
			};

			lblPreviousPayPeriod = new Label
			{
				AutomationId = "lblPreviousPayPeriod",
				Margin = new Thickness(0, 0, 0, 5),
				HorizontalTextAlignment = TextAlignment.Start,
				Style = GetResource<Style>("Gray2_Font20_Light"),
				Text = GetText("lblPreviousPayPeriod")
			};
			slPreviousPayPeriod.Children.Add(lblPreviousPayPeriod);

			var slPreviousPayPeriodDates = new StackLayout
			{
				AutomationId = "slPreviousPayPeriodDates",
				HeightRequest = 30,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				BackgroundColor = AppConstants.ColorGray3
			};

			lblPreviousPeriodDates = new Label
			{
				AutomationId = "lblPreviousPeriodDates",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				Style = GetResource<Style>("White_Font12_Book"),
				TextColor = AppConstants.ColorWhite
			};
			lblPreviousPeriodDates.SetBinding(Label.TextProperty, "LastPayperiodDatesText");
			slPreviousPayPeriodDates.Children.Add(lblPreviousPeriodDates);
			slPreviousPayPeriod.Children.Add(slPreviousPayPeriodDates);

			previousMissedPunches = new StackLayout
			{
				HeightRequest = 50,
				Padding = new Thickness(0, 0, 24, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal
			};
			// Hides the previous period's missed-punch row whenever HasAPreviousPayPeriodException
			// is false.
			previousMissedPunches.SetBinding(VisualElement.IsVisibleProperty, "HasAPreviousPayPeriodException");
			previousMissedPunches.BackgroundColor = AppConstants.ColorPink1;

			var imgPreviousException = new SvgCachedImage
			{
				VerticalOptions = LayoutOptions.Center,
				Style = GetResource<Style>("ExceptionStyle"),
				Source = GetImage("exclamation_red.svg")
			};
			previousMissedPunches.Children.Add(imgPreviousException);

			previousMissedPunchCount = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				TextColor = AppConstants.ColorGray2,
				FontFamily = GetResource<string>("Default"),
				FontSize = AppConstants.Font15
			};
			previousMissedPunchCount.SetBinding(Label.TextProperty, "PreviousPayPeriodExceptionCount");
			previousMissedPunches.Children.Add(previousMissedPunchCount);

			// This label sets no FontFamily, so its font comes from the label's defaults.
			previousMissedPunchText = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				TextColor = AppConstants.ColorGray2,
				FontSize = AppConstants.Font15,
				Text = GetText("MissedPunches")
			};
			previousMissedPunches.Children.Add(previousMissedPunchText);

			var imgPreviousChevron = new SvgCachedImage
			{
				Style = GetResource<Style>("Chevron_Right")
			};
			previousMissedPunches.Children.Add(imgPreviousChevron);
			slPreviousPayPeriod.Children.Add(previousMissedPunches);

			var previousSeparator = new BoxView
			{
				Style = GetResource<Style>("Gray6_Separator")
			};
			slPreviousPayPeriod.Children.Add(previousSeparator);

			// An empty white stack, filled only through slPreviousPeriodItems.
			slPreviousPeriodItems = new StackLayout
			{
				AutomationId = "slPreviousPeriodItems",
				Padding = new Thickness(0, 10, 0, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical,
				BackgroundColor = AppConstants.ColorWhite
			};
			slPreviousPayPeriod.Children.Add(slPreviousPeriodItems);

			slTotalInPreviousPeriod = new StackLayout
			{
				AutomationId = "slTotalInPreviousPeriod",
				HeightRequest = 50,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Orientation = StackOrientation.Horizontal,
				BackgroundColor = AppConstants.ColorWhite
			};

			lblTotalInPreviousPeriod = new Label
			{
				AutomationId = "lblTotalInPreviousPeriod",
				Margin = new Thickness(0, 0, 10, 0),
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.End,
				Style = GetResource<Style>("Gray2_Font14_Light"),
				Text = GetText("lblTotalHours")
			};
			slTotalInPreviousPeriod.Children.Add(lblTotalInPreviousPeriod);

			lblTotalInPreviousPeriodAmount = new Label
			{
				AutomationId = "lblTotalInPreviousPeriodAmount",
				Margin = new Thickness(0, 0, 20, 0),
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
				Style = GetResource<Style>("Gray2_Font18_Default")
			};
			slTotalInPreviousPeriod.Children.Add(lblTotalInPreviousPeriodAmount);
			slPreviousPayPeriod.Children.Add(slTotalInPreviousPeriod);

			// Built the same way as slViewCurrentTimeCard and shares the lblViewTimeCard text key
			// with it.
			slViewPreviousTimeCard = new StackLayout
			{
				AutomationId = "slViewPreviousTimeCard",
				HeightRequest = 50,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Orientation = StackOrientation.Horizontal,
				BackgroundColor = AppConstants.ColorBlue2
			};

			lblViewPreviousTimeCard = new Label
			{
				AutomationId = "lblViewPreviousTimeCard",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Style = GetResource<Style>("White_Font14_Bold"),
				Text = GetText("lblViewTimeCard")
			};
			slViewPreviousTimeCard.Children.Add(lblViewPreviousTimeCard);
			slPreviousPayPeriod.Children.Add(slViewPreviousTimeCard);

			return slPreviousPayPeriod;
		}

		/// <summary>
		/// Indexes Application.Current.Resources directly. A missing key throws from the dictionary
		/// indexer, and a value of another type throws on the cast. Application.Current must
		/// already exist when the page is built. The value is captured once, so later changes to
		/// the resource do not reach controls already built.
		/// </summary>
		private static T GetResource<T>(string key)
		{
			return (T)Application.Current.Resources[key];
		}

		/// <summary>
		/// Calls StringResourceExtension directly through IMarkupExtension with a null service
		/// provider, then casts the result to string. The text is fixed when the page is built
		/// rather than bound, so it does not follow later changes.
		/// </summary>
		private static string GetText(string key)
		{
			return (string)((IMarkupExtension)new StringResourceExtension { Text = key }).ProvideValue(null);
		}

		/// <summary>
		/// Resolves an image name through ImageResourceExtension the same way, with a null service
		/// provider, and casts the result to ImageSource for use as a Source value.
		/// </summary>
		private static ImageSource GetImage(string source)
		{
			return (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);
		}
	}
}
