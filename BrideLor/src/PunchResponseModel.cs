/*
 * Maps a punch submission's reply through Newtonsoft.Json: a "$id" string, the employeeId as a
 * long, a clientId field and a status string.
 */
namespace BrideLor
{
	public class PunchResponseModel
	{
		#region Constants

		[Newtonsoft.Json.JsonProperty(propertyName: "$id")]
		public string Id { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "employeeId")]
		public long EmployeeId { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "clientId")]
		public bool ClientId { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "status")]
		public string Status { get; set; }

		#endregion
	}
}
