/*
 * Decides whether a navigation change should show the toolbar image, returning an OnViewShowImage
 * action or null.
 */
namespace BrideLor.Droid.Renderer.Actions
{
    public class OnViewShowImageRendererActionChainHandler : IRendererActionChain
    {
        private const string CurrentPagePropertyName = "CurrentPage";
        private const string HomePageViewName = "HomePageView";
        private readonly ToolbarInfo _toolbarInfo;
        private readonly string _propertyName;
        private readonly CustomNavigationPage _navigationPage;

        public OnViewShowImageRendererActionChainHandler(ToolbarInfo toolbarInfo, string propertyName, CustomNavigationPage navigationPage)
        {
            _toolbarInfo = toolbarInfo;
            _propertyName = propertyName;
            _navigationPage = navigationPage;
        }

        public IRendererAction Handle()
        {
            // && binds tighter than ||, so an action is made only for CurrentPage changes where
            // the page is HomePageView or the image is already flagged visible; with
            // IsToolbarImageVisible set, any page qualifies. StyleId must be non-null.
            if (!_propertyName.Equals(CurrentPagePropertyName) ||
                !_navigationPage.CurrentPage.StyleId.Equals(HomePageViewName) && !_navigationPage.IsToolbarImageVisible)
            {
                return null;
            }

            return new OnViewShowImage(_navigationPage, _toolbarInfo);
        }
    }
}
