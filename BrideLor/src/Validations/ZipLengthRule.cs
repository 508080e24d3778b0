using System.Linq;

namespace BrideLor.Validations
{
    /// <summary>
    /// Passes a US zip code of 5 digits or a ZIP+4 of 9 digits, as "12345", "12345-6789" or
    /// "123456789". An empty value is left to IsNotNullOrEmptyRule and passes here.
    /// </summary>
    public class ZipLengthRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            var zip = value as string;
            if (string.IsNullOrWhiteSpace(zip))
            {
                return true;
            }

            zip = zip.Trim();
            // Only digits and a single hyphen after the fifth digit are allowed.
            var hyphen = zip.IndexOf('-');
            if (hyphen >= 0 && (hyphen != 5 || zip.LastIndexOf('-') != hyphen))
            {
                return false;
            }

            var digits = zip.Replace("-", string.Empty);
            if (!digits.All(char.IsDigit))
            {
                return false;
            }

            return hyphen < 0 ? digits.Length == 5 || digits.Length == 9 : digits.Length == 9;
        }
    }
}
