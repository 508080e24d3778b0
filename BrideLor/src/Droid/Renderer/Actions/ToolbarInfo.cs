/*
 * Holds the toolbar's image and title views that the show-image and show-text actions toggle.
 */
using Android.Widget;

namespace BrideLor.Droid.Renderer.Actions
{
    public class ToolbarInfo
    {
        public ToolbarInfo(ImageView toolbarImage, TextView toolbarText)
        {
            ToolbarImage = toolbarImage;
            ToolbarText = toolbarText;
        }

        public ImageView ToolbarImage { get; }
        public TextView ToolbarText { get; }
    }
}
