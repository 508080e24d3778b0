/*
 * Creates a DataTemplate in which each item becomes a padded grid holding a single label whose
 * text is bound to the item itself. The label's style is looked up by key, first in the page's
 * resources and then in the application's, so a page-level style wins over an app-wide one with
 * the same key.
 */
using BrideLor.Models.DTO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BenefitsView : ContentPage, ITapLock
	{
		public BenefitsView()
		{
			InitializeComponent();
		}

        private DataTemplate CreateRecentBenefitsTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();

                var padding = new Thickness();
                // Platforms other than Android and iOS keep the default zero Thickness.
                if (Device.RuntimePlatform == Device.Android)
                    padding = new Thickness(19, 10, 26, 7.9);
                else if (Device.RuntimePlatform == Device.iOS)
                    padding = new Thickness(15, 10, 22, 8.2);
                grid.Padding = padding;

                var lblRecentBenefits = new CustomLabel
                {
                    StyleId = "lblRecentBenefits",
                    Style = FindStyle("Gray2_Font14_Light"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The "." path binds Text to the whole binding context, so a string item is shown
                // as-is.
                lblRecentBenefits.SetBinding(Label.TextProperty, ".");

                grid.Children.Add(lblRecentBenefits);
                return grid;
            });
        }

        private Style FindStyle(string key)
        {
            object value;
            // If the page has the key but its value is not a Style, `as` returns null and the
            // application resources are not searched.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            // Neither dictionary holds the key, so the label is left with a null Style.
            return null;
        }
    }
}
