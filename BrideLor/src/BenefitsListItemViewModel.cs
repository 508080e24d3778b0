/*
 * Turns one benefit record into the display strings for a list row: the plan type with its
 * deduction amount, the plan name, and whether a chevron shows. The values are computed once in
 * the constructor and never raise change notifications.
 */
using BrideLor.ViewModels;

namespace BrideLor
{
    public class BenefitsListItemViewModel : ViewModelBase
    {
        readonly BenefitsModel _benefit;

        public string PlanTypeWithDeductionAmount { get; private set; }
        public string PlanName { get; private set; }

        public bool ChevronVisibility { get; private set; }

        public BenefitsListItemViewModel(BenefitsModel benefit)
        {
            _benefit = benefit;
            LoadData();
        }

        /// <summary>
        /// Sets the UI data.
        /// </summary>
        void LoadData()
        {
            // A null benefit leaves every property at its default, so the strings are null and the
            // chevron is hidden.
            if (_benefit == null)
            {
                return;
            }

            if (_benefit.BenefitElectionID != null)
            {
                // The deduction is shown to two decimals, e.g. PlanType "Dental" with 12.5 gives
                // "Dental ($12.50)". A null amount formats as empty, giving "Dental ($)".
                PlanTypeWithDeductionAmount = $"{_benefit.PlanType} (${_benefit.EmployeeDeductionAmount:0.00})";
                PlanName = _benefit.PlanName;
                ChevronVisibility = !_benefit.IsWaivedBenefit;
            }
        }
    }
}
