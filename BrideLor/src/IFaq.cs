/*
 * Supplies the URL of the FAQ file as a string.
 */
namespace BrideLor
{
    public interface IFaq
    {
        string GetFileUrl();
    }
}
