using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrideLor
{
    public partial class GiveARecognitionView
    {
        public TapLockVars TapLockVars { get; set; }

        /// <summary>
        /// employeeId is the signed-in user's recognition profile id; the search leaves it out.
        /// After a recognition is posted the list is marked for reload and the page closes.
        /// </summary>
        public GiveARecognitionView(int employeeId) : this()
        {
            // The badge rows bind their tap to the page found by this name (XamlC registers x:Name).
            NameScope.SetNameScope(this, new NameScope());
            ((INameScope)NameScope.GetNameScope(this)).RegisterName("vwGiveRecognition", this);
            var vm = new GiveARecognitionViewModel(employeeId);
            vm.RecognitionCreated += (sender, e) =>
            {
                Util.Instance.RefreshRecognitionList = true;
                Device.BeginInvokeOnMainThread(() => GoBack(this, EventArgs.Empty));
            };
            BindingContext = vm;
        }

        private async void GoBack(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }

        private async void recognitionCommentFocused(object sender, FocusEventArgs e)
        {
            await scrollView.ScrollToAsync(frmNote, ScrollToPosition.Start, true);
        }
    }
}
