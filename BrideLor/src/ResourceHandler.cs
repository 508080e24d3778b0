using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;

namespace BrideLor
{
    public static class ResourceHandler
    {
        public const string _deviceDb = "devicedb";
        public const string _deviceSettings = "DeviceSettings";
        public const string _controlsEng = "Controls_Eng";
        public const string _controlsEsp = "Controls_Sp";
        public const string EN_US = "en-us";
        public const string ES_MX = "es-mx";
        public const string English = "English";
        public const string Spanish = "Español";
        /// <summary>
        /// Built on the first read of LanguageList. It maps a culture code to its display name.
        /// </summary>
        static Dictionary<string, string> _languageList;

        public static Dictionary<string, string> LanguageList
        {
            get
            {
                if (_languageList == null)
                {
                    _languageList = new Dictionary<string, string>();
                    _languageList.Add(EN_US, English);
                    _languageList.Add(ES_MX, Spanish);
                }
                return _languageList;
            }
        }

        /// <summary>
        /// To get the dictionary on the basis of language which user has selected.
        /// If no language has been selected then English will be the default language
        /// </summary>
        /// <returns>The dictionary by language.</returns>
        /// <param name="language">Language.</param>
        public static Dictionary<string, object> GetDictionaryByLanguage(string language = "")
        {
            // When no language parameter is passed then, we use the global language set by user
            language = string.IsNullOrWhiteSpace(language) ? BrideLorMainApp.Language : language.ToLower();

            Dictionary<string, object> currentDictionary;
            // Only the parameter is lower-cased. BrideLorMainApp.Language must already be exactly
            // "en-us" or "es-mx"; any other value falls back to English.
            switch (language)
            {
                case EN_US:
                    currentDictionary = AppConstants.Controls_Eng;
                    break;
                case ES_MX:
                    currentDictionary = AppConstants.Controls_Sp;
                    break;
                default:
                    currentDictionary = AppConstants.Controls_Eng;
                    break;
            }
            return currentDictionary;
        }

        /// <summary>
        /// Gets the property value from the controls dictionaries i.e. EN, ES etc.
        /// Else returns the same received key
        /// </summary>
        /// <returns>Value corresponding key of the passed property</returns>
        /// <param name="key">Property string for which value needs to be retrieved
        /// from the controls dictionary</param>
        public static string GetPropertyValue(string key)
        {
            string propertyValue;

            try
            {
                // Get the dictionary based on language selected
                var dict = GetDictionaryByLanguage();
                // A missing key or a null entry throws and lands in the catch. Returning the key
                // itself is how callers detect a missing entry.
                propertyValue = dict[key].ToString();
                return propertyValue;
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return key;
            }
        }
        /// <summary>
        /// Gets the value from the device settings dictionary.
        /// Else returns null
        /// </summary>
        /// <returns>Value corresponding key of the passed setting</returns>
        /// <param name="key">Setting string for which value needs to be retrieved
        /// from the device settings dictionary</param>
        public static string GetDeviceSettingValue(string key)
        {
            string propertyValue;

            try
            {
                // A missing key is logged and yields null rather than throwing.
                propertyValue = AppConstants.DeviceSettings[key].ToString();
                return propertyValue;
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return null;
            }
        }

        /// <summary>
        /// Stores the key value pair in Settings (Memory)
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public static void StoreKeyValuePair(string key, string value)
        {
            try
            {
                // Null or empty values are never stored, so this method cannot clear a setting.
                // Keys other than the four below are ignored without logging.
                if (!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(key))
                {
                    switch (key)
                    {
                        case "RefreshTokenForFP":
                            Settings.RefreshTokenForFP = value;
                            break;
                        case "UsernameForFP":
                            Settings.UsernameForFP = value;
                            break;
                        case "UsernameForMFA":
                            Settings.UsernameForMFA = value;
                            break;
                        case "SessionIdForMFA":
                            Settings.SessionIdForMFA = value;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
            }
        }

        /// <summary>
        /// Gets the control version i.e. English (en) or Spanish(es) of the selected key
        /// </summary>
        /// <returns>The control value.</returns>
        /// <param name="key">Key.</param>
        public static string GetControlValue(string key)
        {
            string result;

            try
            {
                // Get the value from the corresponding language resource dictionary
                var controlValue = GetPropertyValue(key);

                // A value equal to its own key is treated as missing, since that is what
                // GetPropertyValue returns on failure.
                if (!string.IsNullOrWhiteSpace(controlValue) && !controlValue.Equals(key))
                {
                    result = controlValue;
                    return result;
                }

                if (controlValue.Equals(key))
                {
                    // Check if any language was selected other than English
                    if (!BrideLorMainApp.Language.Equals(EN_US))
                    {
                        // If any other language was selected and result was blank then get the value from the English dictionary
                        if (AppConstants.Controls_Eng.TryGetValue(key, out object value))
                        {
                            // For example, a key absent from the Spanish dictionary whose English
                            // value is "Save" yields "Save (en-us)". A non-string English value
                            // makes the cast throw, and the key is returned.
                            result = string.Format("{0} {1}", (string)value, "(en-us)");
                            return result;
                        }
                    }
                }
                // Also reached when the value is blank, or when English is selected and the key is
                // missing.
                result = key;
                return result;
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                result = key;
                return result;
            }
        }

        /// <summary>
        /// Counts the keys of the current language dictionary that contain the given key
        /// </summary>
        /// <returns>The number of matching keys.</returns>
        /// <param name="key">Key.</param>
        public static int GetKeyCount(string key)
        {
            try
            {
                // Get the matching keys from the corresponding language resource dictionary
                var controlValue = GetDictionaryByLanguage().Keys.Where(k => k.Contains(key)).ToList();
                return controlValue?.Count ?? 0;
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return 0;
            }
        }

        /// <summary>
        /// Gets the control image.
        /// </summary>
        /// <returns>The control image.</returns>
        /// <param name="key">Key.</param>
        public static ImageSource GetControlImage(string key)
        {
            ImageSource imageSource = null;

            // Check user language to decide
            var language = BrideLorMainApp.Language;

            // As in GetDictionaryByLanguage, the global language is compared as is. Any value
            // other than es-mx loads the base image name.
            switch (language)
            {
                case EN_US:
                    imageSource = ImageSource.FromFile(key); // Image name is the key passed itself
                    break;
                case ES_MX:
                    // For example, key "logo" loads "logo_spanish", so a file must exist under
                    // that name for Spanish.
                    imageSource = ImageSource.FromFile(key + "_spanish"); // Pass the same image name with _spanish appended
                    break;
                default:
                    imageSource = ImageSource.FromFile(key);
                    break;
            }
            return imageSource;
        }
    }
}
