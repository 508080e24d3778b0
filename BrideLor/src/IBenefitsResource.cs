namespace BrideLor
{
    /// <summary>
    /// Opens a benefits resource link outside the app (the platform's browser).
    /// </summary>
    public interface IBenefitsResource
    {
        void LoadWebView(string url);
    }
}
