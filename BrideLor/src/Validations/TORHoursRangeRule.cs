using System.Globalization;

namespace BrideLor.Validations
{
    /// <summary>
    /// The hours of one day of a time-off request must be a number above 0 and at most 24 (an
    /// overnight partial day whose start equals its end is 24 hours).
    /// </summary>
    public class TORHoursRangeRule<T> : IValidationRule<T>
    {
        const decimal MinimumHours = 0m;
        const decimal MaximumHours = 24m;

        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            var text = value as string;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            // The field shows hours as "#0.00" in the current culture.
            if (!decimal.TryParse(text.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out var hours))
            {
                return false;
            }

            return hours > MinimumHours && hours <= MaximumHours;
        }
    }
}
