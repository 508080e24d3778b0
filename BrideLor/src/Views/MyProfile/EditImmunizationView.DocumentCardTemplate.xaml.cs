/*
 * Builds, entirely in code, the card that shows one attached document on the immunization edit
 * page. Each card's bindings (IsImageFile, FileUrl, FileName) resolve against the document item it
 * displays, while its two tap commands are looked up on the page's view model. The card shows
 * either an image preview or a PDF icon, with a row underneath holding the file name and a red
 * delete button.
 */
using Zallaria.Infrastructure.Permissions.Models;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.ViewModels.MyProfile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor.Views.MyProfile
{
    public partial class EditImmunizationView : ContentPage, ITapLock
    {
        /// <summary>
        /// The direct casts throw if BindingContext is not an ImmunizationEditVM or if its target
        /// is not a UserImmunizations2, so this should only be read once the page's view model is
        /// set.
        /// </summary>
        private UserImmunizations2 TargetImmu =>
            (UserImmunizations2)((ImmunizationEditVM)BindingContext).TargetUserImmunization;

        public EditImmunizationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a new view tree on every call, so each document item gets its own controls. The
        /// returned Frame is the root of the card.
        /// </summary>
        public object LoadDataTemplate()
        {
            Color frameBorderColor = AppConstants.Gray300;
            Color layoutBackgroundColor = AppConstants.Gray200;
            var frParent = new Frame
            {
                AutomationId = "frDocument",
                BorderColor = frameBorderColor,
                Padding = new Thickness(1),
                Margin = new Thickness(0, 0, 0, 5),
                HasShadow = false
            };
            var stackParent = new StackLayout
            {
                AutomationId = "slDocument",
                BackgroundColor = layoutBackgroundColor,
                Spacing = 0
            };
            var scaleTapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // The card's own BindingContext is the document item, so the command is reached
            // through the page (source: this) instead. The "." parameter binding passes the tapped
            // item itself to NavigateToDocumentCommand.
            scaleTapGesture.SetBinding(
                TapGestureRecognizer.CommandProperty,
                new Binding(
                    path: "BindingContext.NavigateToDocumentCommand",
                    source: this));
            scaleTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            stackParent.GestureRecognizers.Add(scaleTapGesture);
            
            var imgDocument = new FFImageLoading.Svg.Forms.SvgCachedImage
            {
                AutomationId = "ImmunizationImage",
                Margin = new Thickness(0),
                HeightRequest = 120,
                Aspect = Aspect.AspectFill,
                DownsampleToViewSize = true
            };

            // This and the inverted binding on defaultImage depend on the same flag, so exactly
            // one of them is visible: true shows the preview and false shows the PDF icon.
            imgDocument.SetBinding(IsVisibleProperty, new Binding("IsImageFile"));
            imgDocument.HorizontalOptions = LayoutOptions.FillAndExpand;
            imgDocument.VerticalOptions = LayoutOptions.CenterAndExpand;
            // DownsampleToViewSize together with the fixed 120 height means the image loaded from
            // FileUrl is decoded near display size instead of at full resolution.
            imgDocument.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, new Binding("FileUrl"));
            stackParent.Children.Add(imgDocument);

            var defaultImage = new FFImageLoading.Svg.Forms.SvgCachedImage
            {
                AutomationId = "ImmunizationPdfImage",
                Margin = new Thickness(10, 35),
                HeightRequest = 40,
                Aspect = Aspect.AspectFit
            };
            defaultImage.SetBinding(
                IsVisibleProperty,
                new Binding("IsImageFile", converter: InverseBoolConverter.Instance));
            defaultImage.HorizontalOptions = LayoutOptions.FillAndExpand;
            defaultImage.VerticalOptions = LayoutOptions.CenterAndExpand;
            // The markup extension is called directly with a null service provider, which only
            // works if ImageResourceExtension never uses that provider.
            defaultImage.Source = (ImageSource)new ImageResourceExtension { Source = "download_pdf.svg" }.ProvideValue(null);

            stackParent.Children.Add(defaultImage);

            var parentStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };

            var lblFileName = new Label
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(10)
            };
            lblFileName.SetBinding(Label.TextProperty, new Binding("FileName"));
            // Looks in the page's own resources first, then in the application's; the Application
            // indexer throws if "H4" is missing from both places.
            lblFileName.Style = Resources.TryGetValue("H4", out var h4Style)
                ? (Style)h4Style
                : (Style)Application.Current.Resources["H4"];
            parentStackLayout.Children.Add(lblFileName);

            var frmColor = AppConstants.ColorRed2;
            var frameLayout = new Frame
            {
                CornerRadius = 4,
                Margin = new Thickness(10),
                HasShadow = false,
                OutlineColor = frmColor,
                Padding = new Thickness(0)
            };

            var btnDeleteStackLayout = new StackLayout
            {
                BackgroundColor = AppConstants.ColorRed2,
                Margin = new Thickness(0),
                WidthRequest = 40
            };

            // Uses the same pattern as the tap on the card: the command comes from the page's view
            // model and the parameter is the document item, so DeleteDocumentCommand receives the
            // item to remove.
            var deleteTapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            deleteTapGesture.SetBinding(
                TapGestureRecognizer.CommandProperty,
                new Binding(
                    path: "BindingContext.DeleteDocumentCommand",
                    source: this));
            deleteTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            
            btnDeleteStackLayout.GestureRecognizers.Add(deleteTapGesture);

            var imgDelete = new FFImageLoading.Svg.Forms.SvgCachedImage
            {
                AutomationId = "imgImmuDeleteIcon",
                WidthRequest = 18,
                HeightRequest = 18,
                Margin = new Thickness(10),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFit,
                Source = (ImageSource)new ImageResourceExtension { Source = "delete_white.svg" }.ProvideValue(null)
            };
            btnDeleteStackLayout.Children.Add(imgDelete);
            frameLayout.Content = btnDeleteStackLayout;
            parentStackLayout.Children.Add(frameLayout);

            // Children are stacked in the order they were added, so appending the file-name row
            // last places it below the preview or icon.
            frParent.Content = stackParent;
            stackParent.Children.Add(parentStackLayout);
            return frParent;
        }
    }
}
