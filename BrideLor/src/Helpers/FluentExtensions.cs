using System;
using Xamarin.Forms;

namespace BrideLor.Helpers
{
    /// <summary>
    /// Small helpers for building views in code and showing server texts.
    /// </summary>
    public static class FluentExtensions
    {
        /// <summary>
        /// Runs the action on the object and returns the object, so it can be set up inside an
        /// expression.
        /// </summary>
        public static T With<T>(this T obj, Action<T> action)
        {
            action?.Invoke(obj);
            return obj;
        }

        /// <summary>
        /// Binds the property to a path of the binding context and returns the view.
        /// </summary>
        public static T Bind<T>(this T bindable, BindableProperty property, string path) where T : BindableObject
        {
            bindable.SetBinding(property, path);
            return bindable;
        }

        /// <summary>
        /// The text of a server value (such as a time zone name) in the app's language; a value
        /// without a translation is shown as it is.
        /// </summary>
        public static string ToLocalizedString(this string value)
        {
            return string.IsNullOrWhiteSpace(value) ? value : ResourceHandler.GetControlValue(value);
        }
    }
}
