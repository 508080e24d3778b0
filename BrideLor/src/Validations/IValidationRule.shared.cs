/*
 * Check tests a value of T, and ValidationMessage holds the text to show on failure.
 */
namespace BrideLor.Validations
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
    
}
