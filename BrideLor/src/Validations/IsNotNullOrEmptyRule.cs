namespace BrideLor.Validations
{
    /// <summary>
    /// The is not null or Empty rule.
    /// </summary>
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        /// <summary>
        /// Gets or sets the validation message. The validation message holds the message the user is displayed when the validation fails.
        /// </summary>
        /// <value>
        /// The validation message.
        /// </value>
        public string ValidationMessage { get; set; }

        /// <summary>
        /// Checks the specified value.
        /// </summary>
        /// <returns><c>true</c>, if was checked, <c>false</c> otherwise.</returns>
        /// <param name="value">Value.</param>
        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }
            // Any value that is not a string fails, because the as-cast yields null. A
            // whitespace-only string also fails: "  " gives false, and 5 gives false.
            var validationValue = value as string;
            return !string.IsNullOrWhiteSpace(validationValue);
        }
    }
}
