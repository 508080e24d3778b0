namespace BrideLor.Views.MyProfile
{
    public partial class ImmunizationRecordsView
    {
        /// <summary>
        /// One record row of lvImmunizationRecords: the cell of CreateImmunizationRecordCell.
        /// </summary>
        private sealed class ImmunizationRecordTemplate
        {
            internal ImmunizationRecordsView root;

            internal object LoadDataTemplate()
            {
                return root.CreateImmunizationRecordCell();
            }
        }
    }
}
