/*
 * Page that shows one article: it builds a view model from the given article, binds itself to it,
 * and on iOS only sets the title from its StyleId and that binding context.
 */
using BrideLor.Helpers;
using BrideLor.Models.CompanyNews;
using BrideLor.ViewModels.CompanyNews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FormsToolkit;

namespace BrideLor.Views.CompanyNews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticleDetailsView : ContentPage, ITapLock
    {
        public ArticleDetailsViewModel _vm { get; private set; }

        public ArticleDetailsView(Article selectedArticle)
        {
            InitializeComponent();
            _vm = new ArticleDetailsViewModel(selectedArticle);
            BindingContext = _vm;
            // Runs after BindingContext is set, because the iOS title is built from it.
            LoadUIControls();
        }

        private void LoadUIControls()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                ArticleDetails.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
        }

        public TapLockVars TapLockVars { get; set; }
    }
}
