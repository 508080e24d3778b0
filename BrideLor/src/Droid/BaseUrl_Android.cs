/*
 * Registers with the Xamarin.Forms dependency service an Android implementation that returns the
 * app's bundled asset folder as a file URL base.
 */
[assembly: Xamarin.Forms.Dependency(typeof(BrideLor.Droid.BaseUrl_Android))]
namespace BrideLor.Droid
{
    public class BaseUrl_Android : RecognitionsListView.IBaseUrl
    {
        public string Get()
        {
            return "file:///android_asset/";
        }
    }
}
