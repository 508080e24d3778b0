namespace BrideLor.Helpers
{
    public static class LanguageExtension
    {
        /// <summary>
        /// The text of a resource key in the app's language, falling back to English and then to
        /// the key itself.
        /// </summary>
        public static string Localize(string key)
        {
            return ResourceHandler.GetControlValue(key);
        }
    }
}
