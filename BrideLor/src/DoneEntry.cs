/*
 * Entry subclass that adds nothing; its constructor only calls the base.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public class DoneEntry : Entry
    {
        public DoneEntry() : base()
        {

        }
    }
}
