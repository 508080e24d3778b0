/*
 * Carries a client's identifiers and three counts, all as settable properties; the counts are
 * strings, so callers must parse them before doing arithmetic.
 */
namespace BrideLor.Models
{
    public class ATSCountsModel
    {
        public int ClientID { get; set; }
        public string NewtonCompanyID { get; set; }
        public string ActiveJobs { get; set; }
        public string NewApplicants { get; set; }
        public string CandidatesInOfferStage { get; set; }


    }
}
