// Stand-in for Android.Webkit.WebView: it loads http(s) pages (following redirects) and reports each finished page; the only script it answers is document.body.innerHTML.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Webkit
{
  public class WebView : FrameLayout
  {
    static readonly HttpClient http = new HttpClient();

    public WebView(Context context) : base(context)
    {
    }

    public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public WebSettings Settings { get; } = new WebSettings();

    public string Url { get; private set; }

    public IDictionary<string, string> AdditionalHttpHeaders { get; private set; }

    /// <summary>The loaded page's HTML (null until an http(s) page has loaded).</summary>
    public string Html { get; private set; }

    /// <summary>Raised on the calling (main) thread with the final URL once a page has loaded.</summary>
    public event Action<string> PageFinished;

    public virtual void LoadUrl(string url)
    {
      LoadUrl(url, null);
    }

    public virtual void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
    {
      Url = url;
      AdditionalHttpHeaders = additionalHttpHeaders;
      if (Uri.TryCreate(url, UriKind.Absolute, out var uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
        Load(uri, additionalHttpHeaders);
    }

    async void Load(Uri uri, IDictionary<string, string> headers)
    {
      try
      {
        var request = new HttpRequestMessage(HttpMethod.Get, uri);
        if (headers != null)
          foreach (var header in headers)
            request.Headers.TryAddWithoutValidation(header.Key, header.Value);
        using (var response = await http.SendAsync(request))
        {
          Html = await response.Content.ReadAsStringAsync();
          Url = response.RequestMessage.RequestUri.ToString();
        }
      }
      catch (HttpRequestException)
      {
        // An unreachable page loads nothing, as the browser's error page holds no body the app reads.
        Html = null;
      }
      PageFinished?.Invoke(Url);
    }

    // A script other than document.body.innerHTML yields nothing, as Android does when a script has no value.
    public virtual void EvaluateJavascript(string script, IValueCallback resultCallback)
    {
      Java.Lang.Object value = null;
      if (script == "document.body.innerHTML" && Html != null)
      {
        var body = Regex.Match(Html, "<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        value = new Java.Lang.String(body.Success ? body.Groups[1].Value : Html);
      }
      resultCallback?.OnReceiveValue(value);
    }
  }

  public class WebSettings : Java.Lang.Object
  {
    public bool AllowUniversalAccessFromFileURLs { get; set; }

    public bool AllowFileAccessFromFileURLs { get; set; }

    public bool AllowFileAccess { get; set; } = true;

    public bool BuiltInZoomControls { get; set; }

    public bool DisplayZoomControls { get; set; } = true;

    public bool LoadWithOverviewMode { get; set; }

    public bool UseWideViewPort { get; set; }
  }

  public interface IValueCallback : IJavaObject
  {
    void OnReceiveValue(Java.Lang.Object value);
  }

  [AttributeUsage(AttributeTargets.Method)]
  public sealed class JavascriptInterfaceAttribute : Attribute
  {
  }
}
