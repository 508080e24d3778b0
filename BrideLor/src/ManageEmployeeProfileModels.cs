/*
 * Maps an employee profile JSON payload onto plain classes through Newtonsoft.Json attributes,
 * with a nested Person, PrimaryAddress and ManagerInfo. Read-only "Formatted" properties turn raw
 * fields into display text. Blank values fall back to localized placeholder labels from
 * ResourceHandler, phone numbers pass through Util.Instance.FormatPhoneNumber, and the address
 * fields are combined into two display lines.
 */
using System;
using Newtonsoft.Json;

namespace BrideLor
{
    public class ManageEmployeeProfileModel
    {
        /// <summary>
        /// The JSON key "id" fills EmployeeId, so the property name and the wire name differ here.
        /// </summary>
        [JsonProperty("id")]
        public string EmployeeId { get; set; }

        [JsonProperty("personId")]
        public string PersonId { get; set; }

        [JsonProperty("tenantId")]
        public string TenantId { get; set; }

        /// <summary>
        /// ClientId and EmployeeNumber are int, so a payload that omits them leaves 0 rather than
        /// null.
        /// </summary>
        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("employeeNumber")]
        public int EmployeeNumber { get; set; }

        [JsonProperty("statusType")]
        public string StatusType { get; set; }
		
		[JsonProperty("jobTitle")]
		public string JobTitle { get; set; }
        
        /// <summary>
        /// A whitespace-only title counts as missing, so "   " shows the lblNoJobTitle text, not
        /// blank space.
        /// </summary>
        public string JobTitleFormatted
        {
            get
            {
                if(!String.IsNullOrWhiteSpace(JobTitle))
                {
                    return JobTitle;
                } 
                else
                {
                    return ResourceHandler.GetPropertyValue("lblNoJobTitle");
                }
            }
        }

        /// <summary>
        /// Nullable, so an absent or null date stays null instead of DateTime.MinValue.
        /// </summary>
        [JsonProperty("hireDate")]
        public DateTime? HireDate { get; set; }

        [JsonProperty("reHireDate")]
        public DateTime? ReHireDate { get; set; }
        
         [JsonProperty("workEmail")]
        public string WorkEmail { get; set; }
        
        public string WorkEmailFormatted
        {
            get
            {
                if(!String.IsNullOrWhiteSpace(WorkEmail))
                {
                    return WorkEmail;
                }
                else
                {
                    return ResourceHandler.GetPropertyValue("lblNoWorkEmail");
                }
            }
        }

        [JsonProperty("workPhone")]
        public string WorkPhone { get; set; }
        
        /// <summary>
        /// The value is formatted only when WorkPhone is non-blank, so the formatter never receives
        /// null or whitespace.
        /// </summary>
        public string WorkPhoneFormatted
        {
            get
            {
                if(!String.IsNullOrWhiteSpace(WorkPhone))
                {
                    return Util.Instance.FormatPhoneNumber(WorkPhone);
                }
                else
                {    
                    return ResourceHandler.GetPropertyValue("lblNoWorkPhone");
                }
            }
        }

        /// <summary>
        /// The extension is kept apart and is not added to WorkPhoneFormatted.
        /// </summary>
        [JsonProperty("workPhoneNumberExtension")]
        public string WorkPhoneNumberExtension { get; set; }

        [JsonProperty("profilePictureKey")]
        public string ProfilePictureKey { get; set; }
		
        [JsonProperty("profilePicture")]
        public string ProfilePicture { get; set; }

        [JsonProperty("person")]
        public Person Person { get; set; }

        [JsonProperty("primaryAddress")]
        public PrimaryAddress PrimaryAddress { get; set; }

        [JsonProperty("documentID")]
        public string DocumentID { get; set; }

        [JsonProperty("manager")]
		public ManagerInfo Manager { get; set; }

		[JsonProperty("departmentCode")]
		public string DepartmentCode { get; set; }

		[JsonProperty("departmentDescription")]
		public string DepartmentDescription { get; set; }

		[JsonProperty("baseDepartmentUid")]
		public long? BaseDepartmentUid { get; set; }

		[JsonProperty("payrollUid")]
		public long? PayrollUid { get; set; }

		[JsonProperty("paygroupUid")]
		public long? PaygroupUid { get; set; }

        /// <summary>
        /// string.Format renders a null argument as empty, so AddressLine1 "12 Main St" with a null
        /// AddressLine2 gives "12 Main St" with a trailing space.
        /// </summary>
        public string PrimaryAddressLine1Formatted {
            get {
                // The null check returns an empty line, so a profile without an address never
                // throws; after it, the ?. operators below cannot short-circuit.
                if(this.PrimaryAddress == null){
                    return string.Empty;
                }
               return (string.Format("{0} {1}", this.PrimaryAddress?.AddressLine1, this.PrimaryAddress?.AddressLine2));
            }
        }

        public string PrimaryAddressLine2Formatted{
            get{
                if(this.PrimaryAddress == null){
                    return string.Empty;
                }
                // City "Springfield", State "IL", Zip "62701" gives "Springfield, IL 62701". A
                // null City drops the comma and gives "IL 62701", but an empty-string City still
                // adds it and gives ", IL 62701".
                return (string.Format("{0}{1}{2} {3}", this.PrimaryAddress?.City, this.PrimaryAddress?.City == null ? "" : ", ", this.PrimaryAddress?.State, this.PrimaryAddress?.Zip));
            }
        }

    }

    public class Person
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("birthDate")]
        public DateTime? BirthDate { get; set; }

        [JsonProperty("homeEmail")]
        public string HomeEmail { get; set; }

        [JsonProperty("homePhone")]
        public string HomePhone { get; set; }

        [JsonProperty("mobilePhone")]
        public string MobilePhone { get; set; }

        
        /// <summary>
        /// Follows the same pattern as WorkPhoneFormatted: a blank number yields the
        /// lblNoMobilePhone label. HomePhone has no formatted counterpart.
        /// </summary>
        public string MobilePhoneFormatted
        {
            get
            {
                if(!String.IsNullOrWhiteSpace(MobilePhone))
                {  
                    return Util.Instance.FormatPhoneNumber(MobilePhone);
                }
                else
                {    
                    return ResourceHandler.GetPropertyValue("lblNoMobilePhone");
                }
            }
        }
    }

    /// <summary>
    /// Suite, County, Country and AddressType are mapped but not used by either formatted address
    /// line.
    /// </summary>
    public class PrimaryAddress
    {
        [JsonProperty("addressType")]
        public string AddressType { get; set; }

        [JsonProperty("addressLine1")]
        public string AddressLine1 { get; set; }

        [JsonProperty("addressLine2")]
        public string AddressLine2 { get; set; }

        [JsonProperty("suite")]
        public string Suite { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("zip")]
        public string Zip { get; set; }

        [JsonProperty("county")]
        public string County { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }
    }

	/// <summary>
	/// Both manager identifiers are strings here, while ClientId on the profile is an int, so any
	/// comparison between them needs a conversion.
	/// </summary>
	public class ManagerInfo
	{
		[JsonProperty("managerEmployeeNumber")]
		public string ManagerEmployeeNumber { get; set; }
		[JsonProperty("managerClientId")]
		public string ManagerClientId { get; set; }
	}
}
