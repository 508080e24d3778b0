/*
 * A Grid subclass that adds no members or behaviour of its own.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public class SegmentGrid : Grid
    {
        public SegmentGrid()
        {
          
        }
    }
}
