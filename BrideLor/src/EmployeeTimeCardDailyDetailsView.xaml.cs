/*
 * Builds the row template for a list of time-card exceptions. Each row shows a severity icon and
 * the exception text, then an action label, then a one-unit gray separator. Tapping the row runs
 * the page view model's ViewExceptionCommand with the row's item. The action label is hidden or
 * shown by the view model's IsLocked flag.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class EmployeeTimeCardDailyDetailsView : ContentPage, ITapLock
    {
		/// <summary>
		/// The factory lambda runs once per displayed item, so each row gets its own new view tree
		/// and gesture recognizer.
		/// </summary>
		DataTemplate LoadExceptionTemplate()
		{
			return new DataTemplate(() =>
			{
				var dataTemplate = new StackLayout
				{
					Padding = 0,
					Spacing = 0,
					Orientation = StackOrientation.Vertical
				};

				var tappableContainer = new StackLayout
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Orientation = StackOrientation.Horizontal
				};
				var tapGesture = new TapGestureRecognizer();
				// The source is the named page element, so the command resolves against the page's
				// binding context instead of the row item's context.
				tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ViewExceptionCommand", source: vwEmployeeTimeCardDailyDetails));
				// The "." path passes the row's whole item as the command parameter, so the
				// command knows which exception was tapped.
				tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				tappableContainer.GestureRecognizers.Add(tapGesture);

				var nonSelectableContainer = new StackLayout
				{
					Padding = 0,
					Spacing = 0,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Orientation = StackOrientation.Vertical
				};

				var exceptionContainer = new StackLayout
				{
					Padding = new Thickness(10, 15, 10, 0),
					Spacing = 0,
					HorizontalOptions = LayoutOptions.Start,
					Orientation = StackOrientation.Horizontal
				};

				var exceptionImage = new SvgCachedImage
				{
					WidthRequest = 15,
					HeightRequest = 15,
					Margin = new Thickness(5, 0, 15, 1),
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Start
				};

				// Two triggers share the IsCritical binding, and each sets the image source for
				// one value. If IsCritical matches neither trigger, no source is set here.
				var trigger = new DataTrigger(typeof(SvgCachedImage))
				{
					Binding = new Binding("IsCritical"),
					Value = "false"
				};
				trigger.Setters.Add(new Setter
				{
					Property = CachedImage.SourceProperty,
					Value = ((IMarkupExtension)new ImageResourceExtension {Source = "warning_yellow.svg"}).ProvideValue(null)
				});
				exceptionImage.Triggers.Add(trigger);

				var trigger2 = new DataTrigger(typeof(SvgCachedImage))
				{
					Binding = new Binding("IsCritical"),
					Value = "true"
				};
				trigger2.Setters.Add(new Setter
				{
					Property = CachedImage.SourceProperty,
					Value = ((IMarkupExtension)new ImageResourceExtension { Source = "exclamation_red.svg" }).ProvideValue(null)
				});
				exceptionImage.Triggers.Add(trigger2);

				exceptionContainer.Children.Add(exceptionImage);

				var exceptionLabel = new Label
				{
					Margin = new Thickness(0, 1, 0, 15),
					HorizontalOptions = LayoutOptions.Start,
					HorizontalTextAlignment = TextAlignment.Start,
					Style = (Style)Application.Current.Resources["DarkGrayBook"],
					FontSize = AppConstants.Font16
				};
				// Relative paths such as this one bind to the row item, unlike the page-sourced
				// bindings.
				exceptionLabel.SetBinding(Label.TextProperty, "Exception");
				exceptionContainer.Children.Add(exceptionLabel);

				nonSelectableContainer.Children.Add(exceptionContainer);

				var timeCardMissedPunchButtonLayout = new StackLayout
				{
					Margin = new Thickness(20, 0, 200, 0),
					Padding = new Thickness(0, 0, 0, 15)
				};
				// Visibility follows the page view model's IsLocked through the page's InverseBool
				// converter. The item's own properties do not control it.
				timeCardMissedPunchButtonLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsLocked", source: vwEmployeeTimeCardDailyDetails, converter: (Resources["InverseBool"] as IValueConverter)));
				// This element is a styled Label and has no recognizer of its own. Only the
				// container above carries one.
				var missedPunchButton = new Label
				{
					Margin = new Thickness(25, 0, 10, 0),
					HorizontalOptions = LayoutOptions.StartAndExpand,
					Style = (Style)Application.Current.Resources["NavigationLink"]
				};

				missedPunchButton.SetBinding(Label.TextProperty, new Binding("MissedPunchActionText"));
				timeCardMissedPunchButtonLayout.Children.Add(missedPunchButton);
				nonSelectableContainer.Children.Add(timeCardMissedPunchButtonLayout);

				tappableContainer.Children.Add(nonSelectableContainer);
				dataTemplate.Children.Add(tappableContainer);

                // The separator is added outside the tappable container, so it closes every row
                // but is not part of the tap area.
                var lineSeperatorBox = new BoxView
				{
					HeightRequest = 1,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Color = AppConstants.ColorGray6
				};
				dataTemplate.Children.Add(lineSeperatorBox);
				return dataTemplate;
			});
		}
    }
}
