/*
 * Builds the list cell for one time-off request: a ViewCell holding a vertical stack of a status
 * label, a date label, an hours label and a thin gray separator. Each label binds to a property of
 * the row's binding context. The status label binds TimeOffStatus twice so that triggers can color
 * its text by status. Styles, the converter and colors are all resolved through
 * FindStaticResource, so every key they use must exist somewhere or building the cell throws.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrideLor
{
	public partial class TimeOffView : ContentPage, global::BrideLor.Interfaces.IPullToRefreshHandler, global::BrideLor.ITapLock
	{
		private sealed partial class RequestRowTemplate
		{
			internal object LoadDataTemplate()
			{
				var viewCell = new ViewCell();
				var stackLayout = new StackLayout();
				var timeOffStatusLabel = new CustomLabel();
				var dateLabel = new Label();
				var hoursLabel = new Label();
				var separatorContainer = new ContentView();
				var separator = new ContentView();

				// The cell gets its own name scope so that each row's labels can be found by name.
				// StyleId is set only when it is still null, so an id that is already set is kept.
				INameScope nameScope = new NameScope();
				NameScope.SetNameScope(viewCell, nameScope);
				nameScope.RegisterName("TimeOffStatus", timeOffStatusLabel);
				if (timeOffStatusLabel.StyleId == null) timeOffStatusLabel.StyleId = "TimeOffStatus";
				nameScope.RegisterName("TimeOffDate", dateLabel);
				if (dateLabel.StyleId == null) dateLabel.StyleId = "TimeOffDate";
				nameScope.RegisterName("TimeOffHours", hoursLabel);
				if (hoursLabel.StyleId == null) hoursLabel.StyleId = "TimeOffHours";

				stackLayout.AutomationId = "TimeOffListItem";
				stackLayout.HorizontalOptions = LayoutOptions.Fill;
				stackLayout.VerticalOptions = LayoutOptions.CenterAndExpand;
				AutomationProperties.SetIsInAccessibleTree(stackLayout, false);
				stackLayout.Orientation = StackOrientation.Vertical;
				stackLayout.Padding = new OnPlatform<Thickness>
				{
					Android = new Thickness(26, 5, 26, 5),
					iOS = new Thickness(22, 5, 22, 5)
				};
				stackLayout.Spacing = new OnPlatform<double> { Android = 0, iOS = 4 };

				timeOffStatusLabel.AutomationId = "TimeOffStatus";
				timeOffStatusLabel.Style = (Style)FindStaticResource("StatusLabelStyle");
				timeOffStatusLabel.FontAttributes = FontAttributes.Bold;
				// The text shows the converter's output, while the second binding copies the raw
				// status into TimeOffStatusProperty. The triggers below compare against that raw
				// value, so a row whose raw status is "DENIED" gets the DeniedColor resource as
				// its text color. Without the second binding, none of the triggers would fire.
				timeOffStatusLabel.SetBinding(Label.TextProperty,
					new Binding("TimeOffStatus", converter: (IValueConverter)FindStaticResource("timeOffStatusConverter")));
				timeOffStatusLabel.SetBinding(CustomLabel.TimeOffStatusProperty, new Binding("TimeOffStatus"));
				timeOffStatusLabel.FontSize = new OnPlatform<double> { Android = AppConstants.Font14, iOS = AppConstants.Font12 };
				timeOffStatusLabel.Triggers.Add(CreateStatusTrigger("PENDING", "PendingColor"));
				timeOffStatusLabel.Triggers.Add(CreateStatusTrigger("APPROVED", "AcceptedColor"));
				timeOffStatusLabel.Triggers.Add(CreateStatusTrigger("DENIED", "DeniedColor"));
				timeOffStatusLabel.Triggers.Add(CreateStatusTrigger("REQUEST PENDING", "RequestPendingColor"));
				timeOffStatusLabel.Triggers.Add(CreateStatusTrigger("REMOVAL PENDING", "RemovalPendingColor"));
				stackLayout.Children.Add(timeOffStatusLabel);

				dateLabel.AutomationId = "TimeOffDate";
				dateLabel.Style = (Style)FindStaticResource("DateLabelStyle");
				dateLabel.SetBinding(Label.TextProperty, new Binding("TimeOffDateFormatted"));
				dateLabel.FontFamily = new OnPlatform<string> { Android = "sans-serif", iOS = "GrapheinPro-Light" };
				stackLayout.Children.Add(dateLabel);

				hoursLabel.AutomationId = "TimeOffHours";
				hoursLabel.Style = (Style)FindStaticResource("HoursLabelStyle");
				hoursLabel.SetBinding(Label.TextProperty, new Binding("HoursTakenFormatted"));
				hoursLabel.FontFamily = new OnPlatform<string> { Android = "sans-serif", iOS = "GrapheinPro-Light" };
				stackLayout.Children.Add(hoursLabel);

				separatorContainer.HorizontalOptions = LayoutOptions.FillAndExpand;
				separatorContainer.Padding = new OnPlatform<Thickness>
				{
					Android = new Thickness(0, 7, 0, 0),
					iOS = new Thickness(0, 7, 0, 0)
				};
				separatorContainer.IsVisible = new OnPlatform<bool> { Android = true, iOS = true };
				separator.BackgroundColor = new OnPlatform<Color> { Android = AppConstants.ColorGray6, iOS = AppConstants.ColorGray6 };
				separator.HeightRequest = new OnPlatform<double> { Android = 1, iOS = 1 };
				separatorContainer.Content = separator;
				stackLayout.Children.Add(separatorContainer);

				viewCell.View = stackLayout;
				return viewCell;
			}

			/// <summary>
			/// Builds a trigger that sets the label's text color to the resource under colorKey
			/// while TimeOffStatusProperty equals status. The color is looked up once, when the
			/// trigger is created, so a missing key throws while the cell is being built rather
			/// than when the status changes.
			/// </summary>
			private Trigger CreateStatusTrigger(string status, string colorKey)
			{
				var trigger = new Trigger(typeof(CustomLabel))
				{
					Property = CustomLabel.TimeOffStatusProperty,
					Value = status
				};
				trigger.Setters.Add(new Setter
				{
					Property = Label.TextColorProperty,
					Value = FindStaticResource(colorKey)
				});
				return trigger;
			}

			private object FindStaticResource(string key)
			{
				// Takes a resource dictionary from each entry in order, whether the entry is a
				// VisualElement, an Application or a ResourceDictionary itself. Entries of any
				// other type are skipped. The first dictionary that holds the key wins, so earlier
				// entries take precedence over later ones and over Application.Current.
				foreach (object value in parentValues)
				{
					ResourceDictionary resources = (value as VisualElement)?.Resources
						?? (value as Application)?.Resources
						?? value as ResourceDictionary;
					if (resources != null && resources.TryGetValue(key, out object resource))
						return resource;
				}
				// This fallback runs only when no entry in parentValues has the key. If the
				// current application's resources also lack it, the KeyNotFoundException aborts
				// LoadDataTemplate for the whole cell.
				ResourceDictionary appResources = Application.Current?.Resources;
				if (appResources != null && appResources.TryGetValue(key, out object appResource))
					return appResource;
				throw new KeyNotFoundException("StaticResource not found for key " + key);
			}
		}
	}
}
