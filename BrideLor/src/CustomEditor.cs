/*
 * Editor subclass that adds nothing; its constructor only calls the base.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomEditor : Editor
    {
        public CustomEditor() : base()
        {
        }
    }
}
