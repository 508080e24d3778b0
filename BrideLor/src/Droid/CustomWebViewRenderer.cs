/*
 * Renders CustomWebView by opening either an SSO page directly or a local file through the bundled
 * pdf.js viewer, then watching its navigations. When a navigated URL contains one of the SSO
 * identity provider's callback strings, it reads the page body through EvaluateJs and
 * JavascriptResult and publishes it as an "SSOLogin" message.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BrideLor;
using BrideLor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using WebViewRenderer = Xamarin.Forms.Platform.Android.WebViewRenderer;

#pragma warning disable CS0618 // Type or member is obsolete
[assembly: ExportRenderer(typeof(CustomWebView), typeof(CustomWebViewRenderer))]
#pragma warning restore CS0618 // Type or member is obsolete

namespace BrideLor.Droid
{
    public class CustomWebViewRenderer : WebViewRenderer
    {
        IActivityIndicator _activityIndicator;

        public CustomWebViewRenderer(Android.Content.Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            // The indicator service is looked up on every element change and may be null, hence
            // the null-conditional call in the Navigated handler.
            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            if (e.NewElement != null)
            {
                var customWebView = Element as CustomWebView;
				Control.Settings.AllowUniversalAccessFromFileURLs = false;
				Control.Settings.AllowFileAccessFromFileURLs = true;
				Control.Settings.AllowFileAccess = true;
                if (customWebView.IsSSOUri)
                {
                    if (customWebView.Header == null)
                    {
                        Control.LoadUrl(customWebView.Uri);
                    }
                    else
                    {
						Control.LoadUrl(customWebView.Uri, customWebView.Header);
					}
                }
                else
                {
                    if (customWebView.Header == null)
                    {
                        Control.LoadUrl(string.Format("file:///android_asset/pdfjs/web/viewer.html?file={0}", string.Format("file:///{0}", System.Net.WebUtility.UrlEncode(customWebView.Uri))));
                    }
                    else
                    {
						Control.LoadUrl(customWebView.Uri, customWebView.Header);
					}
                }

                customWebView.Navigated += async (sender, ev) =>
                {
                    _activityIndicator?.HideActivityIndicator();

                    // The URL is lowercased, and each callback entry is tested as a substring of
                    // it; any match triggers the body read.
                    if (Util.Instance.SSOIdentityProviderInfo != null && 
                        Util.Instance.SSOIdentityProviderInfo.Callbacks != null && 
                        Util.Instance.SSOIdentityProviderInfo.Callbacks.Any(ev.Url.ToLower().Contains))
                    {
                        string bodyHtml = await EvaluateJs();

                        MessagingCenter.Send("Login", "SSOLogin", bodyHtml);
                    }
                    
                };
            }
        }

		public async System.Threading.Tasks.Task<string> EvaluateJs()
		{
			var jsResult = new JavascriptResult();
			const string script = "document.body.innerHTML";
			// Android hands the script's value to the callback as JSON, so the HTML arrives as a
			// quoted, escaped JSON string. Awaiting the task waits for that callback.
			Control.EvaluateJavascript(script, jsResult);
			return await jsResult.JsResult;
		}
    }
}
