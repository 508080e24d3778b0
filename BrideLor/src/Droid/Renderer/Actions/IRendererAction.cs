namespace BrideLor.Droid.Renderer.Actions
{
    /// <summary>
    /// Renderer action.
    /// </summary>
    public interface IRendererAction
    {   
        /// <summary>
        /// Execute the action.
        /// </summary>
        void Execute();
    }
}
