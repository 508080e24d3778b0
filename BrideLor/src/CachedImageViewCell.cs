/*
 * Shows one cached profile picture per list row: each cell hosts a single FFImageLoading
 * CachedImage whose source comes from the bound item's ProfilePicture. One cell type reads
 * CompanyEmployee items and the other reads MyTeamModel items.
 */
using Xamarin.Forms;
using FFImageLoading.Forms;

namespace BrideLor
{
    public class CachedImageViewCell : ViewCell
    {
        readonly CachedImage cachedImage;
        public CachedImageViewCell()
        {
            this.cachedImage = new CachedImage();
            this.View = cachedImage;
        }

        protected override void OnBindingContextChanged()
        {
            // The source is cleared first so a recycled cell never shows the previous row's
            // picture. A binding context of any other type leaves the image empty.
            cachedImage.Source = null;
            var binding = this.BindingContext as CompanyEmployee;
            if (binding == null)
                return;
            // ProfilePicture is the picture's address; an empty one leaves the image blank.
            cachedImage.Source = binding.ProfilePicture;
            base.OnBindingContextChanged();
        }
    }

    public class CachedEmployeeImageViewCell : ViewCell
    {
        readonly CachedImage cachedImage;
        public CachedEmployeeImageViewCell()
        {
            this.cachedImage = new CachedImage();
            this.View = cachedImage;
        }

        protected override void OnBindingContextChanged()
        {
            cachedImage.Source = null;
            var binding = this.BindingContext as MyTeamModel;
            if (binding == null)
                return;
            cachedImage.Source = binding.ProfilePicture;
            base.OnBindingContextChanged();
        }
    }
}
