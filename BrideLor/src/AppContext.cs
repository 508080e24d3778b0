/*
 * Builds the per-session feature state from the shared Util.Instance.AccessPermissions object. The
 * constructor reads permission flags, sets the visibility booleans, and creates a feature context
 * only when that feature is visible. Contexts for hidden features stay null. InitializeContent is
 * called after construction and does the async loading for whichever contexts exist, checking each
 * one for null first. The constructor calls SetTimeOffFeaturePermissions only after
 * HasViewAccruals is set, because that method passes the value into the TimeOffContext it creates.
 */
using System;
using System.Threading.Tasks;
using BrideLor.Api;
using BrideLor.ViewModels;
using BrideLor.ViewModels.CompanyNews;
using Xamarin.Forms;

namespace BrideLor
{
    public class AppContext
    {

        /// <summary>
        /// Null unless HasViewTimeSheet is granted. Unlike its neighbours this is a public field,
        /// so any code holding the AppContext can replace it.
        /// </summary>
        public TimeSheetContext TimeSheetContext;
        /// <summary>
        /// Null unless the user can punch or view time cards, the same condition that sets
        /// TimeCardTileVisible.
        /// </summary>
        public PunchclockContext PunchclockContext { get; }
        public FooterViewModel FooterVM { get; set; }
        public PayContext PayContext { get; }          
        public TimeOffContext TimeOffContext { get; set; }
        public CalendarContext CalendarContext { get; }
        public CompanyDirectoryContext CompanyDirectoryContext { get; }
        public RecognitionContext RecognitionContext { get; set; }
        public HomeContext HomeContext { get; }
        public ManageTimeOffContext ManageTOContext { get; }
        public ManageTimeCardApprovalsContext ManageTimeCardApprovalsContext { get; }
        public TaskAndNotificationsContext TaskAndNotificationsContext { get; }

        public BrideLor.ViewModels.CompanyNews.CompanyNewsContext CompanyNewsContext { get; }

        public MyDocumentsContext MyDocumentsContext { get; }
        public ManageEmployeesContext ManageEmployeesContext { get; }
        public ChatContext ChatContext { get; }

        public bool TimeCardTileVisible { get; }
        public bool TimeSheetTileVisible { get; }
        public bool PayVisible { get; }
        public bool BenefitsVisible { get; }
        public bool BswiftVisible { get; }
        public bool TimeOffVisible { get; }
        public bool ManageTimeOffVisible { get; }
        public bool ManageTimeCardApprovals { get; }
        public bool ATSVisible { get; }
        public bool ManageEmployeesVisible { get; }
        public bool ManageMyTeamVisible { get; }
        public bool HasViewAccruals { get; }
        public bool CalendarVisible { get; }
        public bool HasTimeCard { get; }
        public bool HasTimeSheet { get; }
        /// <summary>
        /// Stays false unless the time card branch in the constructor runs.
        /// </summary>
        public bool HasPunch { get; set; }
        public bool IsTerminatedOrPPS { get; set; }
        public bool CompanyLearningVisible { get; }
        public bool XimbleVisible { get; }
        public bool CompanyNewsVisible { get; }
        public bool CompanyDirectoryVisible { get; }
        public bool MyDocumentsVisible { get; }
        public bool CanCreateTimeOffRequests { get; set; }
        public bool CanViewTimeOffRequests { get; set; }
        public bool HasPerformTime { get; set; }
        public bool HasTODTimeOff { get; set; }
        public bool HasRecognitionAccess { get; set; }
        public bool RecognitionVisible { get; set; }

        public bool ChatVisible { get; set; }
   
        public bool HasPayActiv { get; set; }

