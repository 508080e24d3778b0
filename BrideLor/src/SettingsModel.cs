/*
 * Declares a class with no members and a constructor that does nothing.
 */
namespace BrideLor
{
    public class SettingsModel
    {
        public SettingsModel()
        {

        }
    }
}
