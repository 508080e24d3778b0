/*
 * A StackLayout subclass that adds no members or behaviour of its own.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public class SegmentStackLayout : StackLayout
    {
        public SegmentStackLayout()
        {
           
        }

    }
}
