/*
 * Shows a home tile in its error state: it styles the labels and makes the whole grid tappable, so
 * a tap either asks the tile's view model to reload or shows a no-connection alert.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorTemplate : ContentView, ITapLock
    {
        private ErrorTemplateViewModel _errorViewModel;
        public TapLockVars TapLockVars { get; set; }
        public ErrorTemplate(AppConstants.AppFeature feature, HomeTileViewModel homeTileViewModel)
        {
            InitializeComponent();
            BindingContext = new ErrorTemplateViewModel(feature, homeTileViewModel);
            // The typed view model is kept in a field so ReloadTile can reach HomeTileVM without
            // casting BindingContext again.
            _errorViewModel = (ErrorTemplateViewModel)BindingContext;
            LoadUIControls();
        }

        private void LoadUIControls()
        {
            //Add Styles
            lblTileName.Style = DeviceStyles.GetStyle_TileTitle();
            lblError.Style = DeviceStyles.GetStyle_TileContentText();
            lblTapToRefresh.Style = DeviceStyles.GetStyle_TileRefresh();
            //Add Tap Gesture to whole tile
            var gridTapGesture = new TapGestureRecognizer();
            // The recognizer is on gridError, so a tap anywhere on the tile runs ReloadTile, not
            // only a tap on the refresh label.
            gridTapGesture.Tapped += ReloadTile;
            gridError.GestureRecognizers.Add(gridTapGesture);
        }

        void ReloadTile(object sender, EventArgs args)
        {
            // When AcquireTapLock returns false, the tap is ignored.
            if (this.AcquireTapLock())
            {
                // The reload runs only when the network is reachable; otherwise the user sees an
                // alert and the tile stays as it is.
                if (BrideLorMainApp.IsNetworkReachable)
                {
                    _errorViewModel.HomeTileVM.ReloadTile();
                }
                else
                {
                    AlertsHelper.DisplayAlertWithDictionaryData(nameof(TranslationExtension.ConnectionErrorTitle), nameof(TranslationExtension.NoConnectionMessage), nameof(TranslationExtension.AlertOk));
                }
            }
        }
    }
}
