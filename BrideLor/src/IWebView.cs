/*
 * Loads the given URL into a web view.
 */
namespace BrideLor {
    public interface IWebView {
        void LoadWebView(string url);
    }
}
