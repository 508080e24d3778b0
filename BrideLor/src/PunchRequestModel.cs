/*
 * Shapes the JSON body for submitting a time punch, with camelCase names fixed by JsonProperty. It
 * sends both dateTime and localTime, a period string and an isTransfer flag; unlike PunchModel,
 * the department goes out as a numeric departmentId.
 */
using System;

namespace BrideLor
{
	public class PunchRequestModel
	{
		public PunchRequestModel() { }

		#region Constants

		[Newtonsoft.Json.JsonProperty(propertyName: "employeeId")]
		public long EmployeeId { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "clientId")]
		public long ClientId { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "dateTime")]
		public DateTime DateTime { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "note")]
		public string Note { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "source")]
		public string Source { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "activity")]
		public string Activity { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "status")]
		public string Status { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "departmentId")]
        public int DepartmentId { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "isTransfer")]
        public bool IsTransfer { get; set; }

        /// <summary>
        /// Serialized separately from dateTime; how each DateTime is written depends on the
        /// serializer's date settings and each value's DateTimeKind, and an unset one goes out as
        /// DateTime.MinValue rather than being omitted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(propertyName: "localTime")]
        public DateTime LocalTime { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "period")]
        public string Period { get; set; }

		#endregion
	}
}
