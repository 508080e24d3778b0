/*
 * Declares a Xamarin.Forms TimePicker subclass that adds no members of its own.
 */
namespace BrideLor
{
    using Xamarin.Forms;

    public class CustomTimePicker : TimePicker
    {
    }
}
