/*
 * Builds the two toolbar handlers for one property change, image handler first and text handler
 * second, each given the same toolbar views, property name and navigation page.
 */
using System.Collections.Generic;

namespace BrideLor.Droid.Renderer.Actions.Factory
{
    public class RendererActionChainHandlerFactory
    {
        public static List<IRendererActionChain> CreateRendererActionHandlers(ToolbarInfo toolbarInfo, string propertyName, CustomNavigationPage navigationPage)
        {
            return new List<IRendererActionChain>()
            {
                new OnViewShowImageRendererActionChainHandler(toolbarInfo, propertyName, navigationPage),
                new OnViewShowTextRendererActionChainHandler(toolbarInfo, propertyName, navigationPage)
            };
        }
    }
}
