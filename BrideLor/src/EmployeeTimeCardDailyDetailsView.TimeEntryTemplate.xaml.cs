/*
 * Builds the visual tree for one time entry row: a bordered frame around a vertical stack with a
 * header row (department and total), then an earning line and a labor code line. Each text and
 * visibility value is bound to a property of the row's binding context. Tapping the stack sends
 * the whole entry to an edit command on a named parent view. Styles, the converter and that view
 * are found by walking parentValues in order, and styles and the converter fall back to
 * application resources.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrideLor
{
	public partial class EmployeeTimeCardDailyDetailsView : ContentPage, ITapLock
	{
		private sealed partial class TimeEntryTemplate
		{
			internal object LoadDataTemplate()
			{
				var __mark = new Frame {
					Margin = new Thickness (0.0, 10.0, 0.0, 10.0),
					Padding = new Thickness (1.0),
					CornerRadius = 3f,
					OutlineColor = AppConstants.ColorGray5,
					HasShadow = false
				};
				// Gives each generated frame its own name scope, separate from the scopes that
				// FindByName searches through parentValues.
				NameScope.SetNameScope (__mark, new NameScope ());

				var stacklayout = new StackLayout {
					Padding = new Thickness (10.0),
					Spacing = 0.0,
					Orientation = StackOrientation.Vertical,
					BackgroundColor = AppConstants.ColorGray6
				};

				var tap = new TapGestureRecognizer ();
				// The named view is the binding source, so the command path reads that view's
				// BindingContext rather than the row's. FindByName throws if no parent scope holds
				// that name.
				tap.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.EditHoursCommand", source: FindByName ("vwEmployeeTimeCardDailyDetails")));
				// The "." path passes the row's binding context itself, the time entry, as the
				// command parameter.
				tap.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));
				stacklayout.GestureRecognizers.Add (tap);

				var stacklayout2 = new StackLayout {
					Padding = new Thickness (0.0),
					Spacing = 5.0,
					Orientation = StackOrientation.Horizontal
				};

				var departmentLabel = new Label {
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					VerticalTextAlignment = TextAlignment.Center,
					Style = (Style)FindResource ("DarkGrayBook"),
					FontSize = AppConstants.Font16
				};
				departmentLabel.SetBinding (Label.TextProperty, new Binding ("DisplayDepartment"));
				stacklayout2.Children.Add (departmentLabel);

				var totalLabel = new Label {
					MinimumWidthRequest = 50.0,
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalTextAlignment = TextAlignment.End,
					VerticalTextAlignment = TextAlignment.Center,
					Style = (Style)FindResource ("PunchText"),
					FontSize = AppConstants.Font20
				};
				// The "#0.00" format gives two decimals and at least one integer digit, so 7.5
				// shows as 7.50 and .25 as 0.25. NoWrap keeps the total on a single line beside
				// the department.
				totalLabel.SetBinding (Label.TextProperty, new Binding ("Total", stringFormat: "{0:#0.00}"));
				totalLabel.LineBreakMode = LineBreakMode.NoWrap;
				stacklayout2.Children.Add (totalLabel);
				stacklayout.Children.Add (stacklayout2);

				var earningLabel = new Label {
					Margin = new Thickness (0.0, 5.0, 0.0, 0.0),
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalTextAlignment = TextAlignment.Start,
					VerticalTextAlignment = TextAlignment.Center,
					Style = (Style)FindResource ("PunchText"),
					FontSize = AppConstants.Font14
				};
				earningLabel.SetBinding (Label.TextProperty, new Binding ("DisplayEarning"));
				stacklayout.Children.Add (earningLabel);

				var laborCodesLabel = new Label {
					Margin = new Thickness (0.0, 5.0, 0.0, 0.0),
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					VerticalTextAlignment = TextAlignment.Center
				};
				// The converter inverts HasNoLaborCodes, so this line is shown only when the entry
				// has labor codes.
				laborCodesLabel.SetBinding (VisualElement.IsVisibleProperty, new Binding ("HasNoLaborCodes", converter: (IValueConverter)FindResource ("InverseBool")));
				laborCodesLabel.Style = (Style)FindResource ("LightGrayBook");
				laborCodesLabel.FontSize = AppConstants.Font14;
				laborCodesLabel.SetBinding (Label.TextProperty, new Binding ("LaborCodes"));
				stacklayout.Children.Add (laborCodesLabel);

				__mark.Content = stacklayout;
				return __mark;
			}

			object FindByName (string name)
			{
				// Returns the first match in parentValues order. Values that are not bindable, or
				// that have no name scope, are skipped.
				foreach (var value in parentValues) {
					var bindable = value as BindableObject;
					var found = bindable == null ? null : NameScope.GetNameScope (bindable)?.FindByName (name);
					if (found != null)
						return found;
				}
				throw new InvalidOperationException ($"Can not find the object referenced by `{name}`");
			}

			object FindResource (string key)
			{
				object resource;
				// Resources of earlier parent elements take precedence over later ones and over
				// the application's. A missing key throws instead of returning null.
				foreach (var value in parentValues) {
					var element = value as VisualElement;
					if (element != null && element.Resources != null && element.Resources.TryGetValue (key, out resource))
						return resource;
				}
				if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue (key, out resource))
					return resource;
				throw new InvalidOperationException ($"StaticResource not found for key {key}");
			}
		}
	}
}
