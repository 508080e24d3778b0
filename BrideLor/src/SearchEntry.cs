using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// The chat directory's search box: an Entry the Android renderer draws without its underline.
    /// </summary>
    public class SearchEntry : Entry
    {
    }
}
