// Stand-in for FFImageLoading.Svg.Forms' SvgCachedImage: a CachedImage for SVG sources with the bindable ReplaceStringMap our views bind; it draws nothing.
using System.Collections.Generic;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
        public static readonly BindableProperty ReplaceStringMapProperty =
            BindableProperty.Create(nameof(ReplaceStringMap), typeof(Dictionary<string, string>), typeof(SvgCachedImage));

        public Dictionary<string, string> ReplaceStringMap
        {
            get { return (Dictionary<string, string>)GetValue(ReplaceStringMapProperty); }
            set { SetValue(ReplaceStringMapProperty, value); }
        }
    }
}

namespace FFImageLoading.Svg
{
    // Exists so `using FFImageLoading.Svg;` compiles; our code names no type here.
    public class SvgDataResolver
    {
    }
}
