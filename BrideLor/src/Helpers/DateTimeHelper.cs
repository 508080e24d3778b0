using System;
using System.Globalization;
using Humanizer;

namespace BrideLor.Helpers
{
    /// <summary>
    /// Formatting helpers. The en-US methods give fixed strings that do not depend on the device
    /// locale. The "InCurrentCulture" methods follow BrideLorMainApp.Language, and creating that
    /// CultureInfo throws if Language is not a valid culture name.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        ///     Returns this current datetime in this string format: MM/dd/yyyy
        /// </summary>
        public static string GetCurrentDateTime()
        {
            // _dateFormat has no time fields, so this gives the same string as GetCurrentDate.
            return DateTime.Now.ToString(_dateFormat, EngCulture);
        }

        /// <summary>
        ///     Returns today's date according to this string format: MM/dd/yyyy
        /// </summary>
        public static string GetCurrentDate()
        {
            var date = DateTime.Now;
            // Rebuilding from year, month and day drops the time of day.
            var currentDate = new DateTime(date.Year,date.Month,date.Day);
            return currentDate.ToString(_dateFormat, EngCulture);
        }


        public static string GetCurrentYearFirstDate()
        {
            var date = DateTime.Now;
            // January 1 of the current local year.
            var currentDate = new DateTime(date.Year, 1, 1);
            return currentDate.ToString(_dateFormat, EngCulture);
        }
        #region String conversion methods

        /// <summary>
        ///     Converts a System.DateTime object to a locale independent string
        /// </summary>
        /// <param name="date"> System.DateTime object to convert</param>
        /// <returns>
        ///     locale independent string converted from passed in date. The format is MM/dd/yyyy where 12/21/2015 is Dec 21st
        ///     2015.
        /// </returns>
        public static string Get_enUS_DateString(DateTime date)
        {
            return date.ToString(_dateFormat, EngCulture);
        }

        /// <summary>
        /// Converts a System.DateTime object to a locale independent string
        /// </summary>
        /// <param name="date"> System.DateTime object to convert</param>
        /// <returns>
        /// locale independent string converted from passed in date. The format is MM/dd/yyyy hh:mm:ss tt where 12/21/2015 01:20:30 PM is Dec 21st 2015 at 1:20:30 PM.
        /// </returns>
        public static string Get_enUS_DateTimeString(DateTime date)
        {
            return date.ToString(_datetimeFormat, EngCulture);            
        }

        /// <summary>
        ///     Converts a System.DateTime object to a localized string according to the the app language
        /// </summary>
        /// <param name="date"> System.DateTime object to convert</param>
        /// <returns>localized string converted from passed in date</returns>
        public static string Get_DateStringInCurrentCulture(DateTime date)
        {
            // "D" is the long date pattern, so month and weekday names come from the app language.
            return date.ToString("D", new CultureInfo(BrideLorMainApp.Language));
        }

        /// <summary>
        ///     Converts a System.DateTime object to a localized string according to the app language
        /// </summary>
        public static string Get_ShortDateStringInCurrentCulture(DateTime date)
        {
            return date.ToString("d", new CultureInfo(BrideLorMainApp.Language));
        }

        /// <summary>
        ///     Converts a System.DateTime object to a localized time-of-day string according to the culture defined by the app
        ///     language
        /// </summary>
        /// <param name="dateTime"> System.DateTime object to convert</param>
        /// <returns>localized string converted from passed in date</returns>
        public static string Get_TimeStringInCurrentCulture(DateTime dateTime)
        {
            // hh is the 12-hour clock with a leading zero. tt takes the AM/PM designator from the
            // app culture, and some cultures have none.
            return string.Format(new CultureInfo(BrideLorMainApp.Language), "{0:hh:mm tt}", dateTime);
        }

        /// <summary>
        ///     Converts a decimal amount to a currency string in the en-US culture
        /// </summary>
        /// <param name="value"> decimal value amount to convert</param>
        /// <returns>currency string converted from passed in amount</returns>
        public static string Get_enUS_CurrencyString(decimal value)
        {
            // For example 1234.5 gives "$1,234.50". The currency symbol and two decimals always
            // come from en-US.
            return value.ToString("C", EngCulture);
        }

        /// <summary>
        ///     Converts a decimal into a unlocalized number string with commas separating thousandths.  Used to display values in
        ///     input fields when a mask is not applicable
        /// </summary>
        /// <param name="value">decimal value to convert</param>
        /// <returns>formatted string converted from passed in value</returns>
		public static string Get_enUS_FormattedNumberString(decimal value)
		{
			// For example 1234.5 gives "1,234.50": two decimals with comma grouping.
			return value.ToString("N", EngCulture);
		}

        #endregion

        /// <summary>
        /// Fixed culture, so the strings built with it are the same on every device locale.
        /// </summary>
        public static readonly CultureInfo EngCulture = new CultureInfo("en-US");

        private static string _dateFormat = "MM/dd/yyyy";
        private static string _datetimeFormat = "MM/dd/yyyy hh:mm:ss tt";

        #region Humanize methods

