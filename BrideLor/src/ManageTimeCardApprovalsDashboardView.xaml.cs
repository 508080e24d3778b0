/*
 * Shows a list bound to a new ManageTimeCardApprovalsDashboardViewModel and opens a
 * ManageEmployeeView for the tapped row. A tap goes through a session check and the ITapLock lock,
 * then the row becomes an EmployeeInfo and the page is pushed, with failures reported and shown as
 * alerts.
 */
using System;
using System.Threading.Tasks;

using Refit;

using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

using BrideLor.Models.ManagerDashboard;

using HtmlLabel.FormsPlugin.Abstractions;
using Xamarin.Forms.Internals;
using FFImageLoading.Svg.Forms;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ManageTimeCardApprovalsDashboardView : ContentView, ITapLock
	{
		private readonly IActivityIndicator _activityIndicator;

		/// <summary>
		/// State for the ITapLock contract, which the tap handler's AcquireTapLock call relies on.
		/// </summary>
		public TapLockVars TapLockVars { get; set; }

		/// <summary>
		/// Exposes the XAML list so outside code can reach it.
		/// </summary>
		public ListView MyTeamListView
		{
			get { return lvMyTeam; }
		}

		public ManageTimeCardApprovalsDashboardView()
		{
			InitializeComponent();

			_activityIndicator = DependencyService.Get<IActivityIndicator>();
			BindingContext = new ManageTimeCardApprovalsDashboardViewModel();
			LoadUIControls();
		}

		private void LoadUIControls()
		{
			// The retry text is looked up by resource key at construction.
			TimeCardApprovalsRetryMessage.Text = ResourceHandler.GetControlValue("lblRetry");
		}

		/// <summary>
		/// The handler is async void because it is an event handler, so ShowMyTeamMemberDetails
		/// catches its own exceptions.
		/// </summary>
		public async void MyTeamListItemTapped(object sender, ItemTappedEventArgs args)
		{
			// The session is checked first, so the tap lock is only acquired when the session is
			// valid.
			if (Util.Instance.HasValidSession() && this.AcquireTapLock())
			{
				await ShowMyTeamMemberDetails(sender, args);
			}
		}

		private async Task ShowMyTeamMemberDetails(object sender, ItemTappedEventArgs args)
		{
			try
			{
				// Throwing here lands in the general catch below, so the user sees the profile
				// refresh error alert.
				if (!Util.Instance.SelectedClient.EmployeeUid.HasValue)
				{
					throw new Exception("An employee is required.");
				}

				// If the tapped item is another type, this yields null and the next line throws,
				// which ends in the profile refresh error alert.
				EmployeePayPeriodReview employeePayPeriodReview = args.Item as EmployeePayPeriodReview;

				EmployeeInfo employee = new EmployeeInfo(employeePayPeriodReview.EmployeeUId, employeePayPeriodReview.FirstName, employeePayPeriodReview.LastName, null);
				ManageEmployeeView manageEmployeeView = new ManageEmployeeView(employee, "TimeCard");

				// Passing false pushes the page without animation.
				await Navigation.PushAsync(manageEmployeeView, false);
			}
			catch (AppNetworkError ex)
			{
				Logger.ReportException(ex);
				AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
			}
			catch (Exception ex)
			{
				Logger.ReportException(ex);
				AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "lblEmployeeProfileRefreshError", "AlertOk");
			}
			finally
			{
				// Runs after every tap that passes the guard, including failed navigations.
				Logger.TrackEvent("User Viewed Manage Employee Profile");
			}
		}
	}
}
