using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BrideLor.Tests
{
    /// <summary>
    /// The API replacement, started once in this process on the base URL of the app's config.json.
    /// </summary>
    public sealed class ApiFixture : IDisposable
    {
        public WebApplication Server { get; } = ApiServer.ApiServerHost.Start(BaseUrl());

        public void Dispose() => Server.StopAsync().GetAwaiter().GetResult();

        static string BaseUrl()
        {
            using var stream = typeof(BrideLorMainApp).Assembly.GetManifestResourceStream("BrideLor.Droid.config.json");
            return (string)JObject.Parse(new StreamReader(stream).ReadToEnd())["baseUrl"];
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ApiFixture>
    {
    }
}
