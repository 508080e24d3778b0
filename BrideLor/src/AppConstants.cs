/*
 * Holds app-wide shared values in one static partial class: mutable state fields that any code can
 * read and overwrite, fixed colors built from RGB, RGBA or hex values, and string constants for
 * notification types, news filters, biometric kinds and resource document kinds. It also holds
 * store links and URI schemes for external apps. The platform-dependent link properties choose
 * between their iOS and non-iOS constants each time they are read, using Xamarin.Forms
 * Device.RuntimePlatform. Static readonly members can be set only by initializers or a static
 * constructor of this class. The arrays and dictionaries can still have their contents changed by
 * any caller. Nothing here takes a lock, so writers to the shared fields are not coordinated by
 * this class.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace BrideLor
{
    public static partial class AppConstants
    {
        #region State
        /// <summary>
        /// These are plain mutable statics shared by the whole app. They hold the defaults false
        /// and 0 until something assigns them, and every reader sees the last value written.
        /// </summary>
        public static bool SubView;
        public static int RecentPunchCount;
        public static int ToastDuration;
        public static int SmallDeviceWidthThreshhold;
        #endregion

        #region GUI Variables
        /// <summary>
        /// Color.FromRgb with int arguments takes each channel as 0–255 and gives a fully opaque
        /// color. Color is a struct, so readonly fixes the whole value and not just a reference.
        /// </summary>
        public static readonly Color ZallariaSegmentUnSelectedTextColorAndroid = Color.FromRgb(55, 127, 190);
        /// <summary>
        /// Alpha 150 out of 255 is about 0.59 opacity. The result is a partly transparent black
        /// that lets whatever is behind it show through.
        /// </summary>
        public static readonly Color ActivityIndicatorBackgroundColor = Color.FromRgba(0, 0, 0, 150);
        public static readonly Color ColorGray1 = Color.FromRgb(18, 19, 22);
        public static readonly Color ColorGray2 = Color.FromRgb(38, 40, 42);
        public static readonly Color ColorGray3 = Color.FromRgb(83, 86, 91);
        public static readonly Color ColorGray4 = Color.FromRgb(123, 119, 115);
        public static readonly Color ColorGray5 = Color.FromRgb(159, 162, 167);
        public static readonly Color ColorGray6 = Color.FromRgb(230, 231, 233);
        /// <summary>
        /// The six-digit hex form is read as red, green and blue pairs. For example, "#dde1e5"
        /// gives 221, 225 and 229, fully opaque.
        /// </summary>
        public static readonly Color Gray200 = Color.FromHex("#dde1e5");
        public static readonly Color Gray300 = Color.FromHex("#ced4d9");
        public static readonly Color Gray500 = Color.FromHex("#8a939a");
        public static readonly Color ColorOrange1 = Color.FromRgb(244, 125, 35);
        public static readonly Color ColorOrange2 = Color.FromRgb(253, 181, 21);
        public static readonly Color ColorBlue1 = Color.FromRgb(30, 100, 150);
        public static readonly Color ColorBlue2 = Color.FromRgb(37, 166, 226);
        public static readonly Color ColorBlue3 = Color.FromRgb(125, 221, 245);
        public static readonly Color Blue300 = Color.FromHex("#86c7f0");
        public static readonly Color ColorRed1 = Color.FromRgb(219, 41, 37);
        public static readonly Color ColorRed2 = Color.FromRgb(234, 29, 38);
        public static readonly Color ColorRed3 = Color.FromRgb(200, 35, 38);
        public static readonly Color ColorGreen1 = Color.FromRgb(45, 151, 97);
        public static readonly Color ColorGreen2 = Color.FromRgb(108, 191, 64);
        public static readonly Color ColorGreen3 = Color.FromRgb(138, 215, 190);
        public static readonly Color ColorWhite = Color.FromRgb(255, 255, 255);
        public static readonly Color ColorPink1 = Color.FromRgb(243, 237, 237);
        public static readonly Color ColorYellow1 = Color.FromRgb(253, 174, 21);
        public static readonly Color LightYellow1 = Color.FromRgb(253, 242, 225);

        public static readonly Color ColorRose = Color.FromRgb(253, 185, 194);
        public static readonly Color ColorBubblegum = Color.FromRgb(246, 137, 167);
        public static readonly Color ColorCherry = Color.FromRgb(242, 111, 111);
        public static readonly Color ColorCarrot = Color.FromRgb(247, 163, 154);
        public static readonly Color ColorBronze = Color.FromRgb(215, 181, 130);
        public static readonly Color ColorEvergreen = Color.FromRgb(35, 81, 67);
        public static readonly Color ColorShamrock = Color.FromRgb(188, 215, 188);
        public static readonly Color ColorOcean = Color.FromRgb(217, 219, 202);
        public static readonly Color ColorNavy = Color.FromRgb(145, 222, 137);
        public static readonly Color ColorSapphire = Color.FromRgb(22, 107, 135);
        public static readonly Color ColorViolet = Color.FromRgb(169, 104, 130);
        public static readonly Color ColorLilac = Color.FromRgb(187, 111, 241);
        public static readonly Color ColorRasberry = Color.FromRgb(186, 212, 207);
        public static readonly Color ColorHickory = Color.FromRgb(190, 168, 124);
        public static readonly Color ColorCoffee = Color.FromRgb(102, 102, 102);
        /// <summary>
        /// This dictionary has no initializer, so it stays null until some code assigns a
        /// dictionary to it.
        /// </summary>
        public static Dictionary<string, Color> ChatColors;
        /// <summary>
        /// Const strings are substituted into each use at compile time. Changing one of these texts
        /// changes every comparison and lookup that uses the constant.
        /// </summary>
        public const string PayNotification = "Notification of Pay";
        public const string TORCreated = "Time Off Request Created";
        public const string TORApproved = "Time Off Request Approved";
        public const string TORDenied = "Time Off Request Denied";
        public const string TORCanceled = "Time Off Request Canceled";
        public const string TORCanceledByEmp = "Time Off Request Canceled By Employee";
        public const string TORUpdated = "Time Off Request Updated";
        public const string TORRecorded = "Time Off Request Recorded";
        public const string ShoutoutReceived = "Employee Shoutout Received";

        public const string NewChatUserNotification = "New Chat User Notification";
        /// <summary>
        /// These are two distinct strings for the same kind of new-message event, one per platform.
        /// Both are entries in NotificationTypes, so either value is accepted wherever that list is
        /// checked.
        /// </summary>
        public const string TwilioNewMessage = "twilio.channel.new_message";
        public const string TwilioNewMessage_Android = "NEW_MESSAGE";

        public const string TaskListUpdates = "Task List Updates";
        public const string DocumentAcknowledgement = "Document Acknowledgement";
        public const string PerformanceReview = "Performance Review";
        public const string RequestFeedback = "Request for Feedback";
        public const string WorkflowApprovalRequests = "Workflow Approval Requests";
        public const string RequestFeedbackCompleted = "Request for Feedback Completed";
        public const string CompletedWorkflow = "Completed Workflow Notifications";
        public const string WorkVisaExpirationDate = "Work Visa Type Expiration Date";
        public const string ExpiringCertification = "Expiring Certification";
        public const string EmployeeBirthday = "Employee Birthday";
        public const string EmployeeAnniversary = "Employee Anniversary";
        public const string AlienAdmissionNumberExpirationDate = "Alien_Admission Number Expiration Date";
        public const string CompanyNews = "Company News";

        // News Filters
        public const string Summary = "Summary";
        /// <summary>
        /// The constant named All holds "Everybody". Code that compares against it matches that
        /// text, not the word "All".
        /// </summary>
        public const string TimeOff = "TimeOff";
        public const string TimeCard = "TimeCard";
        public const string All = "Everybody";
        public const string Me = "Me";
        public const string MyDepartments = "My Departments";

        /// <summary>
        /// Every notification type constant above is listed here. A new
        /// type constant has to be added by hand or it is left out of this list. The array is not
        /// readonly, so any caller can replace it or change its entries.
        /// </summary>
        public static string[] NotificationTypes =
        {
            PayNotification,
            TORCreated,
            TORApproved,
            TORDenied,
            TORCanceled,
            TORCanceledByEmp,
            TORUpdated,
            TORRecorded,
            ShoutoutReceived,
            NewChatUserNotification,
            TwilioNewMessage,
            TwilioNewMessage_Android,
            TaskListUpdates,
            DocumentAcknowledgement,
            PerformanceReview,
            RequestFeedback,
            WorkflowApprovalRequests,
            RequestFeedbackCompleted,
            CompletedWorkflow,
            WorkVisaExpirationDate,
            ExpiringCertification,
            EmployeeBirthday,
            EmployeeAnniversary,
            AlienAdmissionNumberExpirationDate,
            CompanyNews,
        };

        /// <summary>
        /// This array is not readonly, so callers can swap the array itself or edit any of its
        /// three entries.
        /// </summary>
        public static string[] MenuItemStyleIds = { "QuickLinkComingFromPayBoardListView", "NewSelfServiceControlStyle", "QuickLinkPageMenuButton" };

        /// <summary>
        /// Each of these two values is the same text as its constant's name.
        /// </summary>
        public const string TouchId = "TouchId";
        public const string FaceId = "FaceId";
        #endregion

        #region Sizes
        /// <summary>
        /// These readonly doubles have no initializer here. They can be written only in a static
        /// initializer or static constructor of AppConstants. The number in each name is a label,
        /// and the actual size is whatever that constructor assigns.
        /// </summary>
        public static readonly double Font10;
        public static readonly double Font11;
        public static readonly double Font12;
        public static readonly double Font13;
        public static readonly double Font14;
        public static readonly double Font15;
        public static readonly double Font16;
        public static readonly double Font17;
        public static readonly double Font18;
        public static readonly double Font19;
        public static readonly double Font20;
        public static readonly double Font21;
        public static readonly double Font22;
        public static readonly double Font23;
        public static readonly double Font24;
        public static readonly double Font26;
        public static readonly double Font28;
        public static readonly double Font29;
        public static readonly double Font30;
        public static readonly double Font32;
        public static readonly double Font34;
        public static readonly double Font36;
        public static readonly double Font40;
        public static readonly double Font173;
        public static readonly double Font163;
        #endregion

        #region Punch Type
        /// <summary>
        /// These are readonly in the same way as the font sizes, so they are fixed once static
        /// construction of the class finishes.
        /// </summary>
        public static readonly string PunchSource;
        public static readonly string PunchStatus;
        public static readonly string PunchActivity;
        #endregion

        #region Devices Settings
        /// <summary>
        /// These are mutable strings with no initializer, so they stay null until assigned.
        /// </summary>
        public static string English;
        public static string Spanish;
        #endregion

        #region Recognition API
        /// <summary>
        /// The path both starts and ends with "/", so joining it to a host and a resource name
        /// needs no extra slash. For example, the path followed by "items" gives
        /// "/api/v/2.0/items".
        /// </summary>
        public const string RecognitionBasePath = "/api/v/2.0/";
        #endregion

        #region Litmos
        /// <summary>
        /// This property is computed on every read and not cached. Any platform other than iOS,
        /// such as Android or UWP, gets the Play Store link.
        /// </summary>
        public static string LitmosStoreUrl =>
            Device.RuntimePlatform == Device.iOS ? LitmosAppleAppStoreUrl : LitmosAndroidPlayStoreUrl;

        /// <summary>
        /// The iOS value ends in "://" while the non-iOS value is a package-style identifier
        /// without it. Callers must not assume both results have the same form.
        /// </summary>
        public static string LitmosUriScheme =>
            Device.RuntimePlatform == Device.iOS ? iOSLitmosUriScheme : androidLitmosUriScheme;

        public const string LitmosAppleAppStoreUrl = "https://itunes.apple.com/us/app/litmos-lms/id954483197";
        public const string LitmosAndroidPlayStoreUrl = "https://play.google.com/store/apps/details?id=com.litmos.activity";
        public const string iOSLitmosUriScheme = "iOSLitmosApp://";
        public const string androidLitmosUriScheme = "com.litmos.activity";
        #endregion

        #region Zallaria
        /// <summary>
        /// Unlike the other two app groups, these two links have no platform-choosing property
        /// here, so callers pick between them themselves.
        /// </summary>
        public const string AppleAppStoreUrl = "https://itunes.apple.com/us/app/zallaria-mobile/id555322549";
        public const string AndroidPlayStoreUrl = "https://play.google.com/store/apps/details?id=com.zallaria.perform";
        #endregion

        #region Ximble
        /// <summary>
        /// This follows the same pattern as the first store-link property: it is evaluated on each
        /// read, and only iOS gets the Apple link.
        /// </summary>
        public static string XimbleStoreUrl =>
            Device.RuntimePlatform == Device.iOS ? XimbleAppleAppStoreUrl : XimbleAndroidPlayStoreUrl;

        public static string XimbleUriScheme =>
            Device.RuntimePlatform == Device.iOS ? iOSXimbleUriScheme : androidXimbleUriScheme;

        public const string XimbleAppleAppStoreUrl = "https://itunes.apple.com/us/app/ximble-employee-scheduling/id1126191571";
        public const string XimbleAndroidPlayStoreUrl = "https://play.google.com/store/apps/details?id=com.ximble.android";
        public const string iOSXimbleUriScheme = "ximbleios://";
        public const string androidXimbleUriScheme = "com.ximble.android";
        #endregion

        #region Resource Documents
        /// <summary>
        /// The array refers to const members declared below it. That works because consts are
        /// compile-time values; static readonly strings in the same spot would still be null when
        /// this initializer runs, since static fields initialize in textual order. The array
        /// reference is readonly, but its four entries can still be replaced.
        /// </summary>
        public static readonly string[] ResourceDocuments = {
            Shift,
            Holiday,
            TimeOffRequest,
            Payday
        };

        public const string Shift = "Shift";
        public const string Holiday = "Holiday";
        public const string TimeOffRequest = "TimeOffRequest";
        public const string Payday = "Payday";
        #endregion

        #region Shoutouts
        /// <summary>
        /// The expression body builds a new list on every read, with ids 1 to 6. Edits to a
        /// returned list are lost on the next read, and two reads give two different list objects.
        /// </summary>
        public static List<ShoutoutTag> ShoutoutTags =>
            new List<ShoutoutTag>
                {
                    new ShoutoutTag(1, "Teamwork"),
                    new ShoutoutTag(2, "Awesome"),
                    new ShoutoutTag(3, "Dependable"),
                    new ShoutoutTag(4, "Creative"),
                    new ShoutoutTag(5, "Curious"),
                    new ShoutoutTag(6, "Leader")
                };
        #endregion

        /// <summary>
        /// A DateTime field with no initializer holds DateTime.MinValue until something assigns it.
        /// </summary>
        public static DateTime dictionaryUtcDateTime;
        /// <summary>
        /// The reference can be replaced by any caller, and the dictionary stays null until
        /// assigned.
        /// </summary>
        public static Dictionary<string, object> DeviceSettings;
        /// <summary>
        /// Readonly fixes only these two dictionary references, set during static construction.
        /// Their entries can still be added, removed or changed afterwards.
        /// </summary>
        public static readonly Dictionary<string, object> Controls_Eng;
        public static readonly Dictionary<string, object> Controls_Sp;
    }
}
