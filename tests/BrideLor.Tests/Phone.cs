using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace BrideLor.Tests
{
    /// <summary>
    /// Runs the start (stubs/AndroidHost) as its own process, as `dotnet run --project
    /// stubs/AndroidHost` does, with settings and accounts in fresh files, and keeps what it printed.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        readonly Process process;
        readonly StringBuilder output = new StringBuilder();
        readonly string folder;
        readonly bool ownFolder;

        /// <summary>
        /// folder: where the phone keeps its settings and accounts (given, it outlives the phone: a
        /// second Phone on it is the same phone restarted); environment: extra variables for the host.
        /// </summary>
        public Phone(string folder = null, Dictionary<string, string> environment = null)
        {
            ownFolder = folder == null;
            this.folder = folder ?? Path.Combine(Path.GetTempPath(), "bridelor-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.folder);
            var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "AndroidHost.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.Environment["BRIDELOR_SETTINGS_FILE"] = Path.Combine(this.folder, "settings.json");
            start.Environment["BRIDELOR_ACCOUNTS_FILE"] = Path.Combine(this.folder, "accounts.json");
            foreach (var variable in environment ?? new Dictionary<string, string>())
                start.Environment[variable.Key] = variable.Value;
            process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        /// <summary>Sends one command; the host runs it once the previous one is done.</summary>
        public void Send(string command) => process.StandardInput.WriteLine(command);

        /// <summary>Ends the input, waits for the host to finish and returns each screen it printed.</summary>
        public List<string> Screens()
        {
            process.StandardInput.Close();
            if (!process.WaitForExit(120_000))
                process.Kill(true);
            process.WaitForExit();
            string text;
            lock (output) text = output.ToString();
            var screens = new List<string>();
            var current = new StringBuilder();
            foreach (var line in text.Split('\n').Select(l => l.TrimEnd('\r')))
            {
                if (line.StartsWith("> "))
                {
                    screens.Add(current.ToString());
                    current.Clear();
                }
                current.AppendLine(line);
            }
            screens.Add(current.ToString());
            return screens;
        }

        /// <summary>The commands that sign the seeded user in (password Passw0rd!), then the given ones.</summary>
        public static string[] As(string user, params string[] commands) =>
            new[] { "type Username " + user, "tap Next", "type Password Passw0rd!", "tap LoginButton" }.Concat(commands).ToArray();

        /// <summary>Runs the commands on a new phone and returns every screen it printed.</summary>
        public static List<string> RunScreens(params string[] commands)
        {
            using var phone = new Phone();
            foreach (var command in commands)
                phone.Send(command);
            return phone.Screens();
        }

        /// <summary>Runs the commands and returns the last screen.</summary>
        public static string Run(params string[] commands) => RunScreens(commands).Last();

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill(true);
            process.Dispose();
            if (ownFolder)
                try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
