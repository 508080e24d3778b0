/*
 * Mutable value type holding a single tap-lock flag; each copy keeps its own flag.
 */
namespace BrideLor
{
    public struct TapLockVars
    {
        public bool Locked;
    }
}
