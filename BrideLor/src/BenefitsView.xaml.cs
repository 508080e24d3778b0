/*
 * Code-behind for a page that lists an employee's benefits. The constructor sets the row template,
 * shows a busy indicator, creates the view model as binding context, and adds two image toggles
 * for current and upcoming benefits to a relative layout. The toggles forward to view-model
 * commands, and refresh calls the view model's LoadData. Tapping a row checks the session and a
 * tap lock, fetches details for the selected election through a benefits service, and pushes a
 * details page. On a detail failure the selection is cleared, the error logged, and a localized
 * alert shown.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BrideLor.ViewModels;
using BrideLor.Helpers;
using BrideLor.Services.Factory;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
namespace BrideLor
{
	
	public partial class BenefitsView : ContentPage, ITapLock
    {
        readonly IActivityIndicator _activityIndicator;

        private BenefitsViewModel _benefitsViewModel;

        public TapLockVars TapLockVars { get; set; }

		public BenefitsView()
		{
            InitializeComponent();
            // Each row template gets this page as root and as its only parent value, so rows can
            // reach back into the page.
            BenefitsList.ItemTemplate = new DataTemplate(() => new BenefitRowTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate());
            
            NavigationPage.SetHasBackButton(this, false);
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _activityIndicator.ShowActivityIndicator();
            this.BindingContext = new BenefitsViewModel();
			// Cached so later methods can reach commands and image properties without casting. It
			// must be set before the button setup below, which writes to it.
			_benefitsViewModel = (BenefitsViewModel)BindingContext;

            SetupCurrentAndUpcomingBenefitsButtons();
            LoadUIControls();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (BenefitsList?.SelectedItem != null)
            {
                BenefitsList.ClearValue(ListView.SelectedItemProperty);
            }
        }

        private void SetupCurrentAndUpcomingBenefitsButtons()
        {
            var currentBenefitsButton = new SvgCachedImage
            {
                HeightRequest = 40,
                WidthRequest = 124,
                StyleId = "CurrentBenefitsImage",
                AutomationId = "CurrentBenefitsImage"
            };
            var upcomingBenefitsButton = new SvgCachedImage
            {
                HeightRequest = 40,
                WidthRequest = 124,
                StyleId = "UpcomingBenefitsImage",
                AutomationId = "UpcomingBenefitsImage"
            };

            // Paths resolve against the page's BindingContext, so each image follows the view
            // model's image properties as they change.
            currentBenefitsButton.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "CurrentBenefitsImage");
            upcomingBenefitsButton.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "UpcomingBenefitsImage");
            //There are two alternating image resources to choose from based on the theme, so initially decide which to use when the Benefit Types Section loads
            _benefitsViewModel.CurrentBenefitsImage = ImageResourceExtension.GetImageSource("btn_benefits_current_selected");
            _benefitsViewModel.UpcomingBenefitsImage = ImageResourceExtension.GetImageSource("btn_benefits_upcoming");

            // Both toggles share one visibility binding, so they show or hide together, only when
            // the view model reports both kinds of benefits.
            currentBenefitsButton.SetBinding(IsVisibleProperty, "HasBothCurrentAndUpcomingBenefits");
            upcomingBenefitsButton.SetBinding(IsVisibleProperty, "HasBothCurrentAndUpcomingBenefits");

            var currentBenefitsButtonGestureRecognizer = new TapGestureRecognizer();
            currentBenefitsButtonGestureRecognizer.Tapped += this.SelectCurrentBenefits;
            currentBenefitsButton.GestureRecognizers.Add(currentBenefitsButtonGestureRecognizer);

            var upcomingBenefitsButtonGestureRecognizer = new TapGestureRecognizer();
            upcomingBenefitsButtonGestureRecognizer.Tapped += this.SelectUpcomingBenefits;
            upcomingBenefitsButton.GestureRecognizers.Add(upcomingBenefitsButtonGestureRecognizer);

            // X is half the parent width minus 15, y is 0, width is left unset and height is 44.
            // With a 400-wide parent, x = 200 - 15 = 185.
            BenefitsRelativeLayout.Children.Add(upcomingBenefitsButton,
                Constraint.RelativeToParent((parent) =>
                {
                    // accommodate for offset from tapped image
                    return (parent.Width / 2) - 15;
                }), Constraint.Constant(0),  null, Constraint.Constant(44));

             // X is computed from the upcoming button's width, placing this toggle to its left.
             // With a 400-wide parent and a 124-wide upcoming button, x = 200 - 124 + 15 = 91, so
             // this button ends at 215 and overlaps the upcoming one by 30.
             BenefitsRelativeLayout.Children.Add(currentBenefitsButton,
                Constraint.RelativeToView(upcomingBenefitsButton, (parent, view) =>
                {
                    // accommodate for offset from tapped image
                    return ((parent.Width / 2) - (view.Width)) + 15;
                }), Constraint.Constant(0), null, Constraint.Constant(44));
        }

        /// <summary>
        /// The default parameters let this be called directly as well as from the tap recognizer.
        /// </summary>
        public void SelectCurrentBenefits(object sender = null, EventArgs args = null)
        {
            _benefitsViewModel.ShowCurrentBenefitsCommand.Execute(null);
        }

        public void SelectUpcomingBenefits(object sender = null, EventArgs args = null)
        {
            _benefitsViewModel.ShowUpcomingBenefitsCommand.Execute(null);
        }

        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
            // The indicator is hidden right after LoadData returns, and this handler does not
            // await anything.
            _activityIndicator.ShowActivityIndicator();

            _benefitsViewModel?.LoadData();
            _activityIndicator.HideActivityIndicator();
        }

        private void LoadUIControls()
        {
            // The toolbar title is only set when running on iOS.
            if(Device.RuntimePlatform == "iOS")
            {
                vwBenefits.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
            lblRetryMessage.Text = ResourceHandler.GetControlValue("lblRetry");
            PercentageWarning.Text = ResourceHandler.GetControlValue("PercentageWarning");
        }

        public async void BenefitsListItemTapped(object sender, ItemTappedEventArgs args)
        {
            // The session is checked first, so the tap lock is only acquired for a valid session.
            // Because this handler is async void, exceptions are caught here rather than left to
            // escape.
            if (Util.Instance.HasValidSession(false) && this.AcquireTapLock())
            {
                try
                {
                    await this.ShowBenefitDetails(sender, args);
                }
                catch (Exception ex)
                {
                    // Clearing the selection lets the same row be tapped again. This path logs
                    // without an alert, for example for the missing-employee exception below.
                    BenefitsList.ClearValue(ListView.SelectedItemProperty);
                    Logger.ReportException(ex);
                }
            }
        }

        private async Task ShowBenefitDetails(object sender, ItemTappedEventArgs args)
        {
            // Thrown before the item is read, so a client without an employee never reaches the
            // service.
            if (!Util.Instance.SelectedClient.EmployeeUid.HasValue)
                throw new Exception("An employee is required.");

            BenefitsModel selectedBenefit = (BenefitsModel)args.Item;
            // Rows without an election ID, and waived benefits, are ignored with no alert and no
            // navigation.
            if (selectedBenefit != null
                && selectedBenefit.BenefitElectionID != null
                && !selectedBenefit.IsWaivedBenefit)
            {
                try
                {
                    _activityIndicator?.ShowActivityIndicator();
                    var benefitsService = ServiceFactory.CreateBenefitsService();
                    var detailResults = await benefitsService.GetBenefitDetailsObservable(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value, selectedBenefit.BenefitElectionID);

                    if (detailResults != null)
                    {
                        var detailsPage = new BenefitDetailsView(new BenefitDetailsViewModel(selectedBenefit, detailResults));
                        // The details page is pushed without animation.
                        await Navigation.PushAsync(detailsPage, false);
                    }
                    else
                    {
                        // A null result gets the same alert as a general failure.
                        BenefitsList.ClearValue(ListView.SelectedItemProperty);
                        AlertsHelper.DisplayAlertWithDictionaryData("AlertBenefitDetails", "BenefitDetailsError", "AlertOk", null);
                    }

                }
                catch (AppNetworkError e)
                {
                    // Network errors get a connection alert instead of the generic details alert.
                    BenefitsList.ClearValue(ListView.SelectedItemProperty);
                    Logger.ReportException(e);
                    AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);

                }
                catch (Exception ex)
                {
                    BenefitsList.ClearValue(ListView.SelectedItemProperty);
                    Logger.ReportException(ex);
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertBenefitDetails", "BenefitDetailsError", "AlertOk", null);
                }

                finally
                {
                    // This runs on every path that reaches the fetch, so the event is tracked and
                    // the indicator hidden even when the fetch fails.
                    Logger.TrackEvent("User Viewed Benefit Details");
                    _activityIndicator?.HideActivityIndicator();
                }
            }
        }
	}
}
