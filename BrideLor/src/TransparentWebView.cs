/*
 * Declares a WebView subclass that adds no members or behavior of its own.
 */
using Xamarin.Forms;

namespace BrideLor
{
	public class TransparentWebView : WebView
	{
		public TransparentWebView() : base()
		{ }
	}
}
