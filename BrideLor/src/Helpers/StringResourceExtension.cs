/*
 * Resolves localized strings by key for XAML and code. One dictionary is cached in static fields
 * shared by all instances and is reloaded when BrideLorMainApp.Language changes.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor.Helpers
{
    // You exclude the 'Extension' suffix when using in Xaml markup
    [ContentProperty("Text")]
    public class StringResourceExtension : IMarkupExtension
    {
        private static bool dictionaryLoaded;
        private static Dictionary<string, object> dictionary;
        private const string EN_US = "en-us";
        private static string currentLanguage;

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return "";

            // Only ProvideValue notices a language change, so direct GetControlValue calls keep
            // the cached dictionary until then.
            if (dictionaryLoaded && !BrideLorMainApp.Language.Equals(currentLanguage))
            {
                dictionaryLoaded = false;
            }

            string textStr = Text;
            bool toUpper = false;
            bool toLower = false;
            bool addAsterisk = false;
            // Suffix markers follow the key after '#'. For example, "lblName#*" looks up "lblName"
            // and appends " *". With both #UPPER and #LOWER, upper case wins because it returns
            // first.
            if (Text.Contains("#UPPER"))
            {
                textStr = Text.Split('#')[0];
                toUpper = true;
            }
            if(Text.Contains("#LOWER"))
            {
                textStr = Text.Split('#')[0];
                toLower = true;
            }
            if (Text.Contains("#*"))
            {
                textStr = Text.Split('#')[0];
                addAsterisk = true;
            }

            var text = GetControlValue(textStr);
            if (addAsterisk)
            {
                text += " *";
            }
            if (toUpper)
            {
                return text.ToUpperInvariant();
            }
            if (toLower)
            {
                return text.ToLowerInvariant();
            }
            return text;
        }

        public static string GetControlValue(string key)
        {
            var val = GetPropertyValue(key);
            if (!string.IsNullOrWhiteSpace(val) && !val.Equals(key))
                return val;

            object engLbl;
            // A value equal to the key means the lookup failed, so outside en-us the English label
            // is shown tagged "(en-us)". A blank value falls through to returning the key.
            if (val.Equals(key) && !BrideLorMainApp.Language.Equals(EN_US) && AppConstants.Controls_Eng.TryGetValue(key, out engLbl))
                return $"{engLbl} ({EN_US})";

            return key;
        }

        public static string GetPropertyValue(string key)
        {
            try
            {
                if (!dictionaryLoaded)
                {
                    // The language is recorded with the load so that ProvideValue can tell when
                    // the cache is stale.
                    dictionary = ResourceHandler.GetDictionaryByLanguage("");
                    currentLanguage = BrideLorMainApp.Language;
                    dictionaryLoaded = true;
                }

                // A missing key throws here and is logged, and the key itself is returned.
                return dictionary[key].ToString();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                return key;
            }
        }
    }
}
