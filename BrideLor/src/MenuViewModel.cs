/*
 * Names the menu page through PageName and adds nothing else to ViewModelBase.
 */
using BrideLor.ViewModels;

namespace BrideLor
{
    public class MenuViewModel : ViewModelBase
    {
        #region Constructor
        public string PageName => "Menu";
        public MenuViewModel()
        {
        }
        #endregion
    }
}
