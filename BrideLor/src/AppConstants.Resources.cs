/*
 * Fills the static values of AppConstants once, before its first use: the fixed font sizes, the
 * defaults for a punch made on the phone, three lookup tables and the chat initials colour map.
 * LoadDeviceDb reads the embedded JSON into a map from table name to key/value table. GetTable
 * then picks each table by its ResourceHandler name. A missing resource, a JSON null, or a table
 * that is absent or null each gives an empty dictionary, so Controls_Eng, Controls_Sp and
 * DeviceSettings are never null once the constructor has finished.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace BrideLor
{
    public static partial class AppConstants
    {
        /// <summary>
        /// Sets the font sizes and punch values, and loads the string tables and device settings
        /// from the embedded devicedb.json ("Controls_Eng", "Controls_Sp", "DeviceSettings").
        /// </summary>
        static AppConstants()
        {
            Font10 = 10;
            Font11 = 11;
            Font12 = 12;
            Font13 = 13;
            Font14 = 14;
            Font15 = 15;
            Font16 = 16;
            Font17 = 17;
            Font18 = 18;
            Font19 = 19;
            Font20 = 20;
            Font21 = 21;
            Font22 = 22;
            Font23 = 23;
            Font24 = 24;
            Font26 = 26;
            Font28 = 28;
            Font29 = 29;
            Font30 = 30;
            Font32 = 32;
            Font34 = 34;
            Font36 = 36;
            Font40 = 40;
            Font163 = 163;
            Font173 = 173;

            // A punch made from the phone: source Mobile, status Auto, activity Work.
            PunchSource = "Mobile";
            PunchStatus = "Auto";
            PunchActivity = "Work";

            // One parse of the resource serves all three lookups below, and each lookup falls back
            // on its own, so one missing table leaves the others usable.
            var tables = LoadDeviceDb();
            Controls_Eng = GetTable(tables, ResourceHandler._controlsEng);
            Controls_Sp = GetTable(tables, ResourceHandler._controlsEsp);
            DeviceSettings = GetTable(tables, ResourceHandler._deviceSettings);

            ChatColors = ChatInitialsColors();
        }

        static Dictionary<string, Dictionary<string, object>> LoadDeviceDb()
        {
            // The name must match the manifest name of the embedded resource exactly; a mismatch
            // gives a null stream rather than an exception.
            using (var stream = typeof(AppConstants).Assembly.GetManifestResourceStream("BrideLor.devicedb.json"))
            {
                // With no resource every table comes back empty, so the static constructor still
                // completes.
                if (stream == null)
                    return new Dictionary<string, Dictionary<string, object>>();

                using (var reader = new StreamReader(stream))
                {
                    // The ?? covers a file whose whole content is the JSON literal null. Malformed
                    // JSON throws from DeserializeObject and is not caught here, so it fails the
                    // static initialization of AppConstants.
                    return JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(reader.ReadToEnd())
                        ?? new Dictionary<string, Dictionary<string, object>>();
                }
            }
        }

        static Dictionary<string, object> GetTable(Dictionary<string, Dictionary<string, object>> tables, string name)
        {
            // A name absent from the file, or present with the value null, gives a fresh empty
            // dictionary, so callers can look up keys without null checks.
            return tables.TryGetValue(name, out var table) && table != null ? table : new Dictionary<string, object>();
        }
    }
}
