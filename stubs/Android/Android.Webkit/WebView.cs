// Stand-in for Android.Webkit.WebView: it remembers the URL it was asked to load; no page is fetched and no script runs.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Webkit
{
  public class WebView : FrameLayout
  {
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

    public virtual void LoadUrl(string url)
    {
      LoadUrl(url, null);
    }

    public virtual void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
    {
      Url = url;
      AdditionalHttpHeaders = additionalHttpHeaders;
    }

    // No script runs here: the callback is handed a null result, as Android does when a script yields nothing.
    public virtual void EvaluateJavascript(string script, IValueCallback resultCallback)
    {
      resultCallback?.OnReceiveValue(null);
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
