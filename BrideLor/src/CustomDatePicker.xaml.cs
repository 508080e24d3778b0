/*
 * Subclasses DatePicker without adding members or behaviour.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomDatePicker : DatePicker
    {
        public CustomDatePicker()
        {
        }
    }
}
