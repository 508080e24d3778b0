/*
 * Loads the app's endpoint URLs and keys once, on first use of Instance, by deserializing the
 * embedded config.json through the private JSON constructor. Each value that still equals its
 * literal marker string is replaced by a built-in default. The two internal URLs are fixed in code
 * and are never read from the file.
 */
using Newtonsoft.Json;
using System;

namespace BrideLor.Configuration
{
    internal class AppConfiguration
    {
        /// <summary>
        /// Lazy with its default thread safety runs LoadConfiguration once. If that throws, every
        /// later read of Instance rethrows the same exception.
        /// </summary>
        private static readonly Lazy<AppConfiguration> LazyInstance =
            new Lazy<AppConfiguration>(LoadConfiguration);

        [JsonConstructor]
        private AppConfiguration(string baseUrl, string webUrl, string appKeyios, string appKeyandroid,
            string pendoKeyios, string pendoKeyandroid)
        {
            // Only the two public URLs are required. A blank one makes deserialization, and so
            // Instance, throw.
            if (string.IsNullOrWhiteSpace(baseUrl)) { throw new ArgumentException("Value cannot be null or whitespace.", nameof(baseUrl)); }

            if (string.IsNullOrWhiteSpace(webUrl)) { throw new ArgumentException("Value cannot be null or whitespace.", nameof(webUrl)); }

            BaseUrl = (baseUrl != "#MobileServiceUrl" ? baseUrl : @"https://hcm-quarterly.service.example");

            WebUrl = (webUrl != "#WebUrl" ? webUrl : @"https://secure-quarterly.service.example");

            InternalBaseUrl = @"https://hcm-internal.service.example";

            InternalWebUrl = @"https://secure5.service.example";

            // The key fields have no check: a null value differs from its marker and is kept as
            // null.
            AppKey_iOS = (appKeyios != "#AppKey_iOS" ? appKeyios : "YOUR_IOS_APP_KEY");

            AppKey_Android = (appKeyandroid != "#AppKey_Android" ? appKeyandroid : "YOUR_ANDROID_APP_KEY");

            PendoKey_iOS = (pendoKeyios != "#PendoKey_iOS" ? pendoKeyios : "YOUR_PENDO_IOS_KEY");

            PendoKey_Android = (pendoKeyandroid != "#PendoKey_Android" ? pendoKeyandroid : "YOUR_PENDO_ANDROID_KEY");
        }

        public static AppConfiguration Instance => LazyInstance.Value;

        public string BaseUrl { get; }

        public string InternalBaseUrl { get; }

        public string WebUrl { get; }

        public string InternalWebUrl { get; }

        public string AppKey_iOS { get; }

        public string AppKey_Android { get; }

        public string PendoKey_iOS { get; }

        public string PendoKey_Android { get; }

        static AppConfiguration LoadConfiguration()
        {
            var stream = new EmbeddedResource("config.json");
            var json = stream.GetText();
            return JsonConvert.DeserializeObject<AppConfiguration>(json);
        }




    }
}
