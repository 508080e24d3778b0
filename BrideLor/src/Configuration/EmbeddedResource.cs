/*
 * Reads a text resource embedded in the assembly that holds this class. The given file name is
 * prefixed with a fixed namespace to form the manifest resource name.
 */
using System.IO;
using System.Reflection;

namespace BrideLor.Configuration
{
    internal class EmbeddedResource
    {
        readonly string _embeddedResourceName;

        public EmbeddedResource(string embeddedResourceName)
        {
            _embeddedResourceName = embeddedResourceName;
        }

        public Stream GetEmbeddedResource()
        {
            // Example: "config.json" resolves to "BrideLor.Droid.config.json".
            var embeddedResourcePath = $"{GetResourcePrefix()}.{_embeddedResourceName}";

            var assembly = typeof(EmbeddedResource).GetTypeInfo().Assembly;
            // GetManifestResourceStream returns null when no resource has that name, and the
            // StreamReader in GetText then throws ArgumentNullException.
            return assembly.GetManifestResourceStream(embeddedResourcePath);
        }

        public string GetText()
        {
            using (var streamReader = new StreamReader(GetEmbeddedResource()))
                return streamReader.ReadToEnd();
        }

        static string GetResourcePrefix()
        {
            return "BrideLor.Droid";
        }
    }
}
