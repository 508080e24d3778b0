/*
 * Declares a parameterless constructor and a HandleError method, both with empty bodies.
 */
using BrideLor.Services;

namespace BrideLor.ViewModels.PayDetails
{
    public class PayDetailsErrorHandler
    {
        public PayDetailsErrorHandler()
        {

        }

        public void HandleError()
        {
        }
    }
}
