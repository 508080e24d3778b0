/*
 * Builds, in code, the list cell that shows one beneficiary on the benefit details page. Every
 * label is bound by property name, so its values come from the cell's binding context, which is
 * the list item it displays. Rows of name, relationship, type and allocation are stacked in a
 * grid, followed by a thin separator, inside an outer padded stack. Labels share an info style
 * that is looked up on the page first and then on the application, and platform-specific sizes are
 * chosen by a small iOS/Android helper.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	[XamlFilePath("BrideLorShared/BrideLor/Views/Benefits/BenefitDetailsView.xaml")]
	public partial class BenefitDetailsView : ContentPage
	{
		private object LoadBeneficiaryCell()
		{
			var firstName = CreateInfoLabel("FName");
			firstName.SetBinding(Label.TextProperty, "FirstName");

			var middleName = CreateInfoLabel("MName");
			// Hiding this label when IsMiddleNameVisible is false lets the first and last names
			// sit next to each other in the horizontal row.
			middleName.SetBinding(VisualElement.IsVisibleProperty, "IsMiddleNameVisible");
			middleName.SetBinding(Label.TextProperty, "MiddleName");

			var lastName = CreateInfoLabel("LName");
			lastName.SetBinding(Label.TextProperty, "LastName");

			var nameStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal
			};
			nameStack.Children.Add(firstName);
			nameStack.Children.Add(middleName);
			nameStack.Children.Add(lastName);

			var relationship = CreateInfoLabel("Relationship");
			relationship.SetBinding(Label.TextProperty, "Relationship");

			var typeCaption = CreateInfoLabel("lblType");
			// Captions carry fixed text, while the label beside each caption is bound to the
			// item's value.
			typeCaption.Text = "Type:";

			var type = CreateInfoLabel("Type");
			type.SetBinding(Label.TextProperty, "BeneficiaryType");

			var typeStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal
			};
			typeStack.Children.Add(typeCaption);
			typeStack.Children.Add(type);

			var allocationCaption = CreateInfoLabel("lblAllocation");
			allocationCaption.Text = "Allocation:";

			var allocation = CreateInfoLabel("Allocation");
			allocation.SetBinding(Label.TextProperty, "Allocation");

			var allocationStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal
			};
			allocationStack.Children.Add(allocationCaption);
			allocationStack.Children.Add(allocation);

			var detailsStack = new StackLayout
			{
				Orientation = StackOrientation.Vertical
			};
			Grid.SetRow(detailsStack, 1);
			detailsStack.Children.Add(nameStack);
			detailsStack.Children.Add(relationship);
			detailsStack.Children.Add(typeStack);
			detailsStack.Children.Add(allocationStack);

			var grid = new Grid
			{
				Padding = new Thickness(0, 3, 0, 3),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			grid.Children.Add(detailsStack);

			// The line is a 1-unit-high gray strip, and the padding of its container puts 7 units
			// of space above it.
			var separatorLine = new ContentView
			{
				BackgroundColor = ForPlatform(AppConstants.ColorGray6, AppConstants.ColorGray6),
				HeightRequest = ForPlatform(1d, 1d)
			};

			var separator = new ContentView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = ForPlatform(new Thickness(0, 7, 0, 0), new Thickness(0, 7, 0, 0)),
				IsVisible = ForPlatform(true, true),
				Content = separatorLine
			};

			// This AutomationId is the same on every item, so UI tests can find each list entry by
			// it.
			var itemStack = new StackLayout
			{
				AutomationId = "BeneficiariesListItem",
				VerticalOptions = LayoutOptions.Fill,
				Orientation = StackOrientation.Vertical,
				Padding = ForPlatform(new Thickness(22, 0, 22, 5), new Thickness(26, 0, 26, 5))
			};
			itemStack.Children.Add(grid);
			itemStack.Children.Add(separator);

			return new ViewCell
			{
				View = itemStack
			};
		}

		/// <summary>
		/// Both StyleId and AutomationId take the given name, so tests can find a field such as
		/// "LName" inside a cell.
		/// </summary>
		private Label CreateInfoLabel(string name)
		{
			return new Label
			{
				StyleId = name,
				AutomationId = name,
				Style = FindInfoStyle()
			};
		}

		private Style FindInfoStyle()
		{
			object style;
			// A style defined on the page wins; otherwise the application-wide "InfoStyle" is
			// used, and that indexer throws if the key is missing there too.
			if (Resources != null && Resources.TryGetValue("InfoStyle", out style))
			{
				return (Style)style;
			}
			return (Style)Application.Current.Resources["InfoStyle"];
		}

		/// <summary>
		/// Any platform other than iOS or Android gets default(T), which here means a hidden
		/// separator, a height of 0 and zero padding.
		/// </summary>
		private static T ForPlatform<T>(T iOS, T android)
		{
			switch (Device.RuntimePlatform)
			{
				case Device.iOS:
					return iOS;
				case Device.Android:
					return android;
				default:
					return default(T);
			}
		}
	}
}
