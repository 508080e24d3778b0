/*
 * Maps an unauthorized-response body read through Newtonsoft.Json to two strings, the "$id" value
 * and the "message" text.
 */
using System.Diagnostics.CodeAnalysis;
using FormsToolkit;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;
using Xamarin.Auth;
using System.Net.Http;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http.Headers;


namespace BrideLor
{
    public class UnAuthorizedModel
    {
        public UnAuthorizedModel()
        {
        }

        [Newtonsoft.Json.JsonProperty(propertyName: "$id")]
        public string ID { get; set; }

        /// <summary>
        /// Read from the lowercase JSON key "message"; when the key is absent the property keeps
        /// its default of null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(propertyName: "message")]
        public string Message { get; set; }
    }
}
