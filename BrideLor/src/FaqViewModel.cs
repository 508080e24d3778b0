/*
 * Builds the FAQ list from numbered resource strings. Each titleFAQ{i} text is paired with the
 * descFAQ{i} text of the same index to make an accordion item. The item whose title equals the
 * titleFAQ2 text then gets its app-store and feedback links turned on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrideLor.ViewModels;

namespace BrideLor
{
    public class FaqViewModel : ViewModelBase
    {
        private List<AccordianModel> _faqData;
        public List<AccordianModel> FAQ
        {
            get => _faqData;
            private set
            {
                _faqData = value;
                OnPropertyChanged(nameof(FAQ));
            }
        }

        public FaqViewModel()
        {
            LoadFaqData();
        }

        private void LoadFaqData()
        {
            FAQ = new List<AccordianModel>();

            // The index runs from 1 to the key count minus one: a count of 5 builds items from
            // titleFAQ1/descFAQ1 through titleFAQ4/descFAQ4.
            FAQ.AddRange(Enumerable.Range(1, ResourceHandler.GetKeyCount("titleFAQ") - 1)
                                    .Select(i => new AccordianModel(ResourceHandler.GetPropertyValue($"titleFAQ{i}"),
                                                                    ResourceHandler.GetPropertyValue($"descFAQ{i}"))));

            // The entry is found by comparing its displayed title text, so the first item with
            // that exact title is the one changed.
            var temp = FAQ.FirstOrDefault(e => e.Title == ResourceHandler.GetPropertyValue("titleFAQ2"));

            temp.IsAppStoreLinkVisible = true;

            temp.IsSubmitFeedbackLinkVisible = true;
        }
    }

    public class AccordianModel
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public bool IsConcentToUseOfContent { get; set; }
        public bool IsAppStoreLinkVisible { get; set; }
        public bool IsSubmitFeedbackLinkVisible { get; set; }

        public AccordianModel(string title, string desc, bool isRedirectToPrivacyPolicyButtonVisible = false)
        {
            Title = title;
            Description = desc;
            IsConcentToUseOfContent = isRedirectToPrivacyPolicyButtonVisible;
        }
    }
}
