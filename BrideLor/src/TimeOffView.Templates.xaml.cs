namespace BrideLor
{
    public partial class TimeOffView
    {
        private sealed partial class RequestRowTemplate
        {
            internal object[] parentValues;
            internal TimeOffView root;
        }

        /// <summary>
        /// The request row of TimeOffRequests: the cell built by RequestRowTemplate, looking up
        /// resources on the page.
        /// </summary>
        private sealed class RequestTemplateLoader
        {
            internal TimeOffView root;

            internal object LoadDataTemplate()
            {
                return new RequestRowTemplate { parentValues = new object[] { root }, root = root }.LoadDataTemplate();
            }
        }
    }
}
