using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// One employee found by the manager's employee search.
    /// </summary>
    public class MyTeamSearchResultsModel
    {
        private string _formattedEmployeeName;

        [JsonProperty("employeeUid")]
        public long EmployeeUid { get; set; }

        [JsonProperty("employeeName")]
        public string EmployeeName { get; set; }

        /// <summary>
        /// The name as shown; defaults to EmployeeName. The "no results" row sets only this.
        /// </summary>
        [JsonIgnore]
        public string FormattedEmployeeName
        {
            get => _formattedEmployeeName ?? EmployeeName;
            set => _formattedEmployeeName = value;
        }

        public string HtmlNameAndEmployeeNumber => FormattedEmployeeName;
    }
}
