namespace BrideLor
{
    public partial class WorkflowView
    {
        /// <summary>
        /// One approver of ApproversList: the row built by ApprovalStepTemplate.
        /// </summary>
        private sealed class ApproverTemplate
        {
            internal object[] parentValues;
            internal WorkflowView root;

            internal object LoadDataTemplate()
            {
                return new ApprovalStepTemplate().LoadDataTemplate();
            }
        }

        /// <summary>
        /// One pending change row (FriendlyName, OldValue, NewValue): the page's LoadDataTemplate.
        /// </summary>
        private sealed class PendingChangeTemplate
        {
            internal object[] parentValues;
            internal WorkflowView root;

            internal object LoadDataTemplate()
            {
                return root.LoadDataTemplate();
            }
        }
    }
}
