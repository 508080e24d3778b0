/*
 * Shows one time-off request's details and lets the user withdraw it. The constructor stores the
 * request data, fills the page through LoadUIControls, and wires a tap on CancelTouchArea to
 * ClosePage. ShowCancelRequestDialog branches on the request's Status string. A "Pending" request
 * is deleted through RemovePendingTimeOffRequest. An "Approved" request needs a note and is
 * updated to "Canceled" through CancelApprovedTimeOffRequest. On success both paths set
 * Util.Instance.IsCalendarDirty, send a "RefreshMenu" message and leave the page.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using BrideLor.Models;
using BrideLor.Models.Calendar;
using BrideLor.Models.ManageTimeOff;
using BrideLor.Services;
using BrideLor.Services.Factory;
using System;
using System.Net;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TimeOffDetails : ContentPage
	{
		/// <summary>
		/// Platform services are resolved through DependencyService in the constructor; every call
		/// on the activity indicator uses null-conditional access, while the toast is called
		/// directly.
		/// </summary>
		readonly IActivityIndicator _activityIndicator;
		readonly IToast _toastInterface;

		public TimeOffRequestDetails _timeOffRequestDetails;
		public string _timeOffRequestId;
		/// <summary>
		/// When true, a successful cancel of an approved request also sends the refresh message
		/// carrying the request id.
		/// </summary>
		bool _menuRequest;
		/// <summary>
		/// Optional; when set, a successful removal of a pending request sends this event in the
		/// refresh message instead of the request id.
		/// </summary>
		private UserCalendarEventModel _calendarEvent;

		public TimeOffDetails(string timeOffRequestId, TimeOffRequestDetails details, bool menuRequest, UserCalendarEventModel calendarEvent = null)
		{
			_activityIndicator = DependencyService.Get<IActivityIndicator>();
			_toastInterface = DependencyService.Get<IToast>();

			// Must run before LoadUIControls, which writes to the named XAML controls it creates.
			InitializeComponent();

			_menuRequest = menuRequest;

			_timeOffRequestDetails = details;
			_timeOffRequestId = timeOffRequestId;
			_calendarEvent = calendarEvent;

			LoadUIControls();

			var gestureRecognizerClosePage = new TapGestureRecognizer();
			gestureRecognizerClosePage.Tapped += ClosePage;
			CancelTouchArea.GestureRecognizers.Add(gestureRecognizerClosePage);
		}

		/// <summary>
		/// Both parameters default to null, so code can call this directly without event data; it
		/// closes the page through OnBackButtonPressed.
		/// </summary>
		public void ClosePage(object sender = null, EventArgs args = null)
		{
			OnBackButtonPressed();
		}

        private void LoadUIControls()
		{
			// The placeholder text chosen here matters later: for approved requests
			// ShowCancelRequestDialog rejects a note equal to this placeholder.
			if (_timeOffRequestDetails.IsStatusApproved)
			{
				NoteEditor.Placeholder = ResourceHandler.GetControlValue("lblCancelApprovedPTONotePlaceholder");
			}
			else
            {
				NoteEditor.Placeholder = ResourceHandler.GetControlValue("lblNotePlaceholder");

			}

			// Adds one TimeOffDateAndTime row per day, in the order of the Days list.
			foreach (var day in _timeOffRequestDetails.Days)
			{
				var dateAndTime = new TimeOffDateAndTime(day.Date, day.Hours, day.Minutes, isTOD: false)
				{
					HorizontalOptions = LayoutOptions.EndAndExpand
				};

				slPTODates.Children.Add(dateAndTime);
			}

			TitleLabel.Style = DeviceStyles.GetStyle_FeedbackToolbarTitle();
			// The note editor appears only for "Approved" because only that path sends a comment.
			// The button appears only for the two statuses that ShowCancelRequestDialog handles.
			slNoteEditor.IsVisible = _timeOffRequestDetails.Status == "Approved";
			btnRemoveOrCancelPTO.IsVisible = (_timeOffRequestDetails.Status == "Pending" ||
											  _timeOffRequestDetails.Status == "Approved");

			lblStatusData.Text = _timeOffRequestDetails.Status;
			lblPolicyName.Text = _timeOffRequestDetails.BenefitCode;
			// For example, TotalHours 7 and TotalMinutes 5 render as "7 hrs :05 mins", since the
			// minutes are padded to two digits.
			lblTotalHoursData.Text = $"{_timeOffRequestDetails.TotalHours} hrs :{_timeOffRequestDetails.TotalMinutes:00} mins";
			slMessageDetails.ItemsSource = _timeOffRequestDetails.CommentChain;
			slMessageDetails.IsVisible = true;
		}

		async void ShowCancelRequestDialog(object sender, EventArgs args)
		{
			switch (_timeOffRequestDetails.Status)
			{
				case "Pending":
					await RemovePendingTimeOffRequest();
					break;

				case "Approved":
					// Whitespace-only text, or text that trims to the placeholder, shows an error
					// alert and sends nothing.
					if (!(string.IsNullOrWhiteSpace(NoteEditor.Text)) && NoteEditor.Text.Trim() != ResourceHandler.GetControlValue("lblCancelApprovedPTONotePlaceholder"))
					{
						await CancelApprovedTimeOffRequest();
					}
					else
					{
						AlertsHelper.DisplayAlertWithDictionaryData("Error", "msgCancelApprovedPTOMissingValues", "AlertOk");
					}
					break;
			}
		}

		private async System.Threading.Tasks.Task CancelApprovedTimeOffRequest()
		{
			// If the user answers No, the method returns without calling the service or logging
			// anything.
			if (await DisplayAlert(ResourceHandler.GetPropertyValue("CancelPTOHeader"), ResourceHandler.GetPropertyValue("CancelApprovedPTOMessage"), ResourceHandler.GetPropertyValue("AlertYes"), ResourceHandler.GetPropertyValue("AlertNo")))
			{
				try
				{
					_activityIndicator?.ShowActivityIndicator();

					var updatePTORequest = new UpdateTimeOffRequestModel()
					{
						TimeOffRequestId = Guid.Parse(_timeOffRequestId),
						Status = "Canceled",
						Comment = NoteEditor.Text.Trim()
					};

					var statusResult = await ServiceFactory.CreateTimeOffService()
						.CancelApprovedTimeOffRequest(updatePTORequest);
					// The indicator is hidden before the status switch, so every outcome below
					// runs without it.
					_activityIndicator?.HideActivityIndicator();
					switch (statusResult.StatusCode)
					{
						case HttpStatusCode.OK:
							Util.Instance.IsCalendarDirty = true;
							if (_menuRequest)
							{
								MessagingCenter.Send<string, string>("RefreshTimeOffRequestsMenu", "RefreshMenu", _timeOffRequestId);
							}
							// The page is popped before the success toast is shown; other status
							// codes leave the page open.
							await Navigation.PopAsync(true);
							_toastInterface.ShowToast(ResourceHandler.GetControlValue("toastCancelApprovedPTO"), true);
							break;
						case HttpStatusCode.NotAcceptable:
							AlertsHelper.DisplayAlertWithDictionaryData("CancelPTOErrorTitle", "CancelPTOErrorMessage", "AlertOk");
							break;
						default:
							AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
							break;
					}

				}
				catch (AppNetworkError nx)
				{
					Logger.ReportException(nx);
					_activityIndicator?.HideActivityIndicator();
					AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
				}
				catch (Exception ex)
				{
					Logger.ReportException(ex);
					_activityIndicator?.HideActivityIndicator();
					AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
				}
				finally
				{
					// Runs for every confirmed attempt, including failed ones.
					Logger.TrackEvent("User Canceled TimeOff Request");
				}
			}
		}

		private async System.Threading.Tasks.Task RemovePendingTimeOffRequest()
		{
			if (await DisplayAlert(ResourceHandler.GetPropertyValue("CancelPTOHeader"), ResourceHandler.GetPropertyValue("CancelPendingPTOMessage"), ResourceHandler.GetPropertyValue("AlertYes"), ResourceHandler.GetPropertyValue("AlertNo")))
			{
				try
				{
					_activityIndicator?.ShowActivityIndicator();
					// If EmployeeUid has no value, .Value throws, and the general catch reports
					// the exception.
					var statusResult = await ServiceFactory.CreateTimeOffService().DeleteTimeOffRequest(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value, _timeOffRequestId);

					// Unlike the approved-cancel path, each case hides the indicator itself and
					// closes the page, whether it succeeded or failed.
					switch (statusResult.StatusCode)
					{
						case HttpStatusCode.OK:
							Util.Instance.IsCalendarDirty = true;
							_activityIndicator?.HideActivityIndicator();
							if (_calendarEvent != null)
							{
								MessagingCenter.Send<string, UserCalendarEventModel>("RefreshTimeOffRequestsMenu", "RefreshMenu", _calendarEvent);
							}
							else
							{
								MessagingCenter.Send<string, string>("RefreshTimeOffRequestsMenu", "RefreshMenu", _timeOffRequestId);
							}
							OnBackButtonPressed();
							_toastInterface.ShowToast(ResourceHandler.GetControlValue("toastCancelPTO"), true);
							break;

						// A NotFound response still closes the page, then shows its own alert.
						case HttpStatusCode.NotFound:
							_activityIndicator?.HideActivityIndicator();
							OnBackButtonPressed();
							AlertsHelper.DisplayAlertWithDictionaryData("DuplicateRequest", "CancelPTORequestExists", "AlertOk");
							break;
						default:
							_activityIndicator?.HideActivityIndicator();
							OnBackButtonPressed();
							AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
							break;
					}
				}
				catch (AppNetworkError nx)
				{
					Logger.ReportException(nx);
					_activityIndicator?.HideActivityIndicator();
					AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
				}
				catch (Exception ex)
				{
					Logger.ReportException(ex);
					_activityIndicator?.HideActivityIndicator();
					AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
				}
				finally
				{
					// Logged after every confirmed removal attempt, whatever the outcome.
					Logger.TrackEvent("User Removed TimeOff Request");
				}
			}
		}
	}
}
