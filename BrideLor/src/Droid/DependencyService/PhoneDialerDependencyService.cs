/*
 * Implements the app's phone-dialer interface on Android, registered with Xamarin.Forms'
 * DependencyService, by building a tel: URI and launching the system dialer from the current
 * activity.
 */
using System;
using Android.Content;
using BrideLor.Interfaces;
[assembly: Xamarin.Forms.Dependency(typeof(BrideLor.Droid.DependencyServices.PhoneDialerDependencyService))]
namespace BrideLor.Droid.DependencyServices
{
    public class PhoneDialerDependencyService : IPhoneDialer
    {
        public void DialPhone(string phoneNumber)
        {
            var uri = Android.Net.Uri.Parse("tel:" + phoneNumber);
            // ActionDial opens the dialer with the number filled in but does not place the call.
            var intent = new Intent(Intent.ActionDial, uri);
            MainActivity.CurrentActivity.StartActivity(intent);
        }
    }
}
