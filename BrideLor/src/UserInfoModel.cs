/*
 * Maps the user and session reply read through Newtonsoft.Json: user id and username, names,
 * email, a master session id with its expiry and timeout, an active-employee value and the
 * isZallaria flag.
 */
namespace BrideLor
{
    public class UserInfoModel
    {
        public UserInfoModel()
        {

        }

        [Newtonsoft.Json.JsonProperty(propertyName: "userId")]
        public string UserId { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "firstName")]
        public string FirstName { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "lastName")]
        public string LastName { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "emailAddress")]
        public string EmailAddress { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "masterSessionId")]
        public string MasterSessionId { get; set; }

        /// <summary>
        /// Kept as the raw string from the JSON; nothing here parses it into a date.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(propertyName: "absoluteExpirationDate")]
        public string AbsoluteExpirationDate { get; set; }

        /// <summary>
        /// An int with no unit stated in this class.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(propertyName: "timeOut")]
        public int TimeOut { get; set; }

        [Newtonsoft.Json.JsonProperty(propertyName: "activeEmployee")]
        public string ActiveEmployee { get; set; }

        /// <summary>
        /// Bound to the JSON name isZallaria. Renaming the property is harmless, but changing the
        /// attribute string stops the field being read.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(propertyName: "isZallaria")]
        public bool IsBrideLor { get; set; }

        /// <summary>
        /// Read from "username", a key separate from "userId" above; both are kept.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(propertyName: "username")]
        public string Username { get; set; }
    }
}
