/*
 * Lets XAML switch an Entry's line colour on and off with attached properties. Setting
 * ApplyLineColor runs the change callback, which adds or removes the one EntryLineColorEffect on
 * the view. LineColor is only stored here for the effect to read.
 */
using System.Linq;
using BrideLor.Effects;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// Attached properties for an Entry's underline: ApplyLineColor adds the EntryLineColorEffect
    /// (removes it when false), and LineColor is the colour the platform effect reads.
    /// </summary>
    public static class LineColorBehavior
    {
        /// <summary>
        /// Defaults to false; setting false on a fresh view is no change, so the callback does not
        /// run.
        /// </summary>
        public static readonly BindableProperty ApplyLineColorProperty =
            BindableProperty.CreateAttached("ApplyLineColor", typeof(bool), typeof(LineColorBehavior), false,
                propertyChanged: OnApplyLineColorChanged);

        public static readonly BindableProperty LineColorProperty =
            BindableProperty.CreateAttached("LineColor", typeof(Color), typeof(LineColorBehavior), Color.Default);

        public static bool GetApplyLineColor(BindableObject view) => (bool)view.GetValue(ApplyLineColorProperty);

        public static void SetApplyLineColor(BindableObject view, bool value) => view.SetValue(ApplyLineColorProperty, value);

        public static Color GetLineColor(BindableObject view) => (Color)view.GetValue(LineColorProperty);

        public static void SetLineColor(BindableObject view, Color value) => view.SetValue(LineColorProperty, value);

        private static void OnApplyLineColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Effects exist only on View, so other bindables are ignored.
            if (!(bindable is View view))
            {
                return;
            }

            // Looked up first so that repeated true values never add a second effect.
            var effect = view.Effects.FirstOrDefault(e => e is EntryLineColorEffect);

            if ((bool)newValue && effect == null)
            {
                view.Effects.Add(new EntryLineColorEffect());
            }
            else if (!(bool)newValue && effect != null)
            {
                // Only the effect found above is removed.
                view.Effects.Remove(effect);
            }
        }
    }
}
