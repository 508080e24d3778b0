/*
 * Holds request settings whose strings start empty rather than null, with Language defaulting to
 * en-us.
 */
using Newtonsoft.Json;

namespace BrideLor.Models
{
    public class UserSettingsRequestModel
    {
        private const string Default_Language = "en-us";

        public string AppVersion { get; set; } = "";

        public string Platform { get; set; } = "";

        public string Lastupdate { get; set; } = "";

        public string Language { get; set; } = Default_Language;
    }
}
