using System.Text.RegularExpressions;

namespace BrideLor.Validations
{
    /// <summary>
    /// Passes an empty value (the e-mail fields are optional) or a value shaped like
    /// name@domain.tld, without spaces.
    /// </summary>
    public class EmailRule<T> : IValidationRule<T>
    {
        static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            var email = value as string;
            if (string.IsNullOrWhiteSpace(email))
            {
                return true;
            }

            return EmailPattern.IsMatch(email.Trim());
        }
    }
}
