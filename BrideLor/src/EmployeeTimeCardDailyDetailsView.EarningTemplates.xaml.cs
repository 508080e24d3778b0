/*
 * Builds in code the two row templates for a time card's earnings: one pairs an earning name with
 * its formatted amount, the other pairs an earning code with its hours total. Each template wraps
 * a factory lambda, and each row's labels bind by property name to that row's data, with text
 * styles looked up by key through FindStyle.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Telerik.XamarinForms.DataControlsInternal;

using BrideLor.Helpers;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EmployeeTimeCardDailyDetailsView : ContentPage, ITapLock
	{
		private DataTemplate CreateEarningAmountTemplate()
		{
			return new DataTemplate(() =>
			{
				// The name label fills the free space and the amount label takes the end, so
				// amounts line up at the right edge.
				var amountLayout = new StackLayout
				{
					Margin = new Thickness(0, 0, 5, 0),
					Padding = new Thickness(0),
					Spacing = 0,
					Orientation = StackOrientation.Horizontal
				};

				var nameLabel = new Label
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Style = FindStyle("PunchText")
				};
				nameLabel.SetBinding(Label.TextProperty, "EarningCodeName");
				amountLayout.Children.Add(nameLabel);

				var amountLabel = new Label
				{
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalTextAlignment = TextAlignment.End,
					Style = FindStyle("PunchText"),
					FontSize = AppConstants.Font20
				};
				amountLabel.SetBinding(Label.TextProperty, "AmountFormatted");
				amountLayout.Children.Add(amountLabel);

				return amountLayout;
			});
		}

		private DataTemplate CreateEarningHoursTemplate()
		{
			// The factory runs each time the template creates content, so rows never share layouts
			// or labels.
			return new DataTemplate(() =>
			{
				var hoursLayout = new StackLayout
				{
					Margin = new Thickness(0, 5, 15, 5),
					Spacing = 0,
					Orientation = StackOrientation.Horizontal
				};

				// This label is right-aligned and has a 10-unit right margin, which places the
				// code just left of the hours value.
				var codeLabel = new Label
				{
					Margin = new Thickness(0, 0, 10, 0),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalTextAlignment = TextAlignment.End,
					Style = FindStyle("LightGrayBook"),
					FontSize = AppConstants.Font14
				};
				codeLabel.SetBinding(Label.TextProperty, "EarningCode");
				hoursLayout.Children.Add(codeLabel);

				var hoursLabel = new Label
				{
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalTextAlignment = TextAlignment.End,
					Style = FindStyle("DarkGrayBook")
				};
				// This path is resolved against each item's binding context at runtime, and a
				// mistyped name leaves the label empty without throwing.
				hoursLabel.SetBinding(Label.TextProperty, "HoursTotalString");
				hoursLayout.Children.Add(hoursLabel);

				return hoursLayout;
			});
		}

	}
}
