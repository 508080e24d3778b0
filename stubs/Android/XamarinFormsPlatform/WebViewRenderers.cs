// Stand-in for the platform attaching renderers to a shown page's web views: the one native view whose work (loading a page) the app waits for; other views get no renderer headlessly.
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
  public static class WebViewRenderers
  {
    static readonly ConditionalWeakTable<WebView, WebViewRenderer> attached = new ConditionalWeakTable<WebView, WebViewRenderer>();

    /// <summary>Gives each web view in the element (not in pages inside it) the renderer registered for its type, once.</summary>
    public static void Attach(Element element)
    {
      if (element is WebView webView && !attached.TryGetValue(webView, out _))
      {
        var type = Registrar.Registered.GetHandlerType(webView.GetType());
        if (type != null && typeof(WebViewRenderer).IsAssignableFrom(type))
        {
          var renderer = (WebViewRenderer)System.Activator.CreateInstance(type, Forms.Context);
          attached.Add(webView, renderer);
          renderer.SetElement(webView);
        }
      }
      foreach (var child in ((IElementController)element).LogicalChildren.Where(c => !(c is Page)).ToList())
        Attach(child);
    }
  }
}
