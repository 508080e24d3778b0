/*
 * Sends HTTP POST and GET requests through a shared HttpClient and returns each reply as a plain
 * object that the caller must type-check. A 200 reply is deserialized to the caller's type T, and
 * a 400 to BadRequestModel (in GetAsync, EmployeeNotFoundModel when no Error is present). A 401
 * becomes UnAuthorizedModel, and any other status or caught transport failure becomes a
 * NetworkExceptionModel built from resource strings. Caught exceptions are logged through
 * Logger.ReportException before the error model is returned, but unexpected status codes are not
 * logged. CheckNetworkConnection is a separate query that neither request method consults.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;
using System.Net.Http.Headers;
using Splat;

namespace BrideLor
{
    public class NetworkHelper
    {
        /// <summary>
        /// Created once when the type is first used; there is no declared constructor, so the
        /// implicit public one still lets other instances be made.
        /// </summary>
        public static NetworkHelper Instance { get; } = new NetworkHelper();

        public bool CheckNetworkConnection
        {
            get {
                // Reads the connectivity plugin's state on every access; nothing is cached.
                return CrossConnectivity.Current.IsConnected;
                }
        }

        /// <summary>
        /// When both keyvalue and jsonObject are given, keyvalue wins and only the form-encoded
        /// body is sent.
        /// </summary>
        public async Task<object> PostAsync<T>(string url, List<KeyValuePair<string, string>> keyvalue, Object jsonObject)
        {
            // Resolved from Splat's locator on every call, so an HttpClient must be registered
            // before the first request.
            HttpClient _client = Splat.Locator.Current.GetService<HttpClient>();

            try
            {
                // If keyvalue and jsonObject are both null, no request is sent, and the status
                // checks below act on this freshly created response.
                HttpResponseMessage response = new HttpResponseMessage();
                if (keyvalue != null)
                {
                    var content = new FormUrlEncodedContent(keyvalue);
                    response = await _client.PostAsync(url, content);
                }
                else if(jsonObject != null)
                {
                    var content = new StringContent(JsonConvert.SerializeObject(jsonObject), Encoding.UTF8, "application/json");
                    response = await _client.PostAsync(url, content);
                }

                // The body is read once, before the status is checked, so each branch deserializes
                // the same text.
                var responseText = response.Content.ReadAsStringAsync().Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    try
                    {
                        // Only JsonSerializationException is handled here. Other deserialization
                        // failures, and any exception outside the three types caught below, reach
                        // the caller.
                        return JsonConvert.DeserializeObject<T>(responseText);
                    }
                    catch (JsonSerializationException ex)
                    {
                        // The anonymous object is serialized and then deserialized into
                        // NetworkExceptionModel, which fills its Error and Exception properties
                        // by name.
                        string jsonErrorString = JsonConvert.SerializeObject(new { Error = ResourceHandler.GetPropertyValue("NoConnectionMessage"), Exception = ResourceHandler.GetPropertyValue("UnknownError") });
                        Logger.ReportException(ex);
                        // Serializing the anonymous object and then deserializing it yields a
                        // NetworkExceptionModel with Error and Exception filled by name.
                        return JsonConvert.DeserializeObject<NetworkExceptionModel>(jsonErrorString);
                    }

                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    return JsonConvert.DeserializeObject<BadRequestModel>(responseText);
                }
                else if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    return JsonConvert.DeserializeObject<UnAuthorizedModel>(responseText);
                }
                else
                {

                    // For a 404, for example, Exception becomes the UnknownError text followed by
                    // "NotFound".
                    string jsonString = JsonConvert.SerializeObject(new {Error = ResourceHandler.GetPropertyValue("NoConnectionMessage"), Exception = ResourceHandler.GetPropertyValue("UnknownError") + response.StatusCode.ToString()});
                    return JsonConvert.DeserializeObject<NetworkExceptionModel>(jsonString);
                }
            }
            catch (WebException ex)
            {
                string jsonString = JsonConvert.SerializeObject(new { Error = ResourceHandler.GetPropertyValue("NoConnectionMessage"), Exception = ex.Message});
                Logger.ReportException(ex);
                return JsonConvert.DeserializeObject<NetworkExceptionModel>(jsonString);
            }
            catch (TaskCanceledException ex)
            {
                // HttpClient reports a timeout as TaskCanceledException, so a timed-out request
                // also lands here.
                string jsonString = JsonConvert.SerializeObject(new { Error = ResourceHandler.GetPropertyValue("NoConnectionMessage"), Exception = ex.Message });
                Logger.ReportException(ex);
                return JsonConvert.DeserializeObject<NetworkExceptionModel>(jsonString);
            }
            catch (HttpRequestException ex)
            {
                string jsonString = JsonConvert.SerializeObject(new { Error = ResourceHandler.GetPropertyValue("NoConnectionMessage"), Exception = ex.Message });
                Logger.ReportException(ex);
                return JsonConvert.DeserializeObject<NetworkExceptionModel>(jsonString);
            }
        }

        /// <summary>
        /// Maps responses the same way as PostAsync, except for the 400 case and the text used for
        /// other status codes.
        /// </summary>
        public async Task<object> GetAsync<T>(string url)
        {
            HttpClient _client = Splat.Locator.Current.GetService<HttpClient>();

            try
            {
                HttpResponseMessage response = await _client.GetAsync(url);
                var responseText = response.Content.ReadAsStringAsync().Result;

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    try
                    {
                        return JsonConvert.DeserializeObject<T>(responseText);
                    }
                    catch (JsonSerializationException ex)
                    {
                        string jsonErrorString = JsonConvert.SerializeObject(new { Error = ResourceHandler.GetPropertyValue("NoConnectionMessage"), Exception = ResourceHandler.GetPropertyValue("UnknownError") });
                        Logger.ReportException(ex);
                        return JsonConvert.DeserializeObject<NetworkExceptionModel>(jsonErrorString);
                    }

                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    BadRequestModel badRequestModel = JsonConvert.DeserializeObject<BadRequestModel>(responseText);
                    // A null model (for example, from an empty body) or one without Error is read
                    // again as EmployeeNotFoundModel, so a 400 here can yield either type.
                    if(badRequestModel?.Error == null)
                        return JsonConvert.DeserializeObject<EmployeeNotFoundModel>(responseText);
                    else
                        return badRequestModel;
                }
                else if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    return JsonConvert.DeserializeObject<UnAuthorizedModel>(responseText);
                }
                else
                {

                    // A 500 reply, for example, gives the Exception text "Other Server Error
                    // status is InternalServerError".
                    string jsonString = JsonConvert.SerializeObject(new { Error = ResourceHandler.GetPropertyValue("NoConnectionMessage"), Exception = "Other Server Error status is " + response.StatusCode.ToString()});
                    return JsonConvert.DeserializeObject<NetworkExceptionModel>(jsonString);
                }

            }
            catch(WebException ex)
            { 
                string jsonString = JsonConvert.SerializeObject(new { Error = ResourceHandler.GetPropertyValue("NoConnectionMessage"), Exception = ex.Message });
                Logger.ReportException(ex);
                return JsonConvert.DeserializeObject<NetworkExceptionModel>(jsonString);
            }
            catch (TaskCanceledException ex)
            {
                string jsonString = JsonConvert.SerializeObject(new { Error = ResourceHandler.GetPropertyValue("NoConnectionMessage"), Exception = ex.Message });
                Logger.ReportException(ex);
                return JsonConvert.DeserializeObject<NetworkExceptionModel>(jsonString);
            }
            catch (HttpRequestException ex)
            {
                string jsonString = JsonConvert.SerializeObject(new { Error = ResourceHandler.GetPropertyValue("NoConnectionMessage"), Exception = ex.Message});
                Logger.ReportException(ex);
                return JsonConvert.DeserializeObject<NetworkExceptionModel>(jsonString);
            }

        }
    }
}
