using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace BrideLor
{
    public static class ChatHelper
    {
        /// <summary>
        /// Builds up to two upper-case initials from a full name. Example: "Mary Ann Smith Jr."
        /// loses the dot and then the suffix, and becomes "MS". A name made only of digits or
        /// symbols comes out as an empty string.
        /// </summary>
        public static string GetNameInitials(string fullname)
        {
            // A null name or the literal "..." gives "!" rather than initials.
            if (fullname == null || fullname == "...") return "!";

            // remove punctuation, symbols, control characters and digits
            var name = Regex.Replace(fullname, @"[\p{P}\p{S}\p{C}\p{N}]+", "");

            // collapse all space-like characters
            name = System.Text.RegularExpressions.Regex.Replace(name, @"\p{Z}+", " ");

            // remove common suffices from the atom/segment at the end of the string only
            name = System.Text.RegularExpressions.Regex.Replace(
                name.Trim(),
                @"\s+(?:[JS]R|I{1,3}|I[VX]|VI{0,3})$", "", RegexOptions.IgnoreCase);

            // Extract the first and last segment
            name = System.Text.RegularExpressions.Regex.Replace(
                name,
                @"^(\p{L})[^\s]*(?:\s+(?:\p{L}+\s+(?=\p{L}))?(?:(\p{L})\p{L}*)?)?$",
                "$1$2").Trim();
            //If it is more than two characters long, cut it off
            if (name.Length > 2) name = name.Substring(0, 2);
            // If the extraction pattern does not match, as with four words, the cleaned name is
            // cut to its first two characters. "Anna Maria Lisa Berg" gives "AN".
            return name.ToUpperInvariant();
        }
        /// <summary>
        /// An empty value maps to the "char" entry. A value whose first character is a lower-cased
        /// Latin letter maps to that letter's entry. If a key is missing from ChatColors,
        /// default(Color) is returned.
        /// </summary>
        public static Color GetNameInitialsColor(string nameInitials)
        {
            Color initialsColor;
            if (String.IsNullOrEmpty(nameInitials))
            {
                AppConstants.ChatColors.TryGetValue("char", out initialsColor);
                return initialsColor;
            }
            //Take the first char in the string
            var firstChar = nameInitials.Substring(0, 1).ToLower();

            //Regex
            var regexOnlyChar = new Regex("[a-z]");
            var regexOnlyNum = new Regex("[0-9]"); 

            // Only a-z counts here, so accented or non-Latin first letters fall through.
            if (regexOnlyChar.IsMatch(firstChar))
            {
                //If it only has letter, access from dictionary
                AppConstants.ChatColors.TryGetValue(firstChar, out initialsColor);
            }
            else if(regexOnlyNum.IsMatch(nameInitials))
            {
                AppConstants.ChatColors.TryGetValue("num", out initialsColor);
            }
            else
            {
                AppConstants.ChatColors.TryGetValue("char", out initialsColor);
            }
            return initialsColor;
        }
    }
}
