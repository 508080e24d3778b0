/*
 * Carries an SSN value that is set by the constructor and stays settable afterwards.
 */
using Newtonsoft.Json;

namespace BrideLor
{
    public class StepupChallengeModel
    {
        public StepupChallengeModel(string ssn)
        {
            Ssn = ssn;
        }

        public string Ssn { get; set; }
    }
}
