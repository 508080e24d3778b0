/*
 * Exposes a HomeClick method to page JavaScript; calling it publishes "JavascriptClickHome" with
 * "Home" from sender "JavascriptWebview" on MessagingCenter.
 */
using System;
using Android.Webkit;
using Java.Interop;
using Xamarin.Forms;

namespace BrideLor.Droid
{
    public class JSInterface : Java.Lang.Object
    {
        public JSInterface(){ }

        [Export("HomeClick")]
        [JavascriptInterface]
        public void HomeClick()
        {
            MessagingCenter.Send<String, String>("JavascriptWebview", "JavascriptClickHome", "Home");
        }
    }
}
