/*
 * Hands the login view model to the dashboard; it is set once at construction and is read-only
 * afterwards.
 */
namespace BrideLor.ViewModels.Dashboard
{
    public class DashboardContext
    {
        public LoginViewModel LoginViewModel { get; }
        
        public DashboardContext(LoginViewModel loginViewModel)
        {
            LoginViewModel = loginViewModel;
        }
    }
}
