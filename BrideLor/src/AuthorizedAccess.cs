/*
 * Holds the permission flags the server sends for the signed-in user, filled from a JSON payload
 * by Newtonsoft.Json. The class has no logic of its own: callers read the flags after
 * deserialization, and each property means only what its bound server key means.
 */
using Newtonsoft.Json;
namespace BrideLor
{
    /// <summary>
    /// Feature permissions for the signed-in user, deserialized by Newtonsoft.Json from the server
    /// response. Each property binds through its JsonProperty name. A property can be renamed
    /// freely, but the attribute string must keep matching the server key. A key missing from the
    /// payload leaves the property at its initial value, which is false for every flag.
    /// </summary>
    public class AuthorizedAccess
    {
        /// <summary>
        /// When an instance is serialized again with Newtonsoft.Json, each property is written
        /// under its JsonProperty name and not its C# name. The key strings therefore govern both
        /// reading and writing.
        /// </summary>
        [JsonProperty("HasCompensation")]
        public bool HasCompensation { get; set; }

        /// <summary>
        /// Quick punch and detail punch come from separate keys. Nothing here makes one imply the
        /// other.
        /// </summary>
        [JsonProperty("HasESSQuickPunch")]
        public bool HasESSQuickPunch { get; set; }

        [JsonProperty("HasESSDetailPunch")]
        public bool HasESSDetailPunch { get; set; }

        /// <summary>
        /// The JSON key carries a "Privilege" part that the property name drops. The same holds for
        /// HasPunchTOD and HasBadgeAndPin below.
        /// </summary>
        [JsonProperty("HasPrivilegePunchPerform")]
        public bool HasPunchPerform { get; set; }

        [JsonProperty("HasPrivilegePunchTOD")]
        public bool HasPunchTOD { get; set; }

        [JsonProperty("HasPrivilegeBadgeAndPin")]
        public bool HasBadgeAndPin { get; set; }

        [JsonProperty("HasViewTimeCard")]
        public bool HasViewTimeCard { get; set; }

        [JsonProperty("HasViewTimeSheet")]
        public bool HasViewTimeSheet { get; set; }

        [JsonProperty("HasAddEditDeleteHours")]
        public bool HasAddEditDeleteHours { get; set; }

        [JsonProperty("HasTimeOffBalance")]
        public bool HasTimeOffBalance { get; set; }

        /// <summary>
        /// This flag and HasTimeOffTODBalance follow the same Perform/TOD split as the punch flags,
        /// but their keys carry no Privilege part.
        /// </summary>
        [JsonProperty("HasTimeOffPerformBalance")]
        public bool HasTimeOffPerformBalance { get; set; }

        [JsonProperty("HasTimeOffTODBalance")]
        public bool HasTimeOffTODBalance { get; set; }

        [JsonProperty("HasViewTimeOffAccruals")]
        public bool HasViewTimeOffAccruals { get; set; }

        [JsonProperty("HasPay")]
        public bool HasPay { get; set; }

        [JsonProperty("HasViewTaxDocuments")]
        public bool HasViewTaxDocuments { get; set; }

        [JsonProperty("HasViewCheckStub")]
        public bool HasViewCheckStub { get; set; }

        [JsonProperty("HasSchedule")]
        public bool HasSchedule { get; set; }

        [JsonProperty("HasPerformSchedule")]
        public bool HasPerformSchedule { get; set; }

        [JsonProperty("HasBenefits")]
        public bool HasBenefits { get; set; }

        [JsonProperty("HasAccessBenefitsAdvisor")]
        public bool HasAccessBenefitsAdvisor { get; set; }

        [JsonProperty("HasAccessManageBenefits")]
        public bool HasAccessManageBenefits { get; set; }

        [JsonProperty("HasPayDocumentsOnly")]
        public bool HasPayDocumentsOnly { get; set; }

        [JsonProperty("HasEmployeeDirectory")]
        public bool HasEmployeeDirectory { get; set; }

        [JsonProperty("HasViewPublicDocuments")]
        public bool HasViewPublicDocuments { get; set; }

        [JsonProperty("HasRTOPerform")]
        public bool HasRTOPerform { get; set; }

        /// <summary>
        /// The key spells "Tod" in mixed case, unlike the "TOD" in the punch and balance keys. When
        /// reading, Newtonsoft.Json falls back to a case-insensitive match, so a payload spelled
        /// "HasRTOTOD" would still bind here. Serialization writes this exact spelling.
        /// </summary>
        [JsonProperty("HasRTOTod")]
        public bool HasRTOTod { get; set; }

        [JsonProperty("HasViewTimeOffRequest")]
        public bool HasViewTimeOffRequest { get; set; }

        [JsonProperty("HasCreateTimeOffRequest")]
        public bool HasCreateTimeOffRequest { get; set; }

        [JsonProperty("HasShoutoutsAdminAccess")]
        public bool HasShoutoutsAdminAccess { get; set; }

        /// <summary>
        /// This is the only property without the "Has" prefix, but it binds and defaults like every
        /// other flag.
        /// </summary>
        [JsonProperty("IsTerminatedEmployee")]
        public bool IsTerminatedEmployee { get; set; }

