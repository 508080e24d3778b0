/*
 * Wraps the time-off screen's permission flags and builds its view model. InitializeTimeOffContent
 * stores the accruals on this object and in the shared Util.Instance.TimeOffAccruals, then creates
 * a TimeOffViewModel. TimeOffViewModel stays null until InitializeTimeOffContent runs with accrual
 * permission and non-null accruals.
 */
using BrideLor.Models.TimeOff;
using BrideLor.ViewModels;

namespace BrideLor
{
    public class TimeOffContext
    {
        private TimeOffViewModel _timeOffViewModel;

        private bool _hasViewAccruals, _canViewTimeOffRequests, _canCreateTimeOffRequests, _accrualsError;
        public TimeOffAccrualModel Accruals;

        public TimeOffViewModel TimeOffViewModel
        {
            get { return _timeOffViewModel; }
        }

        public TimeOffContext(bool hasViewAccruals, bool canViewTimeOffRequests, bool canCreateTimeOffRequests)
        {
            _hasViewAccruals = hasViewAccruals;
            _canViewTimeOffRequests = canViewTimeOffRequests;
            _canCreateTimeOffRequests = canCreateTimeOffRequests;
        }

        public void InitializeTimeOffContent(TimeOffAccrualModel accruals = null)
        {
            // Both conditions must hold. Otherwise nothing is stored and no view model is created,
            // so a call without accruals, or without accrual permission, leaves TimeOffViewModel
            // null.
            if(_hasViewAccruals && accruals != null)
            {
                Accruals = accruals;
                // The shared copy is written before the view model is built, because
                // TimeOffViewModel.LoadAccrualsData reads Util.Instance.TimeOffAccruals rather
                // than its argument to set HasTimeOffAccruals.
                Util.Instance.TimeOffAccruals = accruals;
                _timeOffViewModel = new TimeOffViewModel(_canViewTimeOffRequests, _canCreateTimeOffRequests, _accrualsError);
            }
        }
    }
}
