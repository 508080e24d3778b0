namespace BrideLor.Droid.Renderer.Actions
{
    /// <summary>
    /// A chain of renderer actions. Execute each action until completed, or continue if conditions are met.
    /// </summary>
    public interface IRendererActionChain
    {
        /// <summary>
        /// Execute the action
        /// </summary>
        /// <returns>The next action after execution</returns>
        IRendererAction Handle();
    }
}
