/*
 * Sets whether the status bar is drawn translucent.
 */
namespace BrideLor
{
    public interface IStatusBar
    {
        void StatusBarTranslucent(bool translucent);
    }
}
