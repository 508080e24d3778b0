/*
 * Builds embedded-resource image sources by prefixing names with Util.Instance.ResourcePath, both
 * for XAML markup and from code.
 */
using System;
using FFImageLoading;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor.Helpers
{
    // You exclude the 'Extension' suffix when using in Xaml markup
    [ContentPropertyAttribute("Source")]
    public class ImageResourceExtension : IMarkupExtension
    {
        public const string ES_MX = "es-mx";
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
            {
                return null;
            }
            
            // Source is used as given, so it must already carry its extension.
            return new EmbeddedResourceImageSource(new Uri($"{Util.Instance.ResourcePath}{Source}"));
        }

        public static ImageSource GetImageSource(string name)
        {           

            // The language comparison is exact and case-sensitive. For example, "logo" becomes
            // "logo_spanish.svg" for es-mx and "logo.svg" for any other language.
            if (BrideLorMainApp.Language != ES_MX)
            {
                name = $"{name}.svg";
            }
            else
            {
                name = $"{name}_spanish.svg";
            }

            return new EmbeddedResourceImageSource(new Uri($"{Util.Instance.ResourcePath}{name}"));
        }
        
        public static ImageSource GetGenericImageSource(string name)
        {
            // Unlike GetImageSource, this returns null for a null or empty name and picks no
            // language variant.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return new EmbeddedResourceImageSource(new Uri($"{Util.Instance.ResourcePath}{name}.svg"));
        }
    }
}
