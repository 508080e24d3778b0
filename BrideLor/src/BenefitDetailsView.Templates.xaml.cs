/*
 * Small loader classes that each give one list cell. Each holds the page as root and the
 * parentValues array it was given. DependentsListTemplate passes both on to a new
 * DependentItemTemplate. BeneficiariesListTemplate asks the page's LoadBeneficiaryCell instead.
 */
namespace BrideLor
{
    public partial class BenefitDetailsView
    {
        private sealed partial class DetailRowTemplate
        {
            internal object[] parentValues;
            internal BenefitDetailsView root;
        }

        private sealed partial class DependentItemTemplate
        {
            internal object[] parentValues;
            internal BenefitDetailsView root;
        }

        /// <summary>
        /// One dependent of DependentsList: the cell built by DependentItemTemplate.
        /// </summary>
        private sealed class DependentsListTemplate
        {
            internal object[] parentValues;
            internal BenefitDetailsView root;

            internal object LoadDataTemplate()
            {
                // Each call makes a fresh DependentItemTemplate with the same root and
                // parentValues, so every cell is built separately.
                return new DependentItemTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
            }
        }

        /// <summary>
        /// One beneficiary of BeneficiariesList: the page's LoadBeneficiaryCell.
        /// </summary>
        private sealed class BeneficiariesListTemplate
        {
            internal object[] parentValues;
            internal BenefitDetailsView root;

            internal object LoadDataTemplate()
            {
                // Only the page is used here; parentValues is not passed on to the cell.
                return root.LoadBeneficiaryCell();
            }
        }
    }
}
