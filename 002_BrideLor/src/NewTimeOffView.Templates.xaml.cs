namespace BrideLor
{
    public partial class NewTimeOffView
    {
        private sealed partial class sv
        {
            internal object[] parentValues;
            internal NewTimeOffView root;
        }

        /// <summary>
        /// One balance row of AccrualCategories: the cell built by sv.
        /// </summary>
        private sealed class BenefitsTemplateLoader
        {
            internal object[] parentValues;
            internal NewTimeOffView root;

            internal object LoadDataTemplate()
            {
                return new sv { parentValues = parentValues, root = root }.LoadDataTemplate();
            }
        }

        /// <summary>
        /// One request row of TimeOffRequests: the cell built by sw.
        /// </summary>
        private sealed class TimeOffRequestsTemplateLoader
        {
            internal object[] parentValues;
            internal NewTimeOffView root;

            internal object LoadDataTemplate()
            {
                return new sw { parentValues = parentValues, root = root }.LoadDataTemplate();
            }
        }
    }
}
