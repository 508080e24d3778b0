/*
 * Declares an empty helper class whose only member is a parameterless constructor.
 */
using Plugin.Connectivity;

namespace BrideLor
{
    public class RateThisAppHelper
    {
        public RateThisAppHelper()
        {
        }
    }
}
