/*
 * Exposes a settable IsValid flag for types that track their own validity.
 */
namespace BrideLor.Validations
{
    public interface IValidity
    {
        bool IsValid { get; set; }
    }
    
}
