/*
 * Holds a user name and password as two settable strings, with no validation or behavior.
 */
using Xamarin.Forms;
using System.Net.Http;

namespace BrideLor
{
    public class LoginModel
    {
        public LoginModel()
        {
        }
        
        public string userName { get; set; }
        public string password { get; set; }
    }
}
