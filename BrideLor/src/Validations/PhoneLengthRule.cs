using System.Linq;

namespace BrideLor.Validations
{
    /// <summary>
    /// Passes an empty value (the phone fields are optional) or a number of exactly 10 digits.
    /// Formatting is ignored, so "(555) 123-4567" and the stored "|555|1234567|" both pass.
    /// </summary>
    public class PhoneLengthRule<T> : IValidationRule<T>
    {
        const int PhoneDigits = 10;

        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            var phone = value as string;
            if (string.IsNullOrWhiteSpace(phone))
            {
                return true;
            }

            return phone.Count(char.IsDigit) == PhoneDigits;
        }
    }
}
