// Stand-in for FFImageLoading.Forms' EmbeddedResourceImageSource and ImageSourceConverter: "resource://Name.Of.Resource" opens that embedded resource from the loaded assemblies; other strings become file or URL sources.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class EmbeddedResourceImageSource : StreamImageSource
    {
        public EmbeddedResourceImageSource(Uri uri)
        {
            Uri = uri;
            Stream = token => Task.FromResult(Open(uri));
        }

        public Uri Uri { get; }

        static Stream Open(Uri uri)
        {
            // Uri lower-cases the host, so the name is taken from the original text.
            var name = uri.OriginalString;
            var scheme = "resource://";
            if (name.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
                name = name.Substring(scheme.Length);
            // The library reads the assembly to search from this query. Here the query is dropped
            // and every loaded assembly is searched instead, taking the first resource whose name
            // matches regardless of case.
            var query = name.IndexOf('?');
            if (query >= 0)
                name = name.Substring(0, query);

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                var found = assembly.GetManifestResourceNames()
                    .FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
                if (found != null)
                    return assembly.GetManifestResourceStream(found);
            }

            return null;
        }
    }

    public class ImageSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;
            if (value.StartsWith("resource://", StringComparison.OrdinalIgnoreCase))
                return new EmbeddedResourceImageSource(new Uri(value));
            if (Uri.TryCreate(value, UriKind.Absolute, out var uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
                return ImageSource.FromUri(uri);
            return ImageSource.FromFile(value);
        }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public static class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer)
        {
            // Nothing to register: the image views draw nothing.
        }
    }
}
