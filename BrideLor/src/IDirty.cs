/*
 * Settable flag that marks whether an object has been changed.
 */
namespace BrideLor
{
    public interface IDirty
    {
        bool IsDirty { get; set; }
    }
}
