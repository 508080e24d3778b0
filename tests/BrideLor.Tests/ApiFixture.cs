using System;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace BrideLor.Tests
{
    /// <summary>
    /// The API replacement, started once in this process on the address of the app's config.json.
    /// </summary>
    public sealed class ApiFixture : IDisposable
    {
        public WebApplication Server { get; } = ApiServer.ApiServerHost.Start(ApiServer.ApiServerHost.DefaultUrl);

        public void Dispose() => Server.StopAsync().GetAwaiter().GetResult();
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ApiFixture>
    {
    }
}
