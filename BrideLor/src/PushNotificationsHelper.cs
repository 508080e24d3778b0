/*
 * Registers the device for push notifications and turns an incoming notification's message type
 * into the app feature or page it should open. Registration first asks the platform service from
 * DependencyService to register. It then sends the push notification service a device registration
 * tagged with company, client, employee, user, language and app version. The two lookup methods
 * read the shared Util.Instance.MessageType and, before switching on it, call SetMessageTag, which
 * writes Util.Instance.MessageTag as a side effect.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrideLor.Services.Factory;
using Xamarin.Forms;

namespace BrideLor
{
	public static class PushNotificationsHelper
	{
		public static async Task<bool> RegisterForPushNotifications()
		{
			// Returns false, without registering, when DependencyService has no implementation of
			// IPushNotifications.
			var pn = DependencyService.Get<IPushNotifications>();

			if (pn != null)
			{
				await pn.RegisterForNotifications();

				return true;
			}

			return false;
		}

		public static async Task<string> RegisterDeviceForPushNotifications(string regId, string deviceToken, string companyId,
			string clientId, string empUid, string userId, string platform)
		{
			var tag = new Tag
			{
				CompanyId = companyId,
				ClientId = clientId,
				EmployeeUid = empUid,
				UserId = userId,
                Language = BrideLorMainApp.Language,
                AppVersion = BrideLorMainApp.AppVersion
			};

			// A null or empty regId is sent as an empty string, so the registration never carries
			// a null id.
			var deviceRegistration = new DeviceRegistration
			{
				Platform = platform,
				DeviceToken = deviceToken,
				Tags = tag,
                RegistrationId = string.IsNullOrEmpty(regId) ? string.Empty : regId
            };

			try
			{
                var cln = ServiceFactory.CreatePushNotificationService();
                var response = await cln.CreateorUpdateDeviceRegistration(deviceRegistration);

				// Only status 200 counts as success; its body is parsed as a JSON string value and
				// returned. Any other status is logged and yields null, and any exception from the
				// service call or the parsing is reported and also yields null, so callers cannot
				// tell a rejected request from a failed one.
				if ((int)response.StatusCode == 200)
				{
					var resultString = await response.Content.ReadAsStringAsync();
                    Logger.TrackEvent("Registered for push notifications");
					return JsonConvert.DeserializeObject<string>(resultString);
				}
                
                Logger.TrackEvent("Error registering for push notifications");
				return null;
			}
			catch (Exception ex)
			{
                Logger.ReportException(ex);
				return null;
			}
		}

		/// <summary>
		/// Maps the current message type to an app feature; unknown types and a null type fall to
		/// default and give null. Unlike GetNotificationFeaturePageName, "Employee Shoutout
		/// Received" has no case here, so it also yields null.
		/// </summary>
		public static AppConstants.AppFeature? GetNotificationFeature()
		{
            SetMessageTag();
			switch (Util.Instance.MessageType)
			{
				case "Time Off Request Created":
                case "Time Off Request Canceled By Employee":
                case "Time Off Request Updated":
					return AppConstants.AppFeature.ManageTimeOff;
                
				case "Time Off Request Approved":
				case "Time Off Request Denied":
				case "Time Off Request Canceled":
				case "Time Off Request Recorded":

					return AppConstants.AppFeature.TimeOff;
                case "Notification of Pay":
					return AppConstants.AppFeature.Pay;
                
				case "Task List Updates":
                    case "Document Acknowledgement":
                    case "Performance Review":
                    case "Request for Feedback":
                    case "Workflow Approval Requests":
                    case "Request for Feedback Completed":
                    case "Completed Workflow Notifications":
                    case "Work Visa Type Expiration Date":
                    case "Expiring Certification":
                    case "Employee Birthday":
                    case "Employee Anniversary":
                    case "Alien_Admission Number Expiration Date":
					return AppConstants.AppFeature.TasksAndNotifications;
                
				case "Company News":
					return AppConstants.AppFeature.CompanyNews;

                case "twilio.channel.new_message":
                case "NEW_MESSAGE":
                case "New Chat User Notification":
					return AppConstants.AppFeature.Chat;
                
				default:
					return null;
			}
		}
        
        /// <summary>
        /// Sorts the current message type into the "Task" or "Notification" tag; any other type,
        /// including time off, pay and chat types, clears the tag. When MessageType is null the
        /// method returns before the switch, so the previous MessageTag is kept rather than
        /// cleared.
        /// </summary>
        public static void SetMessageTag()
        {
			if (Util.Instance.MessageType == null)
				return;
            switch (Util.Instance.MessageType)
            {
                case "Task List Updates":
                case "Document Acknowledgement":
                case "Performance Review":
                case "Request for Feedback":
                case "Workflow Approval Requests":
                    Util.Instance.MessageTag = "Task";
                    break;
                case "Request for Feedback Completed":
                case "Completed Workflow Notifications":
                case "Work Visa Type Expiration Date":
                case "Expiring Certification":
                case "Employee Birthday":
                case "Employee Anniversary":
                case "Alien_Admission Number Expiration Date":
                case "Company News":
                    Util.Instance.MessageTag = "Notification";
                    break;
                default:
                    Util.Instance.MessageTag = null;
                    break;
            }
        }
        
		/// <summary>
		/// Mirrors GetNotificationFeature but returns a page name string, with "Alerts" standing
		/// where the other method returns TasksAndNotifications. A new message type has to be added
		/// to both switches, and to SetMessageTag if it needs a tag, for the three to agree.
		/// </summary>
		public static string GetNotificationFeaturePageName()
		{
            SetMessageTag();
			switch (Util.Instance.MessageType)
			{
				case "Time Off Request Created":
                case "Time Off Request Canceled By Employee":
                case "Time Off Request Updated":
					return "ManageTimeOff";
                
				case "Time Off Request Approved":
				case "Time Off Request Denied":
				case "Time Off Request Canceled":
				case "Time Off Request Recorded":

					return "TimeOff";
                case "Notification of Pay":
					return "Pay";
                
				case "Task List Updates":
                    case "Document Acknowledgement":
                    case "Performance Review":
                    case "Request for Feedback":
                    case "Workflow Approval Requests":
                    case "Request for Feedback Completed":
                    case "Completed Workflow Notifications":
                    case "Work Visa Type Expiration Date":
                    case "Expiring Certification":
                    case "Employee Birthday":
                    case "Employee Anniversary":
                    case "Alien_Admission Number Expiration Date":
					return "Alerts";
                
				case "Company News":
					return "CompanyNews";
				
				// This case exists only in this method, so a shoutout gets the Recognition page
				// name while GetNotificationFeature returns null for it.
				case "Employee Shoutout Received":
                    return "Recognition";

                case "twilio.channel.new_message":
                case "NEW_MESSAGE":
                case "New Chat User Notification":
					return "Chat";
                
				default:
					return null;
			}
		}
	}
}
