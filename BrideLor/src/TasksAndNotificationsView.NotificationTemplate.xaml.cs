/*
 * Builds, in code, the list cell for one notification: a two-column grid whose left column stacks
 * a day label and a time label above a message, whose right column holds a chevron image, and
 * whose thin second row is a divider. Each label binds to a property of the cell's binding
 * context, so one template serves every item. Text styles come from FindStyle, which checks the
 * page's resources through root before the application's, so root must be set before
 * LoadDataTemplate runs for page styles to apply.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;

namespace BrideLor
{
	public partial class TasksAndNotificationsView : ContentPage
	{
		sealed class NotificationCellTemplate
		{
			internal object[] parentValues;
			internal TasksAndNotificationsView root;

			internal object LoadDataTemplate()
			{
				var grid1 = new Grid();
				// Star widths are relative, so the content column gets 80 of every 100 units of
				// width and the chevron column gets 20.
				grid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80, GridUnitType.Star) });
				grid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
				grid1.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
				// This fixed one-unit row holds the divider below the content.
				grid1.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

				var label1 = new Label
				{
					AutomationId = "DisplayDayFormatted",
					Margin = new Thickness(0, 10, 0, 0),
					FontAttributes = FontAttributes.Bold,
					Style = FindStyle("Gray2_Font13_Default")
				};
				label1.SetBinding(Label.TextProperty, "DisplayDayFormatted");

				var label2 = new Label
				{
					AutomationId = "DisplayDateTime",
					Margin = new Thickness(0, 10, 0, 0),
					Style = FindStyle("Gray3_Font13_Light")
				};
				label2.SetBinding(Label.TextProperty, "DisplayDateTime");

				var stackLayout1 = new StackLayout
				{
					Spacing = 5,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					Orientation = StackOrientation.Horizontal,
					Children =
					{
						label1,
						label2
					}
				};

				var label3 = new Label
				{
					AutomationId = "Message",
					Margin = new Thickness(0, 5, 0, 5),
					Style = FindStyle("Gray2_Font16_Light")
				};
				label3.SetBinding(Label.TextProperty, "Message");

				var stackLayout2 = new StackLayout
				{
					Margin = new Thickness(19, 0, 0, 0),
					Orientation = StackOrientation.Vertical,
					Children =
					{
						stackLayout1,
						label3
					}
				};
				Grid.SetRow(stackLayout2, 0);
				Grid.SetColumn(stackLayout2, 0);
				grid1.Children.Add(stackLayout2);

				var svgCachedImage1 = new SvgCachedImage
				{
					StyleId = "imgChevronNotifications",
					AutomationId = "imgChevronNotifications",
					WidthRequest = 9,
					HeightRequest = 15,
					Margin = new Thickness(0, 0, 15, 0),
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				Grid.SetRow(svgCachedImage1, 0);
				Grid.SetColumn(svgCachedImage1, 1);
				svgCachedImage1.Source = (ImageSource)new ImageResourceExtension { Source = "chevron_right.svg" }.ProvideValue(null);
				grid1.Children.Add(svgCachedImage1);

				var boxView1 = new BoxView
				{
					HeightRequest = 1,
					Color = AppConstants.ColorGray6
				};
				Grid.SetRow(boxView1, 1);
				// Spanning both columns stretches the divider across the full cell width.
				Grid.SetColumnSpan(boxView1, 2);
				grid1.Children.Add(boxView1);

				var viewCell1 = new ViewCell { View = grid1 };

				// A name scope on the cell lets the chevron be found by name within that cell.
				var nameScope = new Xamarin.Forms.Internals.NameScope();
				Xamarin.Forms.Internals.NameScope.SetNameScope(viewCell1, nameScope);
				((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("imgChevronNotifications", svgCachedImage1);
				return viewCell1;
			}

			Style FindStyle(string key)
			{
				object value;
				// Page resources win over application resources for the same key. A key missing
				// from both gives null, which leaves the label with no explicit style. A value
				// under the key that is not a Style makes the cast throw.
				if (root != null && root.Resources.TryGetValue(key, out value))
					return (Style)value;
				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
					return (Style)value;
				return null;
			}
		}
	}
}
