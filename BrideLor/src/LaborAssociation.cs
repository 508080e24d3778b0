/*
 * Holds a record linking a punch id to a labor category and category item for one client and
 * employee, with Newtonsoft mapping each property to a camelCase JSON name.
 */
using System;
using Newtonsoft.Json;

namespace BrideLor
{
	public class LaborAssociation
	{
		[JsonProperty("id")]
		public Guid Id { get; set; }

		[JsonProperty("punchId")]
		public string PunchId { get; set; }

		[JsonProperty("laborCategoryId")]
		public string LaborCategoryId { get; set; }

		[JsonProperty("laborCategoryItemId")]
		public string LaborCategoryItemId { get; set; }

		/// <summary>
		/// Unlike the NewGuid parameters, ClientId and EmployeeUid are not nullable.
		/// </summary>
		[JsonProperty("clientId")]
		public int ClientId { get; set; }
		
		[JsonProperty("employeeUid")]
		public long EmployeeUid { get; set; }
	}
}
