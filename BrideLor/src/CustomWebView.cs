/*
 * Extends WebView with three bindable properties: a string Uri, a header dictionary and an
 * IsSSOUri flag. Each is backed by a BindableProperty, so XAML bindings can set it. The class only
 * stores these values.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomWebView : WebView
    {
        /// <summary>
        /// Registered under the literal name "Uri" rather than through nameof, which gives the same
        /// string. The default value is null.
        /// </summary>
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create("Uri", typeof(string), typeof(CustomWebView), default(string));

        public string Uri
        {
            get
            {
                return (string)GetValue(UriProperty);
            }
            set
            {
                SetValue(UriProperty, value);
            }
        }

        /// <summary>
        /// Header stays null until a dictionary is assigned. Adding or removing entries in an
        /// already assigned dictionary does not raise a property change, because the stored
        /// reference does not change.
        /// </summary>
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(Dictionary<string, string>), typeof(CustomWebView), default(Dictionary<string, string>));

        public Dictionary<string, string> Header
        {
            get
            {
                return (Dictionary<string, string>)GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }

        public static readonly BindableProperty IsSSOUriProperty =
            BindableProperty.Create(nameof(IsSSOUri), typeof(bool), typeof(CustomWebView), default(bool));

        public bool IsSSOUri
        {
            get
            {
                return (bool)GetValue(IsSSOUriProperty);
            }
            set
            {
                SetValue(IsSSOUriProperty, value);
            }
        }
    }
}
