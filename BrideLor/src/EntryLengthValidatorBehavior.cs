/*
 * Trims an Entry's text to MaxLength on each change, listening to TextChanged only while the
 * behavior is attached.
 */
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// Keeps an Entry's text at most MaxLength characters by cutting what is typed past it.
    /// </summary>
    public class EntryLengthValidatorBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;

            // A MaxLength of 0 or less turns the limit off. With 5, pasting "abcdefg" leaves
            // "abcde"; setting Text raises TextChanged again, but the shorter text fails the
            // length test, so the handler stops there.
            if (MaxLength > 0 && e.NewTextValue != null && e.NewTextValue.Length > MaxLength)
            {
                entry.Text = e.NewTextValue.Substring(0, MaxLength);
            }
        }
    }
}
