// Stand-in for the app's HTTP API: starts the in-memory server as a program or from tests.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    public static class ApiServerHost
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        /// <summary>
        /// Builds the server on url (port 0 picks a free one; app.Urls tells which), seeded from
        /// seed.json beside the assembly, starts it and returns it. Stop it with StopAsync.
        /// </summary>
        public static WebApplication Start(string url)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);

            var app = builder.Build();
            // The server keeps its client's clock: local time is the time in the zone that
            // seed.timecards.json names ("Eastern"), which the server time it answers carries.
            var zone = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.timecards.json"))).RootElement.GetProperty("timeZone").GetString();
            if (TimeZoneInfo.TryConvertWindowsIdToIanaId(zone + " Standard Time", out var ianaZone))
            {
                Environment.SetEnvironmentVariable("TZ", ianaZone);
                TimeZoneInfo.ClearCachedData();
            }
            var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));

            app.MapAuth(store);
            app.MapMetadata(store);
            app.MapDevices(store);
            app.MapPeople(store);
            app.MapSettings(store);
            app.MapTimeCards(store);
            app.MapTasks(store);
            app.MapPay(store);
            app.MapTimeOff(store);
            app.MapRecognition(store);
            app.MapManager(store);
            app.MapChat(store);
            app.MapProfile(store);
            app.MapTimeSheets(store);

            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var url = UrlFrom(args);
            var app = ApiServerHost.Start(url);
            Console.WriteLine("API replacement listening on " + string.Join(", ", app.Urls));
            app.WaitForShutdown();
        }

        static string UrlFrom(string[] args)
        {
            var i = Array.IndexOf(args, "--urls");
            if (i >= 0 && i + 1 < args.Length)
            {
                return args[i + 1];
            }
            var inline = args.FirstOrDefault(a => a.StartsWith("--urls="));
            return inline != null ? inline.Substring("--urls=".Length) : ApiServerHost.DefaultUrl;
        }
    }
}
