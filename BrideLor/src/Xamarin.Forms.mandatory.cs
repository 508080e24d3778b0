/*
 * Builds the content of an earning-code row: a label bound to EarningCodeDescription and a label
 * bound to TotalString sit side by side above a full-width separator. Each element's style is
 * looked up by key through FindStyle, which searches this view's resource chain before the
 * application resources.
 */
using Xamarin.Forms;

namespace BrideLor {
	public partial class ManageEmployeeTimeCardView : ContentView, ITapLock {
		private object CreateEarningCodeTemplateContent () {
			var grid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				ColumnSpacing = 0d,
				RowSpacing = 0d,
			};
			// Star widths of 75 and 25 split the row width three to one between the description
			// and the total.
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (75, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (25, GridUnitType.Star) });
			// The fixed 48-unit first row holds both labels, while the Auto second row takes only
			// the separator's height.
			grid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (48) });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });

			var earningCode = new Label {
				Margin = new Thickness (20, 0, 10, 0),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				HorizontalTextAlignment = TextAlignment.Start,
			};
			Grid.SetRow (earningCode, 0);
			Grid.SetColumn (earningCode, 0);
			earningCode.Style = FindStyle ("DarkFontTCDetails");
			earningCode.SetBinding (Label.TextProperty, "EarningCodeDescription");
			grid.Children.Add (earningCode);

			var earningCodeTotal = new Label {
				Margin = new Thickness (0, 0, 20, 0),
				HorizontalOptions = LayoutOptions.EndAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
			};
			Grid.SetRow (earningCodeTotal, 0);
			Grid.SetColumn (earningCodeTotal, 1);
			earningCodeTotal.Style = FindStyle ("DarkFontTCHours");
			earningCodeTotal.SetBinding (Label.TextProperty, "TotalString");
			grid.Children.Add (earningCodeTotal);

			var separator = new BoxView ();
			Grid.SetRow (separator, 1);
			// Spanning both columns makes the separator run the full width of the cell.
			Grid.SetColumnSpan (separator, 2);
			separator.Style = FindStyle ("Gray6_Separator");
			grid.Children.Add (separator);

			return grid;
		}

		private Style FindStyle (string key) {
			// Walks from this view up through Parent, so the nearest ancestor defining the key
			// wins; before the view is parented, only its own resources are searched.
			for (Element element = this; element != null; element = element.Parent) {
				var visual = element as VisualElement;
				object value;
				if (visual != null && visual.Resources != null && visual.Resources.TryGetValue (key, out value))
					return (Style)value;
			}
			object appValue;
			// Falls back to application resources and returns null when no level has the key; a
			// non-Style value stored under the key throws on the cast.
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out appValue))
				return (Style)appValue;
			return null;
		}
	}
}
