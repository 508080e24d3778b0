using System.Linq;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// Shows a phone of ten digits as "(555) 123-4567", whether typed or loaded in the stored
    /// form "|555|1234567|", so the edit view model reads the number in the form it converts for
    /// saving. Other text is left as typed.
    /// </summary>
    public class PhoneMaskBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            base.OnAttachedTo(entry);
            entry.TextChanged += Mask;
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= Mask;
            base.OnDetachingFrom(entry);
        }

        static void Mask(object sender, TextChangedEventArgs e)
        {
            var digits = new string((e.NewTextValue ?? string.Empty).Where(char.IsDigit).ToArray());
            if (digits.Length != 10)
            {
                return;
            }
            var masked = $"({digits.Substring(0, 3)}) {digits.Substring(3, 3)}-{digits.Substring(6)}";
            if (masked != e.NewTextValue)
            {
                // Set after the change that raised this, so a two-way binding passes it back.
                var entry = (Entry)sender;
                Device.BeginInvokeOnMainThread(() => entry.Text = masked);
            }
        }
    }
}
