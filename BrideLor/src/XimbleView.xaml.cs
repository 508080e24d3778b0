using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// Opens the scheduling app, or its store page when it is not installed.
    /// </summary>
    public partial class XimbleView : ContentPage
    {
        public XimbleView(XimbleViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
            DependencyService.Get<IActivityIndicator>()?.HideActivityIndicator();
        }
    }
}
