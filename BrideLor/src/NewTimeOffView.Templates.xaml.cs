namespace BrideLor
{
    public partial class NewTimeOffView
    {
        private sealed partial class BalanceRowTemplate
        {
            internal object[] parentValues;
            internal NewTimeOffView root;
        }

        /// <summary>
        /// One balance row of AccrualCategories: the cell built by BalanceRowTemplate.
        /// </summary>
        private sealed class BenefitsTemplateLoader
        {
            internal object[] parentValues;
            internal NewTimeOffView root;

            internal object LoadDataTemplate()
            {
                return new BalanceRowTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
            }
        }

        /// <summary>
        /// One request row of TimeOffRequests: the cell built by RequestRowTemplate.
        /// </summary>
        private sealed class TimeOffRequestsTemplateLoader
        {
            internal object[] parentValues;
            internal NewTimeOffView root;

            internal object LoadDataTemplate()
            {
                return new RequestRowTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
            }
        }
    }
}
