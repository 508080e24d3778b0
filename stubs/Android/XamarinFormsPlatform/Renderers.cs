// Stand-in for the renderer bases of Xamarin.Forms.Platform.Android: native views for Forms elements; not created headlessly, nothing is drawn.
using System;
using System.ComponentModel;
using Android.Content;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;
using AEditText = Android.Widget.EditText;
using AButton = Android.Widget.Button;
using AWebView = Android.Webkit.WebView;

namespace Xamarin.Forms.Platform.Android
{
  public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
  {
    public ElementChangedEventArgs(TElement oldElement, TElement newElement)
    {
      OldElement = oldElement;
      NewElement = newElement;
    }

    public TElement OldElement { get; }

    public TElement NewElement { get; }
  }

  public abstract class VisualElementRenderer<TElement> : AViewGroup where TElement : VisualElement
  {
    protected VisualElementRenderer(Context context) : base(context)
    {
    }

    public TElement Element { get; private set; }

    /// <summary>
    /// A null element is accepted here and only unhooks the old one, whereas Xamarin.Forms throws
    /// ArgumentNullException; no child renderers are made and no ElementChanged event is raised.
    /// </summary>
    public void SetElement(TElement element)
    {
      var old = Element;
      if (old != null)
        old.PropertyChanged -= OnElementPropertyChanged;
      Element = element;
      if (element != null)
        element.PropertyChanged += OnElementPropertyChanged;
      OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
    }

    protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
    {
    }

    protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
    }
  }

  public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
  {
    protected ViewRenderer(Context context) : base(context)
    {
    }

    public TNativeView Control { get; private set; }

    protected void SetNativeControl(TNativeView control)
    {
      if (Control != null)
        RemoveView(Control);
      Control = control;
      if (control != null)
        AddView(control);
    }
  }

  public class FormsEditText : AEditText
  {
    public FormsEditText(Context context) : base(context)
    {
    }
  }

  public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
  {
    public EntryRenderer(Context context) : base(context)
    {
    }

    /// <summary>
    /// Only an empty native control is made; unlike the Forms renderer, the element's text and
    /// other properties are never copied to it.
    /// </summary>
    protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
    {
      base.OnElementChanged(e);
      if (e.NewElement != null && Control == null)
        SetNativeControl(new FormsEditText(Context));
    }
  }

  public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
  {
    public EditorRenderer(Context context) : base(context)
    {
    }

    protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
    {
      base.OnElementChanged(e);
      if (e.NewElement != null && Control == null)
        SetNativeControl(new FormsEditText(Context));
    }
  }

  /// <summary>
  /// Unlike the Forms renderer, no native control is ever made here, so Control stays null.
  /// </summary>
  public class TimePickerRenderer : ViewRenderer<TimePicker, AEditText>
  {
    public TimePickerRenderer(Context context) : base(context)
    {
    }
  }

  public class WebViewRenderer : ViewRenderer<WebView, AWebView>
  {
    public WebViewRenderer(Context context) : base(context)
    {
    }

    protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
    {
      base.OnElementChanged(e);
      if (e.NewElement != null && Control == null)
      {
        SetNativeControl(new AWebView(Context));
        // As the Forms web view client does: a finished page is reported as the element's navigation.
        Control.PageFinished += url => ((IWebViewController)Element)?.SendNavigated(
          new WebNavigatedEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url, WebNavigationResult.Success));
      }
    }
  }

  public class ButtonRenderer : ViewRenderer<Button, AButton>
  {
    public ButtonRenderer(Context context) : base(context)
    {
    }

    protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
    {
      base.OnElementChanged(e);
      if (e.NewElement != null && Control == null)
        SetNativeControl(new AButton(Context));
    }
  }

  public class BoxRenderer : VisualElementRenderer<BoxView>
  {
    public BoxRenderer(Context context) : base(context)
    {
    }
  }

  public class FrameRenderer : VisualElementRenderer<Frame>
  {
    public FrameRenderer(Context context) : base(context)
    {
    }
  }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
  public class PickerRenderer : ViewRenderer<Picker, AEditText>
  {
    public PickerRenderer(Context context) : base(context)
    {
    }

    protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
    {
      base.OnElementChanged(e);
      if (e.NewElement != null && Control == null)
        SetNativeControl(new AEditText(Context));
    }
  }
}
