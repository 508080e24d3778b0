/*
 * Code-behind for a punch clock page. The constructor makes the supplied view model both the
 * binding context and the owner of a back-reference to this page, and shows an activity indicator
 * until labels and the iOS title are set. Each time the page appears, it reconciles "Auto"
 * punches.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.Interfaces;
using BrideLor.ViewModels;
using BrideLor.ViewModels.Time;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PunchclockView : ContentPage, IPullToRefreshHandler
    {
        readonly IActivityIndicator _activityIndicator;
		PunchclockViewModel _punchClockViewModel;

		public PunchclockView(PunchclockViewModel punchclockViewModelContext)
        {
            InitializeComponent();

			NavigationPage.SetHasBackButton(this, false);
			_activityIndicator = DependencyService.Get<IActivityIndicator>();
			_activityIndicator.ShowActivityIndicator();
            // Hands the view model this page, which implements IPullToRefreshHandler.
            punchclockViewModelContext.View = this;
			BindingContext = punchclockViewModelContext;
			_punchClockViewModel = punchclockViewModelContext;

			LoadUIControls();
        }

		protected override void OnAppearing()
		{
			base.OnAppearing();

			if (Util.Instance.LastPunchOnHome != null && _punchClockViewModel.RecentPunches != null)
			{
				// Adds the home page's last punch only if it is "Auto" and no listed punch is
				// already "Auto", so repeated appearances don't duplicate it.
				if (Util.Instance.LastPunchOnHome.Status == "Auto" && !_punchClockViewModel.RecentPunches.Where(p => p.PunchModel.Status == "Auto").Any())
					_punchClockViewModel.TryAddPunch(Util.Instance.LastPunchOnHome);
			}

			if (_punchClockViewModel.RecentPunches != null)
			{
				// Any "Auto" punch, including one just added, triggers a reload and refresh.
				if (_punchClockViewModel.RecentPunches.Where(p => p.PunchModel.Status == "Auto").Any())
				{
					_punchClockViewModel.LoadRecentPunches();
					_punchClockViewModel.RefreshPunches();
				}
			}
		}

		public bool IsCurrentlyRefreshing => RecentPunchesList.IsRefreshing;

		public void EndPullToRefresh()
		{
			RecentPunchesList.EndRefresh();
		}

		void LoadUIControls()
		{
			RefreshLabels();

			// Only iOS gets a computed title; the indicator is hidden on every platform.
			if(Device.RuntimePlatform == Device.iOS)
				vwPunchclock.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
			_activityIndicator.HideActivityIndicator();
		}

        public void RefreshLabels()
        {
            RecentPunchesLabel.Text              = ResourceHandler.GetPropertyValue("RecentPunches");
        }
    }
}
