namespace BrideLor
{
    public partial class MissedPunchView
    {
        private sealed partial class LaborCodeTemplate
        {
            internal MissedPunchView root;

            /// <summary>
            /// The caller sets only root, so styles are looked up on the page (then the app).
            /// </summary>
            internal object[] parentValues => root == null ? new object[0] : new object[] { root };
        }
    }
}