        /// <summary>
        ///     Returns a string representing the approval date relative to the current server time.
        /// </summary>
        /// <param name="dateApproved">date to format</param>
        /// <returns>
        ///     a localized "today" or "yesterday" label when applicable.  Otherwise, will return
        ///     the date formatted as the local date
        /// </returns>
        public static string Get_ApprovalDateStringInCurrentCulture(DateTime dateApproved)
        {
            // MinValue means the server time has not been set yet. Until then the device clock
            // decides what counts as "today".
            var dateNow = (Util.Instance.ServerTime != DateTime.MinValue) ? Util.Instance.ServerTime : DateTime.Now;
            
            // Only calendar dates are compared: 23:50 yesterday against 00:10 now gives 1. A
            // future date gives a negative value and falls through to the short date.
            double daysDiff = (dateNow.Date - dateApproved.Date).Days;
            if (daysDiff == 0)
                return ResourceHandler.GetControlValue("lblTodayLowerCase");

            if (daysDiff == 1)
                return ResourceHandler.GetControlValue("lblYesterdayLowerCase");

            return dateApproved.ToString("d", new CultureInfo(BrideLorMainApp.Language));
        }

        /// <summary>
        ///     Uses Humanizer to return a string representing the date "humanized" per a wide range of standard time conventions
        /// </summary>
        /// <param name="date"> date to humanize</param>
        /// <returns>The date formatted with a Sentence capitalization, ex. Yesterday instead of yesterday</returns>
        public static string HumanizeDateForArticles(DateTime? date)
        {
            // The reference is midnight today, not the current time, so any moment of today counts
            // relative to 00:00.
            var article = date.Humanize(
                false,
                DateTime.Now.Date,
                new CultureInfo(BrideLorMainApp.Language)
            );
            // Both the English and Spanish Humanizer outputs are matched, so the culture list must
            // stay in step with these cases.
            switch (article.ToLower())
            {
                case "now":
                case "ahora":
                    return ResourceHandler.GetPropertyValue("lblToday");
                case "yesterday":
                case "ayer":
                    return article.Transform(To.SentenceCase);
                default:
                    return article.Transform(To.SentenceCase);
            }
        }

        public static string HumanizeDateForChat(DateTime? date)
        {
            var language = "en-us";
            // This is always humanized in en-US so the English word patterns below can be parsed.
            // Only "now" is localised.
            var lblHumanize = date.Humanize(
                false,
                DateTime.Now,
                new CultureInfo(language)
            );
            switch (lblHumanize.ToLower())
            {
                case "now":
                    // Any app language other than "en-us" gets the Spanish word.
                    return BrideLorMainApp.Language == language ? lblHumanize.ToLower() : "ahora";
                case "yesterday":
                    return "1d";
                default:
                    //Data customer wants to shorten dates to X. For instance, 12 hours should display 12h
                    if (lblHumanize.Split(' ').Length < 2)
                        return lblHumanize;
                    var firstWord = lblHumanize.Truncate(1, "", Truncator.FixedNumberOfWords, TruncateFrom.Right);
                    var secondWord = lblHumanize.Truncate(2, Truncator.FixedNumberOfWords, TruncateFrom.Right).Split(' ')[1];
                    var datePart = "{0}{1}".FormatWith(firstWord, secondWord.Substring(0, 1));
                    //English cultures will format 0 seconds to "a second" and "a" minutes so we must correct for it
                    return datePart
                        .Replace("an", "1")
                        .Replace("one", "1")
                        .Replace("a", "1")
                        ;
            }
        }

        public static string Get_ShortDateStringForImmunization(string utcDateString)
        {
            try
            {
                // Keeping only the part before "T" stops the time and offset from shifting the day
                // on conversion, e.g. "yyyy-MM-ddTHH:mm:ssZ" becomes "yyyy-MM-dd".
                var dateTimeOnlyStr = utcDateString.Split(new[] { "T" }, StringSplitOptions.None).Length == 2
                    ? utcDateString.Split(new[] { "T" }, StringSplitOptions.None)[0]
                    : utcDateString;
                // Convert.ToDateTime parses with the current thread culture.
                var dateTime = Convert.ToDateTime(dateTimeOnlyStr);
                return dateTime.ToString("d", new CultureInfo(BrideLorMainApp.Language));
            }
            catch (Exception)
            {
                // This is not expected, but just as a safeguard, fall back on existing behavior in case of error
                return Convert.ToDateTime(utcDateString).ToString("d", new CultureInfo(BrideLorMainApp.Language));
            }
        }

        #endregion

        #region Culture validated format and conversion methods

        /// <summary>
        ///     Gets the corresponding TimeSpan. If the passed in reference is null, returns 9AM if isStart is true,
        ///     5PM if isStart is false
        /// </summary>
        /// <param name="dt">value used to get TimeSpan</param>
        /// <param name="isStart"> selects the default time used when dt is null</param>
        public static TimeSpan GetTimeSpan(DateTime? dt, bool isStart)
        {
            // A missing value defaults to 09:00 for a start and 17:00 for an end.
            if (dt == null)
            {
                if (!isStart)
                    return new TimeSpan(17, 0, 0);
                else
                    return new TimeSpan(9, 0, 0);
            }
            var date = dt.Value;
            // The date part and milliseconds are dropped.
            return new TimeSpan(date.Hour, date.Minute, date.Second);
        }

        #endregion
        /// <summary>
        /// Converts a timestamp from Unix into a DateTime object
        /// </summary>
        public static DateTime FromUnixTime(long unixTimeMillis)
        {
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // The input is in milliseconds, not seconds. 86400000 gives midnight UTC one day after
            // the epoch, and the result has Kind Utc.
            return epoch.AddMilliseconds(unixTimeMillis);
        }
    }
}
