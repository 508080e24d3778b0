/*
 * Code-behind for a time-off request page: it reads its binding context as a NewTimeOffViewModel,
 * sets two screen-visibility flags true on appearing and false on disappearing, and passes the
 * view model's retry-loading view model to TORRefreshObj.
 */
using BrideLor.Helpers;
using BrideLor.Messages;
using BrideLor.Services;
using BrideLor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NewTimeOffView : ContentPage, ITapLock
	{
		/// <summary>
		/// Yields null when the binding context is unset or another type.
		/// </summary>
		NewTimeOffViewModel _viewModel
		{
			get
			{
				return BindingContext as NewTimeOffViewModel;
			}
		}

		public NewTimeOffView()
		{
			InitializeComponent();
			BrideLor.TelerikHelper.Initialize();
			Device.SetFlags(new[] { "Shapes_Experimental"});
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			_viewModel.IsPendingTORScreenVisibleChanged = false;
			_viewModel.IsApprovedTORScreenVisibleChanged = false;

		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			_viewModel.IsPendingTORScreenVisibleChanged = true;
			_viewModel.IsApprovedTORScreenVisibleChanged = true;

		}
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			if (_viewModel != null)
			{
				// The refresh element gets its own binding context, so it binds to the
				// retry-loading view model instead of the page's view model.
				TORRefreshObj.BindingContext = _viewModel.RetryLoadingViewModel;
			}
			
		}
	}
}
