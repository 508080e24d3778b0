/*
 * Pay-period review data for a manager dashboard. A client-level model lists per-employee reviews,
 * and each review holds current and previous TimeCardPayPeriod counts. Employee totals add both
 * periods. Each display string pairs a total with a singular or plural resource label and is empty
 * when the total is zero. Both periods must be non-null before any total or display property is
 * read.
 */
using System;
using System.Collections.Generic;

namespace BrideLor.Models.ManagerDashboard
{
    public class PayPeriodReviewModel
    {
        public int ClientId { get; set; }
        public int TotalEmployeeCount { get; set; }
        public List<EmployeePayPeriodReview> EmployeePayPeriodReviews { get; set; }        
    }

    public class EmployeePayPeriodReview
    {
        public long EmployeeUId { get; set; }
        public int ClientId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public TimeCardPayPeriod CurrentPayPeriod { get; set; }
        public TimeCardPayPeriod PreviousPayPeriod { get; set; }

        /// <summary>
        /// Each part is trimmed before the parts are joined with one space. A null first name still
        /// leaves the separator, giving " Smith".
        /// </summary>
        public string NameFormatted => FirstName?.Trim() + " " + LastName?.Trim();

        public int CriticalExceptions { get => CurrentPayPeriod.NumberOfCriticalExceptions + PreviousPayPeriod.NumberOfCriticalExceptions; }

        public int MissedPunchRequests { get => CurrentPayPeriod.NumberOfMissedPunchesRequests + PreviousPayPeriod.NumberOfMissedPunchesRequests; }

        public int NonCriticalExceptions { get => CurrentPayPeriod.NumberOfNonCriticalExceptions + PreviousPayPeriod.NumberOfNonCriticalExceptions; }

        /// <summary>
        /// 0 gives an empty string, 1 gives "1" with the singular label, and 3 gives "3" with the
        /// plural label. The two display strings below follow the same rule.
        /// </summary>
        public string NonCriticalExceptionsDisplay { get => NonCriticalExceptions > 0 ? $"{NonCriticalExceptions} {(NonCriticalExceptions > 1 ? ResourceHandler.GetPropertyValue("NonCriticalExceptions") : ResourceHandler.GetPropertyValue("NonCriticalException"))}" : string.Empty; }

        public string CriticalExceptionsDisplay { get => CriticalExceptions > 0 ? $"{CriticalExceptions} {(CriticalExceptions > 1 ? ResourceHandler.GetPropertyValue("CriticalExceptions") : ResourceHandler.GetPropertyValue("CriticalException"))}" : string.Empty; }

        public string MissedPunchRequestsDisplay { get => MissedPunchRequests > 0 ? $"{MissedPunchRequests} {(MissedPunchRequests > 1 ? ResourceHandler.GetPropertyValue("MissedPunchRequests") : ResourceHandler.GetPropertyValue("MissedPunchRequest"))}" : string.Empty; }        
    }

    public class TimeCardPayPeriod
    {
        public int NumberOfMissedPunchesRequests { get; set; }
        public int NumberOfCriticalExceptions { get; set; }
        public int NumberOfNonCriticalExceptions { get; set; }        
        /// <summary>
        /// The getter turns an unset value into false, so readers never see null even though the
        /// type is nullable.
        /// </summary>
        public bool? NeedsApproval
        {
            get => _needsApproval.GetValueOrDefault();
            set
            {
                _needsApproval = value;
            }
        }

        private bool? _needsApproval;

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
