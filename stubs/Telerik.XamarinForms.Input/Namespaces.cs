// Stand-in for the other Telerik UI for Xamarin namespaces our files import without using their types: one small type each so the `using` lines compile.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Common.Data
{
    public class PropertyGroupDescriptor
    {
        public string PropertyName { get; set; }
    }
}

namespace Telerik.XamarinForms.DataControls
{
    public class RadListView : View
    {
    }
}

namespace Telerik.XamarinForms.DataControls.Calendar
{
    public class CalendarDayCell
    {
    }
}

namespace Telerik.XamarinForms.DataControlsInternal
{
    public class ListViewItemViewBase
    {
    }
}

namespace Telerik.XamarinForms.DataControlsPrimitives
{
    public class DataControlsPrimitivesView : View
    {
    }
}

namespace Telerik.XamarinForms.ConversationalUI
{
    public class RadChat : View
    {
    }
}

namespace Telerik.XamarinForms.Primitives
{
    public class RadBorder : ContentView
    {
    }
}

namespace Telerik.XamarinForms.Primitives.PullToRefresh
{
    public class PullToRefreshEventArgs : System.EventArgs
    {
    }
}
