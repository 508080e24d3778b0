/*
 * Groups the app's shared enumerations as nested types of the partial AppConstants class: app
 * features, a cache option, time-off states, chat template kinds and a fingerprint stage.
 */
namespace BrideLor
{
    public static partial class AppConstants
    {
        public enum AppFeature
        {
            TimeCard = 0,
            TimeSheet = 1,
            Pay = 2,
            Calendar = 3,
            TimeOff = 4,
            CompanyDirectory = 5,
            Recognition = 6,
            MyDocuments = 7,
            Benefits = 8,
            Bswift = 9,
            Alerts = 10,
            CompanyLearning = 11,
            Ximble = 12,
            CompanyNews = 13,
            ManageTimeOff = 14,
            ManageTimeCardApprovals = 15,
            TasksAndNotifications = 16,
            ManageEmployees = 17,
            ViewAllPeople = 18,
            ATS = 19,
            Chat = 20,
            PayActiv = 21
        }

        public enum CacheAction
        {
            /// <summary>
            /// NoCache is the only member and is set to 6, so a default (zero) CacheAction matches
            /// no named member.
            /// </summary>
            NoCache = 6
        }

        public enum TimeOffStatus
        {
            /// <summary>
            /// Members take implicit values from 0 in order, so inserting a member shifts every
            /// later value.
            /// </summary>
            Pending,
            Approved,
            Denied,
            Canceled,
            AutoDeleted,
            Removed
        }

        public enum ChatTemplateType
        {
            LoadPrevious = 0,
            Break = 1,
            Incoming = 2,
            Outgoing = 3
        }

        public enum Stage { FINGERPRINT, NEW_FINGERPRINT_ENROLLED, FINGERPRINT_LOCKED, WORKING};

        
    }
}
