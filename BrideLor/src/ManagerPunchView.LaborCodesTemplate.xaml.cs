/*
 * Builds the list-cell template for a labor code row on the manager punch page. Each cell shows a
 * category title, the selected labor code name in its bound color, a right chevron, and a one-unit
 * gray divider underneath. Label styles come from FindStyle, which checks the page's resources
 * before the application's. The factory creates a new set of views each time the template is used.
 */
using FFImageLoading.Svg.Forms;
using FormsToolkit;
using BrideLor.Helpers;
using BrideLor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	public partial class ManagerPunchView : ContentPage, ITapLock
	{
		public ManagerPunchView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Cells built from this template bind against a context that exposes Category.Name and
		/// SelectedCategory's LaborCodeName and LaborCodeColor.
		/// </summary>
		private DataTemplate CreateLaborCodesTemplate()
		{
			return new DataTemplate(() =>
			{
				var laborCodesLabel = new Label
				{
					AutomationId = "LaborCodesLabel",
					StyleId = "LaborCodesLabel",
					Margin = new Thickness(0, 10, 0, 0),
					Style = FindStyle("RowTitle")
				};
				laborCodesLabel.SetBinding(Label.TextProperty, "Category.Name");

				var nameLabel = new Label
				{
					AutomationId = "Name",
					StyleId = "Name",
					Style = FindStyle("RowData")
				};
				// The text color comes from the bound item, so each row can show its labor code in
				// its own color.
				nameLabel.SetBinding(Label.TextColorProperty, "SelectedCategory.LaborCodeColor");
				nameLabel.SetBinding(Label.TextProperty, "SelectedCategory.LaborCodeName");

				var nameLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal
				};
				nameLayout.Children.Add(nameLabel);

				var laborCodesItem = new StackLayout
				{
					AutomationId = "slLaborCodesItem",
					Padding = new Thickness(0, 0, 0, 10),
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				laborCodesItem.Children.Add(laborCodesLabel);
				laborCodesItem.Children.Add(nameLayout);

				var chevron = new SvgCachedImage
				{
					AutomationId = "imgLaborCodePicker",
					WidthRequest = 15,
					HeightRequest = 15,
					Margin = new Thickness(0, 1, 0, 1),
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Center
				};
				chevron.Source = (ImageSource)new ImageResourceExtension { Source = "chevron_right.svg" }.ProvideValue(null);

				var laborCodesListItem = new StackLayout
				{
					AutomationId = "slLaborCodesListItem",
					StyleId = "slLaborCodesListItem",
					HorizontalOptions = LayoutOptions.Fill,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Orientation = StackOrientation.Horizontal
				};
				laborCodesListItem.Children.Add(laborCodesItem);
				laborCodesListItem.Children.Add(chevron);

				// An outer view stretches across the row and holds a view one unit high with a
				// gray background, which draws a full-width line under the row content.
				var border = new ContentView
				{
					AutomationId = "cvListItemBorder",
					HorizontalOptions = LayoutOptions.FillAndExpand,
					IsVisible = true,
					Content = new ContentView
					{
						HeightRequest = 1,
						BackgroundColor = AppConstants.ColorGray6
					}
				};

				// With Spacing 0, the divider sits flush against the row content.
				var laborCodes = new StackLayout
				{
					AutomationId = "slLaborCodes",
					StyleId = "slLaborCodes",
					Spacing = 0,
					VerticalOptions = LayoutOptions.Fill,
					Orientation = StackOrientation.Vertical,
					BackgroundColor = Color.White
				};
				laborCodes.Children.Add(laborCodesListItem);
				laborCodes.Children.Add(border);

				var cell = new ViewCell
				{
					AutomationId = "vcLaborCodesListItem",
					View = laborCodes
				};
				return cell;
			});
		}

		private Style FindStyle(string key)
		{
			// Page resources win over application ones for the same key. If the page holds the key
			// with a non-Style value, the method returns null and does not fall through to the
			// application lookup.
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value as Style;
			}
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value as Style;
			}
			// When neither dictionary has the key, the label gets a null Style and keeps its
			// default look.
			return null;
		}
	}
}
