using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// Adds no behaviour of its own; only its type differs from Entry.
    /// </summary>
    public class LoginEntry: Entry
    {
        public LoginEntry()
        {
            
        }
    }
}
