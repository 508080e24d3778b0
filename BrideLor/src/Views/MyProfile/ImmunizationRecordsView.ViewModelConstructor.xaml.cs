/*
 * Binds the immunization records page to a supplied view model, or a new one when none is given,
 * and clears each list selection as soon as it is made.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BrideLor.ViewModels.MyProfile;


namespace BrideLor.Views.MyProfile
{
    public partial class ImmunizationRecordsView : ContentPage, ITapLock
    {
        private readonly ImmunizationRecordsViewModel _viewModel;

        public ImmunizationRecordsView( ImmunizationRecordsViewModel vm )
        {
            InitializeComponent();

            // Null falls back to a fresh view model, so the bindings always have a context.
            _viewModel = vm ?? new ImmunizationRecordsViewModel();
            BindingContext = _viewModel;

			lvImmunizationRecords.ItemSelected += Handle_ItemSelected;
        }

		private void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// With the selection cleared, no row stays highlighted and tapping the same row raises
			// ItemSelected again.
			lvImmunizationRecords.SelectedItem = null;
		}

        private sealed class BindingScope
        {
            internal object[] parentValues;
            internal ImmunizationRecordsView root;

            public BindingScope()
            {
            }
        }
    }
}
