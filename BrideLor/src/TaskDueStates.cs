namespace BrideLor {
    /// <summary>
    /// This enum will track the possible states of tasks that are due. Specifically used for the dashboard page.
    /// </summary>
    public enum TaskDueStates {
        /// <summary>
        /// Ten days falls in DueIn10DaysOrLess; eleven or more falls in DueDateGreaterThan10Days.
        /// </summary>
        DueTodayOrPastDue,
        DueIn10DaysOrLess,
        DueDateGreaterThan10Days
    }
}
