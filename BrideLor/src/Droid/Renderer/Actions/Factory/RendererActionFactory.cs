/*
 * Picks one renderer action for a navigation page property change by asking a chain of handlers in
 * order and taking the first non-null result.
 */
using System.Linq;

namespace BrideLor.Droid.Renderer.Actions.Factory
{
    public class RendererActionFactory
    {
        /// <summary>
        /// Select is deferred, so Handle runs only until one handler returns non-null; null if none
        /// does.
        /// </summary>
        public static IRendererAction CreateCustomNavigationRendererAction(
            ToolbarInfo toolbarInfo,
            string propertyName,
            CustomNavigationPage navigationPage) =>
            RendererActionChainHandlerFactory
                .CreateRendererActionHandlers(toolbarInfo, propertyName, navigationPage)
                .Select(chainHandler => chainHandler.Handle())
                .FirstOrDefault(handler => handler != null);
    }
}
