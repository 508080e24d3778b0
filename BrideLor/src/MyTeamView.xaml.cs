/*
 * Shows a list of team members bound to a MyTeamViewModel built from the directReportsOnly flag,
 * and calls the view model's PopulateEmployeeListItems when the last row scrolls into view.
 * Tapping a row, with a valid session and an acquired tap lock, opens a ManageEmployeeView for
 * that member. Failures are logged and shown as localized alerts, and the activity indicator is
 * hidden on every path.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using BrideLor.Helpers;
using BrideLor.Models.ManagerDashboard;

namespace BrideLor
{
	public partial class MyTeamView : ContentView, ITapLock
    {
        #region Private Variables

        /// <summary>
        /// Resolved through DependencyService and may be null, so every call on it uses the
        /// null-conditional operator.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;
        private readonly MyTeamViewModel _myTeamViewModel;

        #endregion

        #region Public Properties

        public TapLockVars TapLockVars { get; set; }
        public ListView MyTeamListView
        {
            get { return lvMyTeam; }
        }

        #endregion

        #region Constructors

        public MyTeamView(bool directReportsOnly)
        {
            InitializeComponent();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // The flag goes straight to the view model, which then becomes the binding context.
            _myTeamViewModel = new MyTeamViewModel(directReportsOnly);
            BindingContext = _myTeamViewModel;

            LoadUIControls();
        }

        #endregion

        #region Private Methods

        void LoadUIControls()
        {
            lblMyTeamRetryMessage.Text = ResourceHandler.GetControlValue("lblRetry");
        }

        void ScrollEmployeeList(object sender, ItemVisibilityEventArgs e)
        {
            // Items are only requested when ItemsSource is an IList<MyTeamModel>; any other source
            // type skips the check.
            var items = lvMyTeam.ItemsSource as System.Collections.Generic.IList<MyTeamModel>;
            // With 20 items loaded, the request fires when items[19] appears.
            if (items != null && e.Item == items[items.Count - 1])

            {
                _myTeamViewModel.PopulateEmployeeListItems();
            }
        }

        public async void MyTeamListItemTapped(object sender, ItemTappedEventArgs args)
        {
            // HasValidSession is evaluated first, so the tap lock is only taken when the session
            // is valid.
            if (Util.Instance.HasValidSession() && this.AcquireTapLock())
            {
                await ShowMyTeamMemberDetails(sender, args);
            }
        }

        private async Task ShowMyTeamMemberDetails(Object sender, ItemTappedEventArgs args)
		{
			try
			{
			    if (!Util.Instance.SelectedClient.EmployeeUid.HasValue)
			    {
			        // Caught by the general handler below, which shows the EmployeeErrorMessage
			        // alert.
			        throw new Exception("An employee is required.");
			    }

				MyTeamModel selectedDetail = args.Item as MyTeamModel;
				var managerEmployeeItemDetails = new EmployeeInfo(selectedDetail.EmployeeUid, selectedDetail.Person.FirstName, selectedDetail.Person.LastName, selectedDetail.ProfilePicture);
				var manageEmployeesPage = new ManageEmployeeView(managerEmployeeItemDetails, "Summary", false);
				// The page is pushed without animation.
				await Navigation.PushAsync(manageEmployeesPage, false);
			}
			catch (AppNetworkError appNetworkException)
			{
				Logger.ReportException(appNetworkException);

				//Hide the activity indicator  popup.
				_activityIndicator?.HideActivityIndicator();

				//Display network connection error when it's due to network issues like timeout, internet not connected, etc.
				AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
			}
			catch (Exception ex)
			{
				Logger.ReportException(ex);

				//Hide the activity indicator  popup.
				_activityIndicator?.HideActivityIndicator();

				//Display alert to indicate that the employee details could not be shown.
				AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "EmployeeErrorMessage", "AlertOk");
			}
			finally
			{
                // Runs after success and after either catch, so the event is tracked even when the
                // details were not shown.
                Logger.TrackEvent("User Viewed Manage Employee Profile");
				//Hide activity indicator.
				_activityIndicator?.HideActivityIndicator();
			}
		}
        #endregion
    }
}
