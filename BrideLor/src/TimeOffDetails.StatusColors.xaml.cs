/*
 * Builds the page and registers accepted, denied and pending status colors as page resources keyed
 * by name.
 */
using BrideLor.Services;
using Plugin.Connectivity;
using Xamarin.Forms;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace BrideLor
{
	public partial class TimeOffDetails : ContentPage
	{
        public TimeOffDetails()
		{
			InitializeComponent();

            #region Resources

            // Assigning a new dictionary after InitializeComponent replaces whatever Resources the
            // page held at that point, so only these three keys remain.
            Resources = new ResourceDictionary();
            // Each entry gives Android and iOS the same color, so a status shows identically on
            // both.
            Resources.Add("AcceptedColor", new OnPlatform<Color>
            {
                Android = AppConstants.ColorGreen2,
                iOS = AppConstants.ColorGreen2
            });
            Resources.Add("DeniedColor", new OnPlatform<Color>
            {
                Android = AppConstants.ColorRed3,
                iOS = AppConstants.ColorRed3,
            });
            Resources.Add("PendingColor", new OnPlatform<Color>
            {
                Android = AppConstants.ColorGray3,
                iOS = AppConstants.ColorGray3
            });
            #endregion
        }
    }
}
