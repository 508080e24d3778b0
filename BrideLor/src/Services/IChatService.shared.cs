/*
 * Refit interface for the chat backend's HTTP calls: getting a chat token, paging and searching
 * the company contact directory, creating channels, and reading current-user and user data. Refit
 * fills each {name} placeholder from the parameter with the same name.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Zallaria.Mobile.Chat.Models.v1;
using BrideLor.Models.TasksAndNotifications;
using Refit;

namespace BrideLor.Services
{
	public interface IMobileChatService
	{
		[Get("/mobilechatservice/api/v1/chattoken/clients/{clientId}/getchattoken?platform={platform}")]
		Task<HttpResponseMessage> GetToken(int clientId, string platform);

		/// <summary>
		/// Cold observable, so the request is sent only on subscription; by default it asks for
		/// page 1 with 200 contacts.
		/// </summary>
		[Get("/mobilechatservice/api/v1/chatdirectory/clients/{clientId}/getcontacts?PageNumber={pageNumber}&PageSize={pageSize}")]
		IObservable<PaginatedResult<ContactModel>> GetChatCompanyDirectoryObservable(int clientId, int pageNumber = 1, int pageSize = 200);
		
		[Put("/mobilechatservice/api/v1/chatchannel/clients/{clientId}/createchannel")]
		Task<HttpResponseMessage> CreateChannel(int clientId, [Body]CreateChannelModel channel);

		[Get("/mobilechatservice/api/v1/chatuser/clients/{clientId}/currentuser")]
		Task<HttpResponseMessage> GetCurrentUser(int clientId);

		/// <summary>
		/// Sent as a POST so the list of chat user IDs can be serialized into the request body.
		/// </summary>
		[Post("/mobilechatservice/api/v1/chatuser/clients/{clientId}/userdata")]
		Task<HttpResponseMessage> GetUserData(int clientId, [Body]List<string> chatUserIds);

		[Get("/mobilechatservice/api/v1/chatdirectory/clients/{clientId}/searchContacts?searchterm={searchterm}")]
		Task<List<ContactModel>> SearchChatCompanyDirectoryObservable(int clientId, string searchterm);

	}
}
