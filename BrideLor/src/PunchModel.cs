/*
 * Maps one recorded time punch from JSON: employee and client ids, the punch time, activity and
 * status strings, and a department name as text.
 */
using System;

namespace BrideLor
{
	public class PunchModel
	{
		public PunchModel() { }

		#region Constants

		/// <summary>
		/// Bound to the JSON key "$id" and kept as a string, separate from the numeric EmployeeId
		/// and ClientId below.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(propertyName: "$id")]
		public string ID { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "employeeId")]
        public long EmployeeId { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "clientId")]
        public long ClientId { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "dateTime")]
        public DateTime DateTime { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "activity")]
        public string Activity { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "status")]
        public string Status { get; set; }


        [Newtonsoft.Json.JsonProperty(propertyName: "department")]
        public string Department { get; set; }

		#endregion
	}
}
