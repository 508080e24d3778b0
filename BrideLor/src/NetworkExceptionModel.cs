/*
 * Maps an error response's "error" and "exception" JSON fields to two strings through
 * Newtonsoft.Json.
 */
using System;

namespace BrideLor
{
	public class NetworkExceptionModel
	{
		#region Constants

		[Newtonsoft.Json.JsonProperty(propertyName: "error")]
		public string Error { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "exception")]
		public string Exception { get; set; }

		#endregion
	}
}
