namespace BrideLor.Interfaces
{
    /// <summary>
    /// Represents the ability to share.
    /// </summary>
    public interface IShareable
    {
        /// <summary>
        /// Open the share intent with text.
        /// </summary>
        /// <param name="textToShare"></param>
        void OpenShareIntent(string textToShare);
    }
}
