/*
 * Builds in code a bordered card for one attached test document. The card shows an image preview
 * or a PDF icon, the file name, and a red delete button. The card's own bindings resolve against
 * its inherited BindingContext, the document item. Both tap commands bind through
 * vwEditImmunizationOrTest to the page view model and pass the item as their parameter. Icons load
 * from named SVG resources, and the label style is looked up in page resources and then in
 * application resources.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor.Views.MyProfile
{
	public partial class EditImmunizationView : ContentPage, ITapLock
	{
		private Frame CreateTestDocumentView()
		{
			var documentLayout = new StackLayout
			{
				AutomationId = "slTestDocument",
				BackgroundColor = AppConstants.Gray200,
				Spacing = 0
			};

			var openDocumentTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			// The explicit source reaches the page's view model rather than the document item; the
			// "." binding on the next line hands that item to the command.
			openDocumentTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.NavigateToDocumentCommand", source: vwEditImmunizationOrTest));
			openDocumentTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			documentLayout.GestureRecognizers.Add(openDocumentTap);

			var testImage = new SvgCachedImage
			{
				AutomationId = "TestImage",
				Margin = new Thickness(0),
				HeightRequest = 120,
				Aspect = Aspect.AspectFill,
				DownsampleToViewSize = true,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// This image and the PDF icon below share IsImageFile, one directly and one inverted,
			// so only one of them is visible at a time.
			testImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsImageFile"));
			testImage.SetBinding(SvgCachedImage.SourceProperty, new Binding("FileUrl"));
			documentLayout.Children.Add(testImage);

			var testPdfImage = new SvgCachedImage
			{
				AutomationId = "TestPdfImage",
				Margin = new Thickness(10, 35),
				HeightRequest = 40,
				Aspect = Aspect.AspectFit,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			testPdfImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsImageFile", converter: InverseBoolConverter.Instance));
			// The PDF icon is a fixed resource, so it has no source binding.
			testPdfImage.Source = LoadImageResource("download_pdf.svg");
			documentLayout.Children.Add(testPdfImage);

			var fileRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.White
			};

			var fileNameLabel = new Label
			{
				AutomationId = "lblFileName",
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Padding = new Thickness(10),
				Style = FindStyle("H4")
			};
			fileNameLabel.SetBinding(Label.TextProperty, new Binding("FileName"));
			fileRow.Children.Add(fileNameLabel);

			var deleteLayout = new StackLayout
			{
				BackgroundColor = AppConstants.ColorRed2,
				WidthRequest = 40
			};

			var deleteTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			// Same pattern as the open tap: the command comes from the page view model, and the
			// tapped document item is the parameter.
			deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DeleteTestDocumentCommand", source: vwEditImmunizationOrTest));
			deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			deleteLayout.GestureRecognizers.Add(deleteTap);

			var deleteIcon = new SvgCachedImage
			{
				AutomationId = "imgTestDeleteIcon",
				WidthRequest = 18,
				HeightRequest = 18,
				Margin = new Thickness(10),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Aspect = Aspect.AspectFit,
				Source = LoadImageResource("delete_white.svg")
			};
			deleteLayout.Children.Add(deleteIcon);

			// The delete area is 40 wide, so the FillAndExpand label takes the rest of the row.
			var deleteFrame = new Frame
			{
				CornerRadius = 4,
				Margin = new Thickness(10),
				HasShadow = false,
				BorderColor = AppConstants.ColorRed2,
				Padding = new Thickness(0),
				Content = deleteLayout
			};
			fileRow.Children.Add(deleteFrame);

			documentLayout.Children.Add(fileRow);

			// The 1-unit padding leaves the Gray300 border visible around the gray content, and
			// the bottom margin spaces stacked cards.
			return new Frame
			{
				AutomationId = "frTestDocument",
				BorderColor = AppConstants.Gray300,
				Padding = new Thickness(1),
				Margin = new Thickness(0, 0, 0, 5),
				HasShadow = false,
				Content = documentLayout
			};
		}

		private static ImageSource LoadImageResource(string source)
		{
			// Runs the markup extension outside XAML with a null service provider and casts
			// whatever it returns to ImageSource.
			return (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);
		}

		private Style FindStyle(string key)
		{
			// A page-level style wins; otherwise the application dictionary's indexer is used,
			// which throws if neither dictionary has the key.
			if (Resources.TryGetValue(key, out var style))
				return (Style)style;
			return (Style)Application.Current.Resources[key];
		}
	}
}
