/*
 * Feedback page bound to a new FeedbackViewModel; the view model's ViewAllFAQsHandler event opens
 * the FAQ page through the tap lock.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FeedbackView : ContentPage, ITapLock
	{
		FeedbackViewModel _vm;
		public FeedbackView()
		{
			InitializeComponent();
			NavigationPage.SetHasBackButton(this, false);
			BindingContext = _vm = new FeedbackViewModel();
			// Runs after BindingContext and _vm are set, because the iOS title reads
			// BindingContext and the handler subscribes to _vm.
			LoadUIControls();
		}

		public void ClosePage(object sender = null, EventArgs args = null)
		{
			OnBackButtonPressed();
		}

		void LoadUIControls()
		{
			if (Device.RuntimePlatform == global::Xamarin.Forms.Device.iOS)
				this.FindByName<ContentPage>("vwFeedback").Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
			_vm.ViewAllFAQsHandler += ViewAllFAQsView;
		}

		void ViewAllFAQsView(object sender = null, EventArgs e = null)
		{
			// The FAQ page is pushed, without animation, only when AcquireTapLock returns true.
			if (this.AcquireTapLock())
				Navigation.PushAsync(new FaqView(), false);
		}

        public TapLockVars TapLockVars { get; set; }
    }
}
