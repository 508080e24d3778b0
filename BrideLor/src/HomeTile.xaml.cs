/*
 * Builds a tile view for one app feature, bound to a HomeTileViewModel for that feature; Refresh
 * asks that view model to reload.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class HomeTile : ContentView
    {
        public AppConstants.AppFeature Feature { get; private set; }

        public HomeTile(AppConstants.AppFeature feature)
        {
            // The feature name becomes both StyleId and AutomationId.
            this.StyleId = feature.ToString();
            this.AutomationId = feature.ToString();
            InitializeComponent();
            BindingContext = new HomeTileViewModel(feature);
            this.Feature = feature;
        }

        /// <summary>
        /// Relies on BindingContext still being the HomeTileViewModel set in the constructor, or
        /// the cast throws.
        /// </summary>
        public void Refresh(AppConstants.AppFeature feature)
        {
            ((HomeTileViewModel)BindingContext).ReloadTile();
        }
    }
}
