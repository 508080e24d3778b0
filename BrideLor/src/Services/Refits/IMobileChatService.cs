/*
 * Declares Refit calls to a chat service for a token, the company directory (paged or searched),
 * channel creation and the current and synced users. Most calls return the raw response, leaving
 * status checks and parsing to the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Zallaria.Mobile.Chat.Models.v1;
using BrideLor.Models;
using BrideLor.Models.Chat;
using BrideLor.Models.Chat.v1;
using Refit;

namespace BrideLor.Services.Refits
{
    public interface IMobileChatService
    {
        /// <summary>
        /// clientId has no route placeholder, so Refit appends it to the query string beside
        /// platform.
        /// </summary>
        [Get("/api/chatservice/api/v1/token?platform={platform}")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> GetToken(int clientId, string platform);

        /// <summary>
        /// pageNumber and pageSize go straight into the query, and the result wraps one page of
        /// contacts.
        /// </summary>
        [Get("/api/chatservice/api/v1/clients/{clientId}/directory?pageNumber={pageNumber}&pageSize={pageSize}")]
        [QueryUriFormat(UriFormat.Unescaped)]
        IObservable<PaginatedResult<ContactModel>> GetChatCompanyDirectoryObservable(int clientId, int pageNumber, int pageSize);

        [Post("/api/chatservice/api/v1/clients/{clientId}/channel")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> CreateChannel(int clientId, [Body(BodySerializationMethod.Serialized)]CreateChannelModel channel);

        [Get("/api/chatservice/api/v1/clients/{clientId}/channel/user")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> GetCurrentUser(int clientId);

        /// <summary>
        /// Despite the Get name, this POSTs the chat user ids to the server as a list in the body.
        /// </summary>
        [Post("/api/chatservice/api/v1/clients/{clientId}/channel/syncusers")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<HttpResponseMessage> GetUserData(int clientId, [Body] List<string> chatUserIds);

        /// <summary>
        /// The search term goes into the query without escaping, and the contact list is
        /// deserialized directly.
        /// </summary>
        [Get("/api/chatservice/api/v1/clients/{clientId}/directory/search?searchterm={searchterm}")]
        [QueryUriFormat(UriFormat.Unescaped)]
        Task<List<ContactModel>> SearchChatCompanyDirectoryObservable(int clientId, string searchterm);
    }
}
