// Stand-in for Plugin.Settings (Xam.Plugins.Settings): key/value settings kept in a JSON file under the user's folder (BRIDELOR_SETTINGS_FILE overrides the path), loaded on first use and written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue = default);
        bool AddOrUpdateValue<T>(string key, T value);
        void Remove(string key);
        void Clear();
        bool Contains(string key);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        static readonly ISettings current = new FileSettings();

        public static ISettings Current
        {
            get { return current; }
        }
    }

    class FileSettings : ISettings
    {
        readonly object gate = new object();
        Dictionary<string, JsonElement> values;
        string loadedPath;

        static string FilePath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("BRIDELOR_SETTINGS_FILE");
                if (!string.IsNullOrEmpty(path))
                    return path;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BrideLor", "settings.json");
            }
        }

        public T GetValueOrDefault<T>(string key, T defaultValue = default)
        {
            lock (gate)
            {
                if (!Values.TryGetValue(key, out var element))
                    return defaultValue;
                try
                {
                    return element.Deserialize<T>();
                }
                catch (Exception)
                {
                    return defaultValue;
                }
            }
        }

        public bool AddOrUpdateValue<T>(string key, T value)
        {
            lock (gate)
            {
                Values[key] = JsonSerializer.SerializeToElement(value);
                Save();
                return true;
            }
        }

        public void Remove(string key)
        {
            lock (gate)
            {
                if (Values.Remove(key))
                    Save();
            }
        }

        public void Clear()
        {
            lock (gate)
            {
                Values.Clear();
                Save();
            }
        }

        public bool Contains(string key)
        {
            lock (gate)
            {
                return Values.ContainsKey(key);
            }
        }

        // Loaded on first use, and again if the file path (the environment variable) has changed since.
        Dictionary<string, JsonElement> Values
        {
            get
            {
                var path = FilePath;
                if (values == null || loadedPath != path)
                {
                    values = Load(path);
                    loadedPath = path;
                }
                return values;
            }
        }

        static Dictionary<string, JsonElement> Load(string path)
        {
            try
            {
                if (File.Exists(path))
                    return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                        ?? new Dictionary<string, JsonElement>();
            }
            catch (Exception)
            {
                // An unreadable file starts the settings afresh.
            }
            return new Dictionary<string, JsonElement>();
        }

        /// <summary>
        /// Rewrites the whole file on each change, where the plugin on Android keeps values in
        /// SharedPreferences; the text goes to a .tmp file first and is moved over the target, so
        /// an interrupted write leaves the previous file in place.
        /// </summary>
        void Save()
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(loadedPath));
            Directory.CreateDirectory(directory);
            var temp = loadedPath + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(temp, loadedPath, true);
        }
    }
}
