/*
 * Maps the server's time reply for one employee and client: the time, a time-zone string and
 * whether daylight saving is observed.
 */
using System;

namespace BrideLor
{
	public class ServerTimeModel
	{
		public ServerTimeModel() { }

		#region Constants

		[Newtonsoft.Json.JsonProperty(propertyName: "$id")]
		public string ID { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "employeeUid")]
		public long EmployeeUid { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "clientId")]
		public long ClientId { get; set; }

		/// <summary>
		/// A plain DateTime; nothing here applies TimeZone or ObserveDaylightSaving to it, so
		/// callers combine the three themselves.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(propertyName: "time")]
		public DateTime Time { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "timeZone")]
		public string TimeZone { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "observeDaylightSaving")]
		public bool ObserveDaylightSaving { get; set; }

		#endregion
	}
}
