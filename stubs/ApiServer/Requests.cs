// Stand-in for the app's HTTP API: reading request fields and the error replies every area shares.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class Requests
    {
        /// <summary>
        /// The body's fields, whether form-url-encoded or a flat JSON object (nested values come as
        /// their JSON text), with names matched case-insensitively. Empty when there is no body.
        /// </summary>
        public static async Task<Dictionary<string, string>> ReadFieldsAsync(HttpRequest request)
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (request.HasFormContentType)
            {
                var form = await request.ReadFormAsync();
                foreach (var pair in form)
                {
                    fields[pair.Key] = pair.Value.ToString();
                }
                return fields;
            }

            if (request.ContentType != null && request.ContentType.Contains("json"))
            {
                using var document = await JsonDocument.ParseAsync(request.Body);
                if (document.RootElement.ValueKind == JsonValueKind.Object)
                {
                    foreach (var property in document.RootElement.EnumerateObject())
                    {
                        var value = property.Value;
                        fields[property.Name] = value.ValueKind == JsonValueKind.String ? value.GetString()
                            : value.ValueKind == JsonValueKind.Null ? null
                            : value.GetRawText();
                    }
                }
            }
            return fields;
        }

        public static string Field(this Dictionary<string, string> fields, string name)
        {
            return fields.TryGetValue(name, out var value) ? value : null;
        }

        public static int IntField(this Dictionary<string, string> fields, string name)
        {
            return int.TryParse(fields.Field(name), out var value) ? value : 0;
        }

        public static string Query(this HttpRequest request, string name)
        {
            return request.Query[name].ToString();
        }

        public static string BaseUrl(this HttpRequest request)
        {
            return request.Scheme + "://" + request.Host;
        }

        /// <summary>
        /// 401 with the body the app reads as UnAuthorizedModel.
        /// </summary>
        public static IResult Unauthorized()
        {
            return Results.Json(new MessageReply { Id = "1", Message = "Authorization has been denied for this request." }, Store.Json, statusCode: 401);
        }

        /// <summary>
        /// 400 with the body the app reads as BadRequestModel.
        /// </summary>
        public static IResult BadRequest(string error, string description)
        {
            return Results.Json(new BadRequestReply { Error = error, ErrorDescription = description }, Store.Json, statusCode: 400);
        }

        public static IResult Message(int statusCode, string message)
        {
            return Results.Json(new MessageReply { Id = "1", Message = message }, Store.Json, statusCode: statusCode);
        }
    }

    public class MessageReply
    {
        [JsonPropertyName("$id")]
        public string Id { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }
    }

    public class BadRequestReply
    {
        [JsonPropertyName("error")]
        public string Error { get; set; }

        [JsonPropertyName("error_description")]
        public string ErrorDescription { get; set; }
    }
}
