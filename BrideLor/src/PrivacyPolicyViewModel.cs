/*
 * Builds the privacy-policy accordion from numbered resource strings, pairing each
 * titlePrivacyPolicy{i} text with descPrivacyPolicy{i}.
 */
using System.Collections.Generic;
using BrideLor.ViewModels;

namespace BrideLor
{
    public class PrivacyPolicyViewModel : ViewModelBase
    {
        private List<AccordianModel> _privacyPolicyData;
        public List<AccordianModel> PrivacyPolicy
        {
            get => _privacyPolicyData;
            private set
            {
                _privacyPolicyData = value;
                OnPropertyChanged(nameof(PrivacyPolicy));
            }
        }

        public PrivacyPolicyViewModel()
        {
            LoadPrivacyPolicyData();
        }

        private void LoadPrivacyPolicyData()
        {
            PrivacyPolicy = new List<AccordianModel>();
            var count = ResourceHandler.GetKeyCount("titlePrivacyPolicy");

            // The range includes the key count: with a count of 3, items 1, 2 and 3 are loaded. A
            // count of 0 leaves the list empty.
            for (int i = 1; i <= count; i++)
            {
               PrivacyPolicy.Add(new AccordianModel(ResourceHandler.GetPropertyValue($"titlePrivacyPolicy{i}"),
                                                         ResourceHandler.GetPropertyValue($"descPrivacyPolicy{i}")));
            }
        }
    }
}
