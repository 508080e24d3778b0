/*
 * Exposes the tap-lock state; TapLockVars is a struct, so assign a whole new value to change it.
 */
namespace BrideLor
{
    public interface ITapLock
    {
        TapLockVars TapLockVars { get; set; }
    }
}
