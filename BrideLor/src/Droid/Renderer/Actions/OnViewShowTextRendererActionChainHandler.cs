/*
 * Decides whether a navigation change should show a page title in the toolbar, returning an
 * OnViewShowText action that carries the title from ToolbarTitleValue, or null.
 */
using System;
using BrideLor;

namespace BrideLor.Droid.Renderer.Actions
{
    public class OnViewShowTextRendererActionChainHandler : IRendererActionChain
    {
        private const string CurrentPagePropertyName = "CurrentPage";
        private const string HomePageViewName = "HomePageView";
        private const string DocumentPdfViewName = "DocumentPdfView";
        private readonly ToolbarInfo _toolbarInfo;
        private readonly string _propertyName;
        private readonly CustomNavigationPage _navigationPage;

        public OnViewShowTextRendererActionChainHandler(ToolbarInfo toolbarInfo, string propertyName, CustomNavigationPage navigationPage)
        {
            _toolbarInfo = toolbarInfo;
            _propertyName = propertyName;
            _navigationPage = navigationPage;
        }

        public IRendererAction Handle()
        {
            if (!_propertyName.Equals(CurrentPagePropertyName))
            {
                return null;
            }

            // The title is computed from StyleId and BindingContext before the page filter below,
            // so it runs for home and PDF pages too.
            var newTitle = ToolbarTitleValue.GetNewPageTitle(_navigationPage.CurrentPage.StyleId, _navigationPage.CurrentPage.BindingContext);

            // Home and PDF pages keep their toolbar as is. Any other page gets a title action,
            // which can come alongside an image action from the other handler when
            // IsToolbarImageVisible is set.
            if (!_propertyName.Equals(CurrentPagePropertyName) || 
                _navigationPage.CurrentPage.StyleId.Equals(HomePageViewName) || 
                _navigationPage.CurrentPage.StyleId.Equals(DocumentPdfViewName))
            {
                return null;
            }

            return new OnViewShowText(_navigationPage, _toolbarInfo, newTitle);
        }
    }
}