        public AppContext() {

            // Runs before anything reads the permissions, because it changes the shared
            // Util.Instance.AccessPermissions object. For users who are not Zallaria client users,
            // HasTimeOffBalance stays false from here on. That also drives the TimeOffVisible
            // check below and anything else that reads the flag later.
            if (!Util.Instance.IsZallariaClientUser()) {
                Util.Instance.AccessPermissions.HasTimeOffBalance = false;
            }

            // A local alias for the same shared object, read after the HasTimeOffBalance change
            // above, so every check below sees the adjusted value.
            AuthorizedAccess accessPermissions = Util.Instance.AccessPermissions;
            // HomeContext and TaskAndNotificationsContext are the only contexts created whatever
            // the permissions are.
            HomeContext = new HomeContext();
            TaskAndNotificationsContext = new TaskAndNotificationsContext();

            // Time Card
            if (accessPermissions.HasPunchPerform
                || accessPermissions.HasViewTimeCard) {
                // The tile shows if either permission is held, and the two flags record which one.
                // For example, punch-only users get the tile with HasPunch true and HasTimeCard
                // false.
                TimeCardTileVisible = true;
                HasPunch = accessPermissions.HasPunchPerform;
                HasTimeCard = accessPermissions.HasViewTimeCard;
                PunchclockContext = new PunchclockContext();
            }

            // Timesheet
            if (accessPermissions.HasViewTimeSheet) {
                TimeSheetTileVisible = true;
                HasTimeSheet = true;
                TimeSheetContext = new TimeSheetContext();
            }

            // Pay
            if (accessPermissions.HasPay) {
                PayVisible = true;
                PayContext = new PayContext();
            }
            // Copied straight from the permissions. Unlike Pay, no context is created for it.
            HasPayActiv = accessPermissions.HasPayActiv;

            // Recognitions
            RecognitionVisible = accessPermissions.HasRecognitionAdminAccess ||
                                 accessPermissions.HasRecognitionEmployeeAccess ||
                                 accessPermissions.HasRecognitionManagerAccess;
            // True if any one of the three recognition roles is held.
            if (RecognitionVisible) {
                RecognitionContext = new RecognitionContext();
            }

            // Benefits
            if (accessPermissions.HasAccessBenefitsAdvisor ||
                accessPermissions.HasAccessManageBenefits) {
                // The advisor and manage-benefits permissions take precedence over plain benefits.
                BswiftVisible = true;
            }
            // BenefitsVisible is set only when BswiftVisible is false. A user with both
            // HasBenefits and HasAccessManageBenefits sees only the Bswift entry.
            if (!BswiftVisible) {
                if (accessPermissions.HasBenefits) {
                    BenefitsVisible = true;
                }
            }

            // For users who are not Zallaria client users, HasTimeOffBalance is already false
            // here, so only the TOD or Perform balance can turn time off on.
            if (accessPermissions.HasTimeOffBalance ||
                accessPermissions.HasTimeOffTODBalance ||
                accessPermissions.HasTimeOffPerformBalance) {
                TimeOffVisible = true;
                HasViewAccruals = accessPermissions.HasViewTimeOffAccruals || 
                                  accessPermissions.HasViewEmployeeNewAccruals;

                // Must follow the HasViewAccruals assignment, which it forwards to TimeOffContext.
                // When this branch is skipped, TimeOffContext stays null and all four time-off
                // request flags stay false.
                SetTimeOffFeaturePermissions();
            }

            // Terminated users and pay-documents-only users lose both Calendar and Chat below.
            IsTerminatedOrPPS = accessPermissions.IsTerminatedEmployee || accessPermissions.HasPayDocumentsOnly;

            // Calendar
            if (!IsTerminatedOrPPS) {
                CalendarVisible = true;
                CalendarContext = new CalendarContext();
            }

            // Learning
            CompanyLearningVisible = accessPermissions.HasLMS;

            // Ximble
            XimbleVisible = accessPermissions.HasZallariaScheduling || accessPermissions.HasZallariaSchedulingAdmin;

            // Company News
            if (accessPermissions.HasViewCompanyCommunications) {
                CompanyNewsVisible = true;
                CompanyNewsContext = new BrideLor.ViewModels.CompanyNews.CompanyNewsContext();
            }

            // Manage Time Off
            if (accessPermissions.HasApproveTimeOff) {
                ManageTimeOffVisible = true;
                ManageTOContext = new ManageTimeOffContext();
            }

            // Manage Timecard Approvals
            if (accessPermissions.HasApproveTimeCard) {
                ManageTimeCardApprovals = true;
                ManageTimeCardApprovalsContext = new ManageTimeCardApprovalsContext();
            }

            // Company Directory
            if (accessPermissions.HasEmployeeDirectory) {
                CompanyDirectoryVisible = true;
                CompanyDirectoryContext = new CompanyDirectoryContext();
            }

            // Documents
            if (accessPermissions.HasViewPublicDocuments) {
                MyDocumentsVisible = true;
                MyDocumentsContext = new MyDocumentsContext();
            }

            // Manage Employees
            ManageMyTeamVisible = accessPermissions.HasManageMyTeam;
            ManageEmployeesVisible = accessPermissions.HasManageEmployees;
            if (ManageMyTeamVisible || ManageEmployeesVisible) {
                // Both flags are passed so the context knows which of the two views the user may
                // open.
                ManageEmployeesContext = new ManageEmployeesContext(ManageMyTeamVisible, ManageEmployeesVisible);
            }

            // Apply
            ATSVisible = accessPermissions.HasATS;

            // Chat
            ChatVisible = !IsTerminatedOrPPS && (accessPermissions.HasSendChatMessages ||
                accessPermissions.HasViewChatMessages);
            // Chat permissions are ignored when IsTerminatedOrPPS is true.
            if (ChatVisible) {
                ChatContext = new ChatContext();
            }
        }

