/*
 * Declares the records page's named root view and its records list.
 */
using Xamarin.Forms;

namespace BrideLor.Views.MyProfile
{
    public partial class ImmunizationRecordsView
    {
        private ImmunizationRecordsView vwImmunizationRecords;
        private ListView lvImmunizationRecords;
    }
}
