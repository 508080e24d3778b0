/*
 * Entry subclass, not a SearchBar, that adds nothing beyond a base constructor call.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public class SearchBarV2 : Entry
    {
        public SearchBarV2() : base()
        {
        }
    }
}
