/*
 * Declares an empty helper class whose only member is a parameterless constructor.
 */
namespace BrideLor
{
    public class ErrorHandlingHelper
    {
        public ErrorHandlingHelper()
        {
        }
    }
}
