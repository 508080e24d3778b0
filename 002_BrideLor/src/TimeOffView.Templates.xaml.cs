namespace BrideLor
{
    public partial class TimeOffView
    {
        private sealed partial class hj
        {
            internal object[] parentValues;
            internal TimeOffView root;
        }

        /// <summary>
        /// The request row of TimeOffRequests: the cell built by hj, looking up resources on the page.
        /// </summary>
        private sealed class RequestTemplateLoader
        {
            internal TimeOffView root;

            internal object LoadDataTemplate()
            {
                return new hj { parentValues = new object[] { root }, root = root }.LoadDataTemplate();
            }
        }
    }
}
