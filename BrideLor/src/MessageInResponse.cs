/*
 * Carries one message text in a plain settable string property.
 */
using Newtonsoft.Json;

namespace BrideLor
{
    public class MessageInResponse
    {
        public string Message { get; set; }
    }
}
