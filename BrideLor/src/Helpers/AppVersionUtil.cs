using System;

namespace BrideLor.Helpers
{
    public static class AppVersionUtil
    {
        /// <summary>
        /// convert version in format of 5.4.1, 5.4.11, 5.11.12 to integer that can be used to
        /// compare version numbers among each other.
        /// ex: version "5.4.1" => 50401
        /// </summary>
        public static int GetVersionNumber(string appVersion)
        {
            if (appVersion.Contains("_"))
            {
                // A build suffix is ignored, e.g. "5.4.1_23" is read as "5.4.1".
                appVersion = appVersion.Split('_')[0];
            }

            var major = 0;
            var minor = 0;
            var maintenance = 0;

            var versions = appVersion.Split('.');

            // Missing or non-numeric parts count as 0. Minor and maintenance must stay below 100
            // or values collide: "5.100.0" and "6.0.0" both give 60000.
            if (versions.Length >= 1)
                int.TryParse(versions[0], out major);
            if (versions.Length >= 2)
                int.TryParse(versions[1], out minor);
            if (versions.Length >= 3)
                int.TryParse(versions[2], out maintenance);

            return major * 10000 + minor * 100 + maintenance;
        }
    }
}
