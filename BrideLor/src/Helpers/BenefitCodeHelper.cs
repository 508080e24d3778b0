/*
 * Looks up a time-off balance's benefit code by its benefit id, using the accruals held on
 * Util.Instance, and gives null when none are loaded.
 */
using System;
using System.Linq;
using BrideLor.Models.TimeOff;

namespace BrideLor.Helpers
{
    public static class BenefitCodeHelper
    {
        public static string GetBenefitCode(string benefitId)
        {
            try
            {
                string benefitCode = null;

                TimeOffAccrualModel accrualsModel = Util.Instance.TimeOffAccruals;
                if (accrualsModel == null || accrualsModel.Balances.Length == 0)
                    return benefitCode;

                // If no balance matches, BenefitCode is read off null and throws; the catch then
                // returns null.
                benefitCode =
                    accrualsModel.Balances.FirstOrDefault(b => b.BenefitId == benefitId).BenefitCode;
                return benefitCode;
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return null;
            }
        }
    }
}
