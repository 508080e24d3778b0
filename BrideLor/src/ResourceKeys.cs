namespace BrideLor
{
    /// <summary>
    /// Names of the alert texts in the string tables, for AlertsHelper.DisplayAlertWithDictionaryData.
    /// </summary>
    public static class AlertDictionaryResourceKeys
    {
        public const string AlertOk = nameof(AlertOk);
        public const string AlertTimeCardApproval = nameof(AlertTimeCardApproval);
        public const string TimeCardApprovalErrorMessage = nameof(TimeCardApprovalErrorMessage);
        public const string ConnectionErrorTitle = nameof(ConnectionErrorTitle);
        public const string NoConnectionMessage = nameof(NoConnectionMessage);
    }

    /// <summary>
    /// Names of translated texts in the string tables.
    /// </summary>
    public static class TranslationExtension
    {
        public const string AlertOk = nameof(AlertOk);
        public const string ConnectionErrorTitle = nameof(ConnectionErrorTitle);
        public const string NoConnectionMessage = nameof(NoConnectionMessage);
    }

    /// <summary>
    /// String table keys grouped by area: the part before the underscore names the area, the part
    /// after it is the key.
    /// </summary>
    public static class Constants
    {
        public const string BasicLoc_Error = "Error";
        public const string BasicLoc_AlertOk = "AlertOk";
        public const string AppNetworkError_ConnectionErrorTitle = "ConnectionErrorTitle";
        public const string AppNetworkError_NoConnectionMessage = "NoConnectionMessage";
        public const string AppNetworkError_AlertOk = "AlertOk";
        public const string Task_lblTaskCompletionError = "lblTaskCompletionError";
    }
}
