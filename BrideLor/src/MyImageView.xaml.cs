/*
 * Shows an image page bound to a view model built from the given URL and file name, and marks a
 * shared sub-view flag while the page is on screen.
 */
using Xamarin.Forms;
using BrideLor.ViewModels;

namespace BrideLor
{
    public partial class MyImageView : ContentPage
    {
        MyImageViewModel _vm;

        public MyImageView(string imageUrl, string fileName)
        {
            InitializeComponent();

            _vm = new MyImageViewModel(imageUrl, fileName);

            BindingContext = _vm;

            // Only on iOS the title is computed, after BindingContext is set, because the call
            // receives that context.
            if (Device.RuntimePlatform == "iOS")
            {
                this.FindByName<ContentPage>("vwMyImage").Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            AppConstants.SubView = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clears the flag set in OnAppearing.
            AppConstants.SubView = false;
        }
    }
}
