/*
 * Shows a loading view for one app feature, bound to a LoadingTemplateViewModel built for it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class LoadingTemplate : ContentView
    {
        LoadingTemplateViewModel _loadingViewModel;

        public LoadingTemplate(AppConstants.AppFeature feature)
        {
            InitializeComponent();
            BindingContext = new LoadingTemplateViewModel(feature);
            // Keeps a typed reference to that same view model.
            _loadingViewModel = (LoadingTemplateViewModel)BindingContext;
        }
    }
}
