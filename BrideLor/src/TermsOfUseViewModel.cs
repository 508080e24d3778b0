/*
 * Builds an accordion list of terms of use for the current platform from numbered resource keys,
 * then marks the item whose title matches the third title key. Platforms other than iOS and
 * Android end up with an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace BrideLor
{
    public class TermsOfUseViewModel : ViewModels.ViewModelBase
    {
        private List<AccordianModel> _termsOfUse;
        public List<AccordianModel> TermsOfUse
        {
            get { return _termsOfUse; }
            private set
            {
                _termsOfUse = value;
                OnPropertyChanged(nameof(TermsOfUse));
            }
        }

        public TermsOfUseViewModel()
        {
            LoadTermsOfUseData();
        }

        /// <summary>
        /// Loads the terms of use data for the current platform
        /// </summary>
        private void LoadTermsOfUseData()
        {
            // Keeps the list non-null on other platforms. The platform loaders replace it.
            TermsOfUse = new List<AccordianModel>();
           
            switch (Device.RuntimePlatform)
            {
                case "iOS":
                    LoadiOSTermsOfUseData();
                    break;
                case "Android":
                    LoadAndroidTermsOfUseData();
                    break;
            }

            // Expanding the consent item of the Terms in the UI by default
            AccordianModel consentItem = TermsOfUse?.FirstOrDefault(e => e.Title == ResourceHandler.GetPropertyValue("titleTermsOfUse3"));
            // Only the first item whose title matches is flagged. If none matches, nothing
            // changes.
            if (consentItem != null)
                consentItem.IsConcentToUseOfContent = true;
		}

        /// <summary>
        /// Loads the terms of use data from the resources to the view model.
        /// </summary>
        private void LoadiOSTermsOfUseData()
        {
            TermsOfUse = new List<AccordianModel>();
            // With a count of 3, i runs from 1 to 3, pairing titleTermsOfUse1 with
            // descTermsOfUseApple1 and so on. Titles are shared between the platforms, while
            // descriptions are specific to each.
            TermsOfUse.AddRange(Enumerable.Range(1, ResourceHandler.GetKeyCount("descTermsOfUseApple")).Select(i => new AccordianModel(ResourceHandler.GetPropertyValue("titleTermsOfUse" + i), ResourceHandler.GetPropertyValue("descTermsOfUseApple" + i), false)));
		}

        private void LoadAndroidTermsOfUseData()
        {
            TermsOfUse = new List<AccordianModel>();
            // Same as the iOS loader, except it counts and reads the Android description keys.
            TermsOfUse.AddRange(Enumerable.Range(1, ResourceHandler.GetKeyCount("descTermsOfUseAndroid")).Select(i => new AccordianModel(ResourceHandler.GetPropertyValue("titleTermsOfUse" + i), ResourceHandler.GetPropertyValue("descTermsOfUseAndroid" + i), false)));
		}
    }
}
