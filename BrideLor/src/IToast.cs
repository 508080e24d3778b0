/*
 * Shows a short message styled as success or failure, single-line unless told otherwise.
 */
namespace BrideLor
{
    public interface IToast
    {
        void ShowToast(string toastMessage, bool isSuccess, bool isSingleLine = true);
    }
}
