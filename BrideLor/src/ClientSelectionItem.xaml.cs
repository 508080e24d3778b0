/*
 * Shows one client row in a list, binding two labels and the row background to the item's data.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public partial class ClientSelectionItem : ViewCell
    {
        public ClientSelectionItem()
        {
            InitializeComponent();
            // Bindings must follow InitializeComponent, which creates these named elements.
            ClientNameLabel.SetBinding(Label.TextProperty, "ClientName");
            ClientIdLabel.SetBinding(Label.TextProperty, "ClientId");
            ListItem.SetBinding(Grid.BackgroundColorProperty, "BackgroundColor");
        }
    }
}
