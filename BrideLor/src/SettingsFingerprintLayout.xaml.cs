/*
 * Sets the fingerprint label from a resource chosen by runtime platform when the layout is built.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class SettingsFingerprintLayout : StackLayout
    {
        public SettingsFingerprintLayout()
        {
			InitializeComponent();
            // Must follow InitializeComponent, which creates lblFingerprint from the XAML.
            LoadUIControls();
        }

        void LoadUIControls()
        {
            // Platforms other than iOS and Android leave the label text unchanged.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    lblFingerprint.Text = ResourceHandler.GetPropertyValue("lblFingerprint_iOS");
                    break;
                case Device.Android:
                    lblFingerprint.Text = ResourceHandler.GetPropertyValue("lblFingerprint_Android");
                    break;
            }
        }
    }
}
