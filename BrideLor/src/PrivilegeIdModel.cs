/*
 * Maps one privilege entry from JSON: the numeric privilegeId and whether it is allowed.
 */
namespace BrideLor
{
	public class PrivilegeIdModel
	{
		public PrivilegeIdModel()
		{
		}

		[Newtonsoft.Json.JsonProperty(propertyName: "privilegeId")]
		public int PrivilegeId { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName: "allowed")]
		public bool Allowed { get; set; }
	}
}
