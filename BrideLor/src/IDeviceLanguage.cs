/*
 * Returns the device's language setting as a string.
 */
namespace BrideLor
{
    public interface IDeviceLanguage
    {
        string GetDeviceLanguage();
    }
}
