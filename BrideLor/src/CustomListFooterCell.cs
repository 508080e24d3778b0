/*
 * Builds a full-width, vertically padded "Show More" row for the end of a list. Each tap invokes
 * the supplied action through its own recognizer.
 */
using System;
using Xamarin.Forms;

namespace BrideLor
{
	public class CustomListFooterCell : ClickableStackLayout
	{
		public CustomListFooterCell(Action FooterClicked)
		{
			// This recognizer is added beside the one from ClickableStackLayout, so it bypasses
			// that class's one-second throttle. The base recognizer still runs Command if one is
			// bound.
			var footerTapGestureReconizer = new TapGestureRecognizer();
			footerTapGestureReconizer.Tapped += (sender, e) =>
			{
				FooterClicked.Invoke();
			};
			this.GestureRecognizers.Add(footerTapGestureReconizer);

			var showAllEmployees = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Text = "Show More",
				HorizontalTextAlignment = TextAlignment.Center
			};
			// Adds 10 units above and below the text; there is no horizontal padding.
			Padding = new Thickness(0, 10, 0, 10);
			Orientation = StackOrientation.Vertical;
			HorizontalOptions = LayoutOptions.FillAndExpand;
			Children.Add(showAllEmployees);
		}
	}
}
