/*
 * Refit client for device push registration and for notification preferences, which can be read in
 * a language and updated either as a whole or per message name.
 */
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Models;
using Refit;

namespace BrideLor.Services
{
	public interface IPushNotificationService
	{
		/// <summary>
		/// Sends the model form URL encoded instead of as JSON.
		/// </summary>
		[Post("/mobileinfrastructureservice/api/Registration/v2_2/CreateorUpdateDeviceRegistration")]
		Task<HttpResponseMessage> CreateorUpdateDeviceRegistration([Body(BodySerializationMethod.UrlEncoded)] DeviceRegistration model);

		/// <summary>
		/// With no body and no placeholders, userId and turnOnNotifications become query parameters
		/// of the POST.
		/// </summary>
		[Post("/mobileinfrastructureservice/api/Registration/v2_2/UpdateNotificationPreferences")]
		Task<HttpResponseMessage> UpdateNotificationPreferences(string userId, bool turnOnNotifications);

		[Get("/mobileinfrastructureservice/api/Registration/v2_2/GetNotificationPreferences?language={language}")]
		Task<HttpResponseMessage> GetNotificationPreferences(string language);

		[Post("/mobileinfrastructureservice/api/Registration/v2_2/UpdateNotificationPreferencesByMessageName?userId={userId}&messageName={messageName}&turnNotificationOn={turnOnNotification}")]
		Task<HttpResponseMessage> UpdateNotificationPreferencesByMessageName(string userId, string messageName, bool turnOnNotification);
	}
}
