/*
 * Builds, in code, the view for one missed punch request row on the time card details page. The
 * row is a vertical stack with a header (red icon and localized title), a bound punch time, a
 * "View" link and a one-pixel divider. Tapping anywhere on the row runs the page's view command
 * for that row's item. Styles and the converter come from FindStaticResource, which searches page
 * resources first and then application resources.
 */
namespace BrideLor
{
	using FFImageLoading.Svg.Forms;
	using BrideLor.Helpers;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	public partial class EmployeeTimeCardDailyDetailsView : global::Xamarin.Forms.ContentPage, ITapLock
	{
		/// <summary>
		/// Each call creates a new, separate view tree and hands back its root StackLayout typed as
		/// object.
		/// </summary>
		object LoadMissedPunchRequestTemplate()
		{
			var __r_root = new StackLayout
			{
				Padding = new Thickness(0.0),
				Spacing = 0.0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical
			};

			var rowTap = new TapGestureRecognizer();
			// The binding source is the page itself, so the path reaches the command through the
			// page's BindingContext rather than through the row item, which is this view's own
			// BindingContext.
			rowTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ViewPunchRequestCommand", source: this));
			// The path "." binds to the row item itself, so the tapped item becomes the command
			// parameter.
			rowTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			__r_root.GestureRecognizers.Add(rowTap);

			var header = new StackLayout
			{
				Padding = new Thickness(10.0, 15.0, 10.0, 10.0),
				Spacing = 0.0,
				HorizontalOptions = LayoutOptions.Start,
				Orientation = StackOrientation.Horizontal
			};

			var _Item0 = new SvgCachedImage();
			_Item0.WidthRequest = 15;
			_Item0.HeightRequest = 15;
			_Item0.Margin = new Thickness(5.0, 0.0, 15.0, 1.0);
			_Item0.HorizontalOptions = LayoutOptions.Start;
			_Item0.VerticalOptions = LayoutOptions.Start;
			// ProvideValue is given a null service provider.
			_Item0.Source = ((IMarkupExtension)new ImageResourceExtension { Source = "exclamation_red.svg" }).ProvideValue(null) as ImageSource;
			header.Children.Add(_Item0);

			var _Item1 = new Label
			{
				Margin = new Thickness(0.0, 1.0, 0.0, 0.0),
				HorizontalOptions = LayoutOptions.Start,
				HorizontalTextAlignment = TextAlignment.Start,
				Style = FindStaticResource("DarkGrayBook") as Style,
				FontSize = AppConstants.Font16,
				Text = ((IMarkupExtension)new StringResourceExtension { Text = "MissedPunchRequest" }).ProvideValue(null) as string
			};
			header.Children.Add(_Item1);
			__r_root.Children.Add(header);

			var _Item2 = new Label
			{
				Margin = new Thickness(45.0, 5.0, 10.0, 15.0),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Style = FindStaticResource("DarkFontTCDetails") as Style
			};
			// This binding has no source, so it resolves against the row item.
			_Item2.SetBinding(Label.TextProperty, new Binding("FormattedPunchTime"));
			__r_root.Children.Add(_Item2);

			var _Item3 = new StackLayout
			{
				Margin = new Thickness(20.0, 0.0, 200.0, 0.0),
				Padding = new Thickness(0.0, 0.0, 0.0, 15.0)
			};
			// Visibility follows the page's IsLocked flag through the InverseBool converter, so
			// the "View" link shows while the page is unlocked and hides while it is locked.
			_Item3.SetBinding(
				VisualElement.IsVisibleProperty,
				new Binding("BindingContext.IsLocked", converter: FindStaticResource("InverseBool") as IValueConverter, source: this));

			var _Item4 = new Label
			{
				Margin = new Thickness(25.0, 0.0, 10.0, 0.0),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Style = FindStaticResource("NavigationLink") as Style,
				Text = ((IMarkupExtension)new StringResourceExtension { Text = "View" }).ProvideValue(null) as string
			};
			_Item3.Children.Add(_Item4);
			__r_root.Children.Add(_Item3);

			var _Item5 = new BoxView
			{
				HeightRequest = 1.0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Color = AppConstants.ColorGray6
			};
			__r_root.Children.Add(_Item5);
			return __r_root;
		}

		object FindStaticResource(string key)
		{
			object value;
			// Page resources are checked first, so a page key hides an application key with the
			// same name.
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			// When neither dictionary has the key, the result is null, and the callers' "as" casts
			// then produce a null style or converter.
			return null;
		}
	}
}
