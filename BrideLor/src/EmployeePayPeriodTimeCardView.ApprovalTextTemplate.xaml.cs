/*
 * Builds part of a time card page. The constructor loads the XAML-defined controls, then
 * underlines the retry message label. The helper returns a data template whose rows each show a
 * green check SVG beside a label bound to FormattedApprovalText.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	public partial class EmployeePayPeriodTimeCardView : ContentPage, ITapLock
	{
		public EmployeePayPeriodTimeCardView ()
		{
			InitializeComponent ();

			#region Settings Underline
			// Must run after InitializeComponent, because lblRetryMessage is created there and is
			// null before it.
			UnderLineUtility.UnderlineLabel (lblRetryMessage);
			#endregion
		}

        /// <summary>
        /// Loads the data template for the visual check box.
        /// </summary>
        /// <returns>The data template.</returns>
        object LoadDataTemplate()
        {
            var dataTemplate = new DataTemplate(() =>
            {
                var layout = new StackLayout
                {
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                };

                // Gives each generated row its own name scope, so names inside one row cannot
                // clash with other rows or with the page.
                Xamarin.Forms.Internals.NameScope.SetNameScope(layout, new Xamarin.Forms.Internals.NameScope());

                // The image source comes from calling the markup extension directly with a null
                // service provider, rather than from XAML.
                var checkbox = new FFImageLoading.Svg.Forms.SvgCachedImage()
                {
                    Style = (Style)Application.Current.Resources["CheckStyle"],
                    Source = (ImageSource)((IMarkupExtension)new Helpers.ImageResourceExtension { Source = "check_green.svg" }).ProvideValue(null)
                };

                layout.Children.Add(checkbox);

                var label = new Label()
                {
                    Margin = new Thickness(0, 0, 20, 0),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Style = (Style)Application.Current.Resources["Gray2_Font14_Light"],
                    LineBreakMode = LineBreakMode.WordWrap
                };
                // The path is resolved against each row's BindingContext.
                label.SetBinding(Label.TextProperty, "FormattedApprovalText");

                layout.Children.Add(label);

                return layout;
            }
            );

            // The factory lambda runs once for each row created, not here.
            return dataTemplate;
        }
    }
}