        /// <summary>
        /// Runs after the constructor and loads content only for contexts that were created. The
        /// manage-employees call is made without await, while home content is awaited before
        /// FooterVM is built.
        /// </summary>
        public async Task InitializeContent() {
            if (ManageEmployeesContext != null) {
                ManageEmployeesContext.InitializeManageEmployeesContent();
            }
            if (HomeContext != null) {
                await HomeContext.InitializeHomeContent();
                FooterVM = new FooterViewModel();
            }

            var context = this.ChatContext;
            if (context != null) {
                // On iOS the chat initialization is started but not awaited, so this method
                // continues before it finishes. On Android it is awaited. On any other platform
                // chat is not initialized here.
                if (Device.RuntimePlatform == Device.iOS) {
                    context.InitializeChatContext(InitializeOnDemand: false);
                }
                else if (Device.RuntimePlatform == Device.Android) {
                    await context.InitializeChatContext(InitializeOnDemand: false);
                }
            }

            // Register for Notifications; not once the session has ended meanwhile (a refused
            // token refresh signs out and clears the selected client).
            if (RecognitionContext != null && Util.Instance.ValidSession) {
                await RecognitionContext.InitializeRecognitionsTokenContext();
            }
        }

        /// <summary>
        /// Recomputes the time-off request flags from the current shared permissions and always
        /// builds a new TimeOffContext, replacing any earlier one.
        /// </summary>
        public void SetTimeOffFeaturePermissions() {
            AuthorizedAccess accessPermissions = Util.Instance.AccessPermissions;
            // HasRTOTod alone grants viewing. Otherwise the user needs both HasViewTimeOffRequest
            // and HasRTOPerform. For example, view-request without RTOPerform and without RTOTod
            // gives false.
            CanViewTimeOffRequests = (accessPermissions.HasViewTimeOffRequest &&
                                      accessPermissions.HasRTOPerform) ||
                accessPermissions.HasRTOTod;

            // Follows the same pattern as viewing, using HasCreateTimeOffRequest in place of the
            // view permission.
            CanCreateTimeOffRequests = (accessPermissions.HasCreateTimeOffRequest &&
                                        accessPermissions.HasRTOPerform) ||
                accessPermissions.HasRTOTod;

            HasTODTimeOff = accessPermissions.HasRTOTod ||
                accessPermissions.HasTimeOffTODBalance;

            // Equals the Perform half of CanCreateTimeOffRequests, so it can be false while
            // CanCreateTimeOffRequests is true through HasRTOTod.
            HasPerformTime = accessPermissions.HasCreateTimeOffRequest &&
                             accessPermissions.HasRTOPerform;

            // Takes HasViewAccruals as set by the constructor. If this method is called again
            // later, that value is not recomputed.
            TimeOffContext = new TimeOffContext(
                HasViewAccruals,
                CanViewTimeOffRequests,
                CanCreateTimeOffRequests
            );
        }
    }
}
