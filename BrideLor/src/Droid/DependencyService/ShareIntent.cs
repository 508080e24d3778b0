/*
 * Implements the app's share interface on Android, registered with Xamarin.Forms'
 * DependencyService. It hands a file path to Xamarin.Essentials' share sheet. Errors are logged
 * rather than passed on, so the caller never learns whether sharing failed.
 */
using System;
using System.IO;
using BrideLor.Interfaces;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(BrideLor.Droid.DependencyServices.ShareIntent))]
namespace BrideLor.Droid.DependencyServices
{
    public class ShareIntent : IShareable
    {
        public void OpenShareIntent(string filePath)
        {
            try
            {
                var request = new ShareFileRequest
                {
                    Title = "Share via",
                    File = new ShareFile(filePath)
                };

                // The returned task is not awaited, so the method returns once the request has
                // started.
                Share.RequestAsync(request);
            }
            catch (UnauthorizedAccessException exception)
            {
                // Each catch logs and swallows the exception, so nothing reaches the caller.
                Logger.ReportException(exception);
            }
            catch (FileNotFoundException exception)
            {
                // File not found at the location to share.
                Logger.ReportException(exception);
            }
            catch (Exception exception)
            {
                // Something else went wrong.
                Logger.ReportException(exception);
            }
        }
    }
}