        /// <summary>
        /// Bound to "HasLMSAccess"; the property name drops "Access".
        /// </summary>
        [JsonProperty("HasLMSAccess")]
        public bool HasLMS { get; set; }

        [JsonProperty("HasApproveTimeOff")]
        public bool HasApproveTimeOff { get; set; }

        [JsonProperty("HasApproveTimeCard")]
        public bool HasApproveTimeCard { get; set; }

        [JsonProperty("HasViewEmployeeProfile")]
        public bool HasViewEmployeeProfile { get; set; }

        [JsonProperty("HasEmployeeProfilePictureView")]
        public bool HasEmployeeProfilePictureView { get; set; }

        /// <summary>
        /// View and edit rights are stored independently. This class does not make an edit flag
        /// imply its view flag, so a payload can set edit to true while view stays false. The same
        /// holds for the personal info, contact info and emergency contact pairs.
        /// </summary>
        [JsonProperty("HasEmployeeProfilePictureEdit")]
        public bool HasEmployeeProfilePictureEdit { get; set; }

        [JsonProperty("HasPersonalInfoView")]
        public bool HasPersonalInfoView { get; set; }

        [JsonProperty("HasPersonalInfoEdit")]
        public bool HasPersonalInfoEdit { get; set; }

        [JsonProperty("HasInitiatePersonalWorkflow")]
        public bool HasInitiatePersonalWorkflow { get; set; }

        [JsonProperty("HasPersonalContactInfoView")]
        public bool HasPersonalContactInfoView { get; set; }

        [JsonProperty("HasPersonalContactInfoEdit")]
        public bool HasPersonalContactInfoEdit { get; set; }

        [JsonProperty("HasInitiateContactWorkflow")]
        public bool HasInitiateContactWorkflow { get; set; }

        [JsonProperty("HasManageMyTeam")]
        public bool HasManageMyTeam { get; set; }

        [JsonProperty("HasManageEmployees")]
        public bool HasManageEmployees { get; set; }

        [JsonProperty("HasViewCompanyCommunications")]
        public bool HasViewCompanyCommunications { get; set; }

        [JsonProperty("HasViewEmployeeNewAccruals")]
        public bool HasViewEmployeeNewAccruals { get; set; }

        [JsonProperty("HasZallariaScheduling")]
        public bool HasZallariaScheduling { get; set; }

        /// <summary>
        /// The admin flag is read from its own key and is not derived from HasZallariaScheduling.
        /// Either can be true without the other.
        /// </summary>
        [JsonProperty("HasZallariaSchedulingAdmin")]
        public bool HasZallariaSchedulingAdmin { get; set; }

        /// <summary>
        /// The property name does not follow the JSON key "HasNewtonAccess". Search by the key when
        /// matching server fields.
        /// </summary>
        [JsonProperty("HasNewtonAccess")]
        public bool HasATS { get; set; }

        [JsonProperty("HasEmployeeEmergencyContactView")]
        public bool HasEmployeeEmergencyContactView { get; set; }

        [JsonProperty("HasEmployeeEmergencyContactEdit")]
        public bool HasEmployeeEmergencyContactEdit { get; set; }

        [JsonProperty("HasShoutoutsAccess")]
        public bool HasShoutoutsAccess { get; set; }

        [JsonProperty("HasViewChatMessages")]
        public bool HasViewChatMessages { get; set; }

        /// <summary>
        /// Viewing, sending, sending in a channel, creating channels and managing chat each have
        /// their own key. No chat flag here is computed from another, so a caller that needs a
        /// combined rule must check several flags.
        /// </summary>
        [JsonProperty("HasSendChatMessages")]
        public bool HasSendChatMessages { get; set; }

        [JsonProperty("HasSendChatMessagesInChannel")]
        public bool HasSendChatMessagesInChannel { get; set; }

        [JsonProperty("HasCreateChatChannel")]
        public bool HasCreateChatChannel { get; set; }

        [JsonProperty("HasManageChat")]
        public bool HasManageChat { get; set; }

        /// <summary>
        /// Admin, manager and employee recognition access arrive as three independent flags and not
        /// as one level, so a payload may set several of them at once.
        /// </summary>
        [JsonProperty("HasRecognitionAdminAccess")]
        public bool HasRecognitionAdminAccess { get; set; }

        [JsonProperty("HasRecognitionManagerAccess")]
        public bool HasRecognitionManagerAccess { get; set; }
        
        [JsonProperty("HasRecognitionEmployeeAccess")]
        public bool HasRecognitionEmployeeAccess { get; set; }

        [JsonProperty("HasPayActiv")]
        public bool HasPayActiv { get; set; }
        
        [JsonProperty("HasViewEmployeeImmunization")]
        public bool HasViewEmployeeImmunization { get; set; }

        /// <summary>
        /// Like the profile pairs above, the edit flag for immunizations is independent of the view
        /// flag and is not checked against it.
        /// </summary>
        [JsonProperty("HasEditEmployeeImmunization")]
        public bool HasEditEmployeeImmunization { get; set; }
    }
}
