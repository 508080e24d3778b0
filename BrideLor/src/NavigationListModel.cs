/*
 * Holds a single settable Title string; the constructor does nothing.
 */
namespace BrideLor
{
    public class NavigationListModel
    {
        public NavigationListModel()
        {

        }

        public string Title { get; set; }

    }
}
