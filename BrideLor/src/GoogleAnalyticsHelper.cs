/*
 * Declares an empty helper class whose only member is a parameterless constructor.
 */
using Xamarin.Essentials;

namespace BrideLor
{
    public class GoogleAnalyticsHelper
    {
        public GoogleAnalyticsHelper()
        {
        }

    }
}
