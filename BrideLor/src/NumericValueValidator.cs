using Xamarin.Forms;
using System;
using System.Globalization;

namespace BrideLor
{
    public class NumericValueValidator
    {
        /// <summary>
        /// Trims entry text to the digit limits. Each call makes at most one change: it removes one
        /// character, or clears or reformats the text.
        /// </summary>
        public static void FormatValue(Entry entry, int preDecimalPlaces, int decimalPlaces)
        {
            var inputValue = entry.Text;

            // Check if string variable inputValue equals to "0.00", then set the Entry's text to empty
            if ("0.00".Equals(inputValue))
            {
                // Setting the entry.Text to empty so that placeholder gets set and will allow user to enter a value
                entry.Text = string.Empty;
                return;
            }
            // Check If string variable inputValue is null or empty, clear the entry and return
            if (string.IsNullOrWhiteSpace(inputValue))
            {
                inputValue = string.Empty;
                entry.Text = inputValue;
                return;
            }
            // Check if string variable inputValue equals to ".", then set it to 0. to enter a value
            if (inputValue.Equals("."))
            {
                inputValue = "0.";
                entry.Text = inputValue;
                return;
            }
            // Check if string variable inputValue contains more than one "." then remove the last character
            int dotCount = 0;
            foreach (char c in inputValue)
            {
                if (c == '.')
                    dotCount++;

                if (dotCount > 1)
                {
                    // When input grows one character at a time, removing the last character drops
                    // the dot just typed. For example, "1.5." becomes "1.5".
                    inputValue = inputValue.Remove(inputValue.Length - 1);
                    entry.Text = inputValue;
                    return;
                }
            }

            // Step 2. Check decimal places validation
            if (inputValue.Contains("."))
            {
                string[] hoursSplit = inputValue.Split('.');
                // Only the fraction is checked when a dot is present, so the whole-number part is
                // then not limited by preDecimalPlaces.
                if (hoursSplit[1].Length > decimalPlaces)
                {
                    inputValue = hoursSplit[0] + "." + hoursSplit[1].Remove(hoursSplit[1].Length - 1);
                    // The format shows decimalPlaces decimals. For example, with decimalPlaces 2,
                    // "1.234" is cut to "1.23" and shown as "1.23".
                    entry.Text = Convert.ToDecimal(inputValue, CultureInfo.InvariantCulture).ToString("F" + decimalPlaces, CultureInfo.InvariantCulture);
                    return;
                }
            }

            // Step 3. Check Pre decimal places validation
            else if (inputValue.Length > preDecimalPlaces)
            {
                // For example, with preDecimalPlaces 2, "123" becomes "12".
                inputValue = inputValue.Remove(inputValue.Length - 1);
                entry.Text = inputValue;
                return;
            }
        }
    }
}
