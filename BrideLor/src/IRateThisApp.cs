/*
 * Shows a prompt asking the user to rate the app.
 */
namespace BrideLor
{
    public interface IRateThisApp
    {
        void ShowRateThisApp();
    }
}
