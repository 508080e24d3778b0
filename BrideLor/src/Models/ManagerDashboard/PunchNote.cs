using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// The note an employee wrote on a punch; the manager's missed-punch page shows its text.
    /// </summary>
    public class PunchNote
    {
        [JsonProperty("noteText")]
        public string NoteText { get; set; }
    }
}
