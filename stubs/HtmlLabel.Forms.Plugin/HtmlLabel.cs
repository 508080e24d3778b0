// Stand-in for the HtmlLabel plugin (Xam.Plugin.HtmlLabel): HtmlLabel is a plain Xamarin.Forms Label holding the HTML in Text, with the bindable LinkLineCount; it draws nothing.
using Xamarin.Forms;

namespace LabelHtml.Forms.Plugin.Abstractions
{
    public class HtmlLabel : Label
    {
        public static readonly BindableProperty LinkLineCountProperty =
            BindableProperty.Create(nameof(LinkLineCount), typeof(int), typeof(HtmlLabel), 0);

        public int LinkLineCount
        {
            get { return (int)GetValue(LinkLineCountProperty); }
            set { SetValue(LinkLineCountProperty, value); }
        }
    }
}

namespace LabelHtml.Forms.Plugin.Droid
{
    public static class HtmlLabelRenderer
    {
        public static void Initialize()
        {
            // Nothing to register: the label draws nothing.
        }
    }
}

// Our files also import the plugin under two older namespace spellings; each needs a type to exist.
namespace HtmlLabel.FormsPlugin.Abstractions
{
    public class HtmlLabelNamespace
    {
    }
}

namespace HtmlLabelPlugin
{
    public class HtmlLabelNamespace
    {
    }
}
