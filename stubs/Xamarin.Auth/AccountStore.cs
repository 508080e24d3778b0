// Stand-in for Xamarin.Auth's Account and AccountStore: accounts persist per service in a JSON file under the user's folder (BRIDELOR_ACCOUNTS_FILE overrides the path).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Xamarin.Auth
{
    public class Account
    {
        public Account(string username, IDictionary<string, string> properties)
        {
            Username = username;
            Properties = properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties);
        }

        public string Username { get; }

        public Dictionary<string, string> Properties { get; }
    }

    public abstract class AccountStore
    {
        /// <summary>
        /// The context is ignored and every store shares one JSON file, whereas Xamarin.Auth's
        /// Android store keeps accounts in a keystore file in the app's private storage, opened
        /// through that context.
        /// </summary>
        public static AccountStore Create(global::Android.Content.Context context)
        {
            return new FileAccountStore();
        }

        public abstract IEnumerable<Account> FindAccountsForService(string serviceId);

        public abstract void Save(Account account, string serviceId);

        public abstract void Delete(Account account, string serviceId);
    }

    // Accounts are kept as { serviceId: [ { Username, Properties } ] }; an account is identified by
    // its user name within a service. Every change rewrites the file.
    class FileAccountStore : AccountStore
    {
        static readonly object gate = new object();

        static string FilePath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("BRIDELOR_ACCOUNTS_FILE");
                if (!string.IsNullOrEmpty(path))
                    return path;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BrideLor", "accounts.json");
            }
        }

        public override IEnumerable<Account> FindAccountsForService(string serviceId)
        {
            lock (gate)
            {
                var services = Load(FilePath);
                if (!services.TryGetValue(serviceId, out var stored))
                    return new List<Account>();
                return stored.Select(a => new Account(a.Username, a.Properties)).ToList();
            }
        }

        public override void Save(Account account, string serviceId)
        {
            lock (gate)
            {
                var path = FilePath;
                var services = Load(path);
                if (!services.TryGetValue(serviceId, out var stored))
                    services[serviceId] = stored = new List<StoredAccount>();
                stored.RemoveAll(a => a.Username == account.Username);
                stored.Add(new StoredAccount { Username = account.Username, Properties = new Dictionary<string, string>(account.Properties) });
                Write(path, services);
            }
        }

        public override void Delete(Account account, string serviceId)
        {
            lock (gate)
            {
                var path = FilePath;
                var services = Load(path);
                if (services.TryGetValue(serviceId, out var stored) && stored.RemoveAll(a => a.Username == account.Username) > 0)
                    Write(path, services);
            }
        }

        static Dictionary<string, List<StoredAccount>> Load(string path)
        {
            try
            {
                if (File.Exists(path))
                    return JsonSerializer.Deserialize<Dictionary<string, List<StoredAccount>>>(File.ReadAllText(path))
                        ?? new Dictionary<string, List<StoredAccount>>();
            }
            catch (Exception)
            {
                // An unreadable file holds no accounts.
            }
            return new Dictionary<string, List<StoredAccount>>();
        }

        static void Write(string path, Dictionary<string, List<StoredAccount>> services)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            var temp = path + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(services, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(temp, path, true);
        }

        class StoredAccount
        {
            public string Username { get; set; }
            public Dictionary<string, string> Properties { get; set; }
        }
    }
}
