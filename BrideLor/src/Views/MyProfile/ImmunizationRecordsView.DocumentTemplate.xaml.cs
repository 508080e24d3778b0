/*
 * Builds in code the card shown for each immunization record: a bordered frame around a stack
 * holding a picture preview, a PDF icon and the file name. The record bindings resolve against
 * each card's own binding context, except the tap command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;

namespace BrideLor.Views.MyProfile
{
    public partial class ImmunizationRecordsView : ContentPage, ITapLock
    {
		
		private View LoadImmunizationRecordTemplate()
		{
			var separatorColor = AppConstants.Gray300;
			var backgroundColor = AppConstants.Gray200;

			var tapGesture = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			// The command is looked up on vwImmunizationRecords' BindingContext, because each
			// card's own context is the record. The "." binding below passes that whole record as
			// the command parameter.
			tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.NavigateToDocumentCommand", source: vwImmunizationRecords));
			tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

			var image = new SvgCachedImage
			{
				AutomationId = "ImmunizationImage",
				Margin = new Thickness(0),
				HeightRequest = 120,
				Aspect = Aspect.AspectFill,
				DownsampleToViewSize = true,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// This binding and the inverted one on pdfImage share the IsImageFile flag, so the
			// picture shows for image files and the PDF icon for the rest.
			image.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsImageFile"));
			image.SetBinding(CachedImage.SourceProperty, new Binding("FileUrl"));

			var pdfImage = new SvgCachedImage
			{
				AutomationId = "ImmunizationPdfImage",
				Margin = new Thickness(10, 35),
				HeightRequest = 40,
				Aspect = Aspect.AspectFit,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			pdfImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsImageFile", converter: InverseBoolConverter.Instance));
			// The icon is set once rather than bound, by calling the markup extension's
			// ProvideValue directly with a null service provider.
			pdfImage.Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "download_pdf.svg" }).ProvideValue(null);

			var fileNameLabel = new Label
			{
				BackgroundColor = Color.White,
				Padding = new Thickness(10),
				Style = (Style)Application.Current.Resources["H5"]
			};
			fileNameLabel.SetBinding(Label.TextProperty, new Binding("FileName"));

			var stack = new StackLayout
			{
				BackgroundColor = backgroundColor,
				Spacing = 0
			};
			// Attached to the stack, so a tap anywhere on the card runs the command.
			stack.GestureRecognizers.Add(tapGesture);
			stack.Children.Add(image);
			stack.Children.Add(pdfImage);
			stack.Children.Add(fileNameLabel);

			// The 1-unit padding lets the frame's border colour show as a thin outline around the
			// gray stack, and the 5-unit bottom margin spaces consecutive cards.
			return new Frame
			{
				BorderColor = separatorColor,
				Padding = new Thickness(1),
				Margin = new Thickness(0, 0, 0, 5),
				HasShadow = false,
				Content = stack
			};
        }
    }
}
