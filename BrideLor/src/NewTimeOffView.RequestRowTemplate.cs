/*
 * Builds, in code, the row view for time-off requests on NewTimeOffView. The row is a three-column
 * grid: a status icon, a stack of text lines about the request, and a navigation chevron. Every
 * value in it is bound to the row's item. The tap command is instead bound through a named element
 * found with FindByName. Styles come from FindResource, and strings and images come from markup
 * extensions that ProvideValue evaluates. Both lookups walk parentValues in order before they fall
 * back or give up.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	public partial class NewTimeOffView : ContentPage, ITapLock
	{
		#region Load Native Xaml

		private sealed partial class RequestRowTemplate
		{
			/// <summary>
			/// Each call builds a new, independent grid, so every row gets its own controls and its
			/// own gesture recognizer.
			/// </summary>
			internal object LoadDataTemplate()
			{
				#region Build the view with code
				var tapGesture = new TapGestureRecognizer();
				// The command is read from the named page element's BindingContext rather than
				// from the row item, so all rows share one command on the page's model.
				tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.TORTappedCommand", source: FindByName("vwNewTimeOffView")));
				// The "." path passes the row's own item as the command parameter, so the shared
				// command knows which request was tapped.
				tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

				// The star widths split the space 15:70:15, so a 400-unit-wide row gives columns
				// of 60, 280 and 60.
				var grid = new Grid
				{
					BackgroundColor = AppConstants.ColorWhite,
					ColumnSpacing = 0,
					RowSpacing = 0,
					GestureRecognizers = { tapGesture },
					RowDefinitions =
					{
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto },
					},
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) },
						new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) },
						new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) },
					},
				};

				// The label starts hidden. It becomes visible only when the trigger below matches.
				var noRequestsLabel = new Label
				{
					HorizontalTextAlignment = TextAlignment.Center,
					IsVisible = false,
					Style = (Style)FindResource("Gray3_Font14_Light"),
					Text = (string)ProvideValue(new StringResourceExtension { Text = "NoManageTimeOffRequests" }),
					Triggers =
					{
						new DataTrigger(typeof(Label))
						{
							// The trigger compares the converter's result with the string "True",
							// so the label shows only when TimeOffRequests is judged empty.
							Binding = new Binding("TimeOffRequests", converter: IsEmptyConverter.Instance),
							Value = "True",
							Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } },
						},
					},
				};
				Grid.SetRow(noRequestsLabel, 0);
				Grid.SetColumn(noRequestsLabel, 0);
				// The span of 2 stretches the message across the icon column and the text column.
				Grid.SetColumnSpan(noRequestsLabel, 2);
				grid.Children.Add(noRequestsLabel);

				// Without a matching trigger, the image keeps its 10x10 size and gets no source.
				var statusImage = new SvgCachedImage
				{
					AutomationId = "TimeOffStatus",
					WidthRequest = 10,
					HeightRequest = 10,
					Margin = new Thickness(20, 0, 0, 0),
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					BackgroundColor = Color.White,
					Triggers =
					{
						new DataTrigger(typeof(SvgCachedImage))
						{
							// Each trigger matches the exact status string. PENDING and REQUEST
							// PENDING share the gray ellipsis, APPROVED uses a 17x13 check, and
							// DENIED uses an 18x18 icon.
							Binding = new Binding("TimeOffStatus"),
							Value = "PENDING",
							Setters =
							{
								new Setter { Property = VisualElement.HeightRequestProperty, Value = 10d },
								new Setter { Property = VisualElement.WidthRequestProperty, Value = 17d },
								new Setter { Property = CachedImage.SourceProperty, Value = ProvideValue(new ImageResourceExtension { Source = "ellipsis_gray.svg" }) },
							},
						},
						new DataTrigger(typeof(SvgCachedImage))
						{
							Binding = new Binding("TimeOffStatus"),
							Value = "REQUEST PENDING",
							Setters =
							{
								new Setter { Property = VisualElement.HeightRequestProperty, Value = 10d },
								new Setter { Property = VisualElement.WidthRequestProperty, Value = 17d },
								new Setter { Property = CachedImage.SourceProperty, Value = ProvideValue(new ImageResourceExtension { Source = "ellipsis_gray.svg" }) },
							},
						},
						new DataTrigger(typeof(SvgCachedImage))
						{
							Binding = new Binding("TimeOffStatus"),
							Value = "APPROVED",
							Setters =
							{
								new Setter { Property = VisualElement.HeightRequestProperty, Value = 13d },
								new Setter { Property = VisualElement.WidthRequestProperty, Value = 17d },
								new Setter { Property = CachedImage.SourceProperty, Value = ProvideValue(new ImageResourceExtension { Source = "check_green.svg" }) },
							},
						},
						new DataTrigger(typeof(SvgCachedImage))
						{
							Binding = new Binding("TimeOffStatus"),
							Value = "DENIED",
							Setters =
							{
								new Setter { Property = VisualElement.HeightRequestProperty, Value = 18d },
								new Setter { Property = VisualElement.WidthRequestProperty, Value = 18d },
								new Setter { Property = CachedImage.SourceProperty, Value = ProvideValue(new ImageResourceExtension { Source = "denied.svg" }) },
							},
						},
					},
				};
				// The icon sits in row 1, level with the date line in the middle column.
				Grid.SetRow(statusImage, 1);
				Grid.SetColumn(statusImage, 0);
				grid.Children.Add(statusImage);

				var benefitCodeSpan = new Span { Style = (Style)FindResource("Gray3_Font14_Light_Span") };
				// Both span bindings resolve against the row item, which the spans receive through
				// the label's FormattedText.
				benefitCodeSpan.SetBinding(Span.TextProperty, "TimeOffBenefitCodeUpperCased");
				var hoursTakenSpan = new Span { Style = (Style)FindResource("Gray2_Font14_Default_Span") };
				hoursTakenSpan.SetBinding(Span.TextProperty, "HoursTakenAsFormattedDecimal");

				// The spans render as the benefit code, a gray "  |  " divider, the hours, then
				// the localized total-hours text.
				var hoursLabel = new Label
				{
					Margin = new Thickness(0, 13, 0, 0),
					VerticalTextAlignment = TextAlignment.Center,
					AutomationId = "AccHours",
					BackgroundColor = Color.White,
					FormattedText = new FormattedString
					{
						Spans =
						{
							benefitCodeSpan,
							new Span
							{
								Style = (Style)FindResource("Gray5_Font14_Light_Span"),
								Text = "  |  ",
							},
							hoursTakenSpan,
							new Span
							{
								Style = (Style)FindResource("Gray2_Font14_Default_Span"),
								Text = (string)ProvideValue(new StringResourceExtension { Text = "lblTotalHours" }),
							},
						},
					},
				};
				Grid.SetRow(hoursLabel, 0);
				Grid.SetColumn(hoursLabel, 1);
				grid.Children.Add(hoursLabel);

				var dateLabel = new Label
				{
					Margin = new Thickness(0, 5, 0, 0),
					VerticalTextAlignment = TextAlignment.Center,
					Style = (Style)FindResource("Gray2_Font16_Light"),
					BackgroundColor = Color.White,
					AutomationId = "TimeOffDate",
				};
				Grid.SetRow(dateLabel, 1);
				Grid.SetColumn(dateLabel, 1);
				// The date text is bound straight to a preformatted property, so no converter or
				// format string is applied here.
				dateLabel.SetBinding(Label.TextProperty, "NewTimeOffShortDateFormatted");
				grid.Children.Add(dateLabel);

				var statusSpan = new Span();
				statusSpan.SetBinding(Span.TextProperty, "TimeOffStatusSentenceCased");

				// The status colour comes from the four triggers below. Any other status keeps the
				// colour from the Gray2_Font14_Light style.
				var statusLabel = new Label
				{
					Margin = new Thickness(0, 5, 0, 10),
					VerticalTextAlignment = TextAlignment.Center,
					Style = (Style)FindResource("Gray2_Font14_Light"),
					AutomationId = "TimeOffStatus",
					BackgroundColor = Color.White,
					Triggers =
					{
						new DataTrigger(typeof(Label))
						{
							// PENDING and REQUEST PENDING both map to gray, DENIED to red and
							// APPROVED to green.
							Binding = new Binding("TimeOffStatus"),
							Value = "PENDING",
							Setters = { new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 } },
						},
						new DataTrigger(typeof(Label))
						{
							Binding = new Binding("TimeOffStatus"),
							Value = "REQUEST PENDING",
							Setters = { new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 } },
						},
						new DataTrigger(typeof(Label))
						{
							Binding = new Binding("TimeOffStatus"),
							Value = "DENIED",
							Setters = { new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorRed2 } },
						},
						new DataTrigger(typeof(Label))
						{
							Binding = new Binding("TimeOffStatus"),
							Value = "APPROVED",
							Setters = { new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGreen2 } },
						},
					},
					FormattedText = new FormattedString
					{
						Spans = { statusSpan },
					},
				};
				// Row 2 holds the status under the date. Its bottom margin of 10 spaces it from
				// the separator.
				Grid.SetRow(statusLabel, 2);
				Grid.SetColumn(statusLabel, 1);
				grid.Children.Add(statusLabel);

				var chevronImage = new SvgCachedImage
				{
					AutomationId = "NavigateChevron",
					WidthRequest = 18,
					HeightRequest = 13,
					Margin = new Thickness(0, 0, 20, 0),
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Center,
					BackgroundColor = Color.White,
					Source = (ImageSource)ProvideValue(new ImageResourceExtension { Source = "chevron_right.svg" }),
				};
				Grid.SetRow(chevronImage, 1);
				Grid.SetColumn(chevronImage, 2);
				grid.Children.Add(chevronImage);

				var separator = new BoxView
				{
					Margin = new Thickness(0, 0, 0, 0),
					Style = (Style)FindResource("Gray6_Separator"),
				};
				// The separator fills row 3 across all three columns. With no column set, it
				// starts at column 0.
				Grid.SetRow(separator, 3);
				Grid.SetColumnSpan(separator, 3);
				grid.Children.Add(separator);
				#endregion

				return grid;
			}

			/// <summary>
			/// Returns the value from the first entry in parentValues whose Resources holds the
			/// key, so closer resources win over later ones.
			/// </summary>
			object FindResource(string key)
			{
				foreach (var parent in parentValues)
				{
					if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
					{
						return value;
					}
				}
				// If no parent has the key, the application dictionary is used. Its indexer throws
				// KeyNotFoundException when the key is absent.
				return Application.Current.Resources[key];
			}

			/// <summary>
			/// Returns the first non-null match from the name scopes of the entries in
			/// parentValues, or null when none defines the name.
			/// </summary>
			object FindByName(string name)
			{
				foreach (var parent in parentValues)
				{
					var bindable = parent as BindableObject;
					// Entries that are not BindableObjects, or that have no name scope, yield null
					// and are skipped.
					var scope = bindable == null ? null : NameScope.GetNameScope(bindable);
					var found = scope?.FindByName(name);
					if (found != null)
					{
						return found;
					}
				}
				return null;
			}

			/// <summary>
			/// The extension runs with a null service provider, so only extensions that need no
			/// services can be used here.
			/// </summary>
			static object ProvideValue(IMarkupExtension extension)
			{
				return extension.ProvideValue(null);
			}
		}

		#endregion
	}
}
