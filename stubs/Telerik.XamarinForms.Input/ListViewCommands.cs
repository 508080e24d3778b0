// Stand-in for Telerik UI for Xamarin's list view command wiring: ListViewCommandManager keeps the command provider set on a list.
using Telerik.XamarinForms.DataControls.ListView.Commands;
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataControls.ListView
{
    public static class ListViewCommandManager
    {
        public static readonly BindableProperty CommandProviderProperty =
            BindableProperty.CreateAttached("CommandProvider", typeof(ListCommandProvider), typeof(ListViewCommandManager), null);

        public static ListCommandProvider GetCommandProvider(BindableObject view)
        {
            return (ListCommandProvider)view.GetValue(CommandProviderProperty);
        }

        public static void SetCommandProvider(BindableObject view, ListCommandProvider provider)
        {
            view.SetValue(CommandProviderProperty, provider);
        }
    }
}

namespace Telerik.XamarinForms.DataControls.ListView.Commands
{
    public class ListCommandProvider
    {
    }
}
