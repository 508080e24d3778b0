using Xamarin.Forms;

namespace BrideLor
{
    public static class UnderLineUtility
    {
        /// <summary>
        /// Shows the label's text underlined, as a link.
        /// </summary>
        public static void UnderlineLabel(Label label)
        {
            if (label != null)
            {
                label.TextDecorations = TextDecorations.Underline;
            }
        }
    }
}
