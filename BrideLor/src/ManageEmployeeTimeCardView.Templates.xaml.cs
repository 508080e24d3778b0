namespace BrideLor
{
    public partial class ManageEmployeeTimeCardView
    {
        /// <summary>
        /// The rows of the pay periods' lists, from the view's C# templates.
        /// </summary>
        void UseCodeTemplates()
        {
            LoadDataTemplate();
            slCurrentMissedPunches.ItemTemplate = slPreviousMissedPunches.ItemTemplate = CreateAcknowledgeApproveTemplate();
            slCurrentExceptions.ItemTemplate = slPreviousExceptions.ItemTemplate = CreateExceptionItemTemplate();
            slApprovals.ItemTemplate = CreateApprovalTemplate();
        }
    }
}
