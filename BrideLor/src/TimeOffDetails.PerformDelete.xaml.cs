/*
 * Cancels a time-off request after the user confirms, then reacts to the server's status code. An
 * OK response refreshes the time-off menu, goes back and shows a toast. A NotFound response or any
 * other status goes back and shows an alert. Exceptions only report the error and show an alert,
 * so the page stays open. The activity indicator is hidden on every path after the call.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using FFImageLoading.Svg.Forms;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using BrideLor.Models.Calendar;
using BrideLor.Models.TimeOff;
using BrideLor.Services.Factory;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	public partial class TimeOffDetails : ContentPage
	{
        #region Conductors

		public async Task PerformDelete()
		{
			// DisplayAlert returns true only when the Yes button is pressed, so choosing No skips
			// the delete and the tracking.
			var success = await DisplayAlert(ResourceHandler.GetPropertyValue("CancelPTOHeader"),
				ResourceHandler.GetPropertyValue("CancelPendingPTOMessage"),
				ResourceHandler.GetPropertyValue("AlertYes"),
								  ResourceHandler.GetPropertyValue("AlertNo"));
			
			if (success)
			{
				try
				{
                    _activityIndicator?.ShowActivityIndicator();
                    // If EmployeeUid has no value, .Value throws InvalidOperationException, which
                    // the general catch below handles.
                    var result = await ServiceFactory.CreateTimeOffService().DeleteTimeOffRequest(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value, _timeOffRequestId);

					switch (result.StatusCode)
					{
						case HttpStatusCode.OK:
							Util.Instance.IsCalendarDirty = true;
                            _activityIndicator?.HideActivityIndicator();
							// Subscribers get the full calendar event when this page was opened
							// with one, and otherwise only the request id. MessagingCenter
							// delivers a message only to subscribers registered with the same
							// sender and argument types, so both shapes need their own
							// subscription.
							if(_calendarEvent != null)
							{
							MessagingCenter.Send<string, UserCalendarEventModel>("RefreshTimeOffRequestsMenu","RefreshMenu", _calendarEvent);
							}
							else
							{
								MessagingCenter.Send<string, string>("RefreshTimeOffRequestsMenu", "RefreshMenu", _timeOffRequestId);
							}

							OnBackButtonPressed();
                            _toastInterface.ShowToast(ResourceHandler.GetControlValue("toastCancelPTO"), true, true);
							break;
						case HttpStatusCode.NotFound:
							// If the request was a duplicate
                            _activityIndicator?.HideActivityIndicator();
							OnBackButtonPressed();
							AlertsHelper.DisplayAlertWithDictionaryData( "DuplicateRequest",
								                                         "CancelPTORequestExists",
								                                         "AlertOk");
							break;
						default:
							// If the request was Server Error
                            _activityIndicator?.HideActivityIndicator();
							OnBackButtonPressed();
							AlertsHelper.DisplayAlertWithDictionaryData( "Error",
								                                         "UnknownError",
								                                         "AlertOk");
							break;
					}
				}
				catch (AppNetworkError ex)
				{
					Logger.ReportException(ex);
					_activityIndicator?.HideActivityIndicator();
					// No Conncection
					AlertsHelper.DisplayAlertWithDictionaryData( "ConnectionErrorTitle",
																 "NoConnectionMessage",
																 "AlertOk");
				}
				catch (Exception ex)
				{
					Logger.ReportException(ex);
					_activityIndicator?.HideActivityIndicator();
					//Unknown
					AlertsHelper.DisplayAlertWithDictionaryData( "Error",
								                                 "UnknownError",
								                                 "AlertOk");
				}
				finally
				{
					// This runs after every confirmed attempt, whether it succeeded, failed or
					// threw.
					Logger.TrackEvent("User Removed TimeOff Request");
				}
			}
		}

		#endregion
	}
}
