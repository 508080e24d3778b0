/*
 * Holds the time-off page's named root, request button and retry-loading view.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public partial class NewTimeOffView
    {
        private NewTimeOffView vwNewTimeOffView;
        private Button btnRequestTimeOff;
        private RetryLoadingView TORRefreshObj;
    }
}
