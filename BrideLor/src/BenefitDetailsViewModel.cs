/*
 * Builds the display state for one benefit's detail screen, entirely in the constructor, from the
 * selected benefit and its details model. Detail rows are split in two: non-blank rows keyed by
 * ProviderPhoneNumber, plus Resources entries not flagged as resources, become resource view
 * models, and every other row becomes a list item. If no list items remain, it sets the
 * not-available texts and stops. Otherwise it computes per-platform heights for the detail,
 * dependent and beneficiary lists, sets the visibility flags, and derives the title and subtitle.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using BrideLor.ViewModels;
using BrideLor.ViewModels.Benefits;
using BrideLor.ViewModels.TimeOff;
using Xamarin.Forms;

namespace BrideLor
{
    public class BenefitDetailsViewModel : ViewModelBase
    {
        /// <summary>
        /// Each detail row's PropertyName is compared with this key; matching rows go to
        /// BenefitResources instead of the detail list.
        /// </summary>
        private const string ProviderPhoneNumber = "ProviderPhoneNumber";

        private string _titleText;
        private string _subTitleText;
        private bool _hasBenefitDetails;
        private bool _hasBeneficiaries;
        private bool _hasDependents;
        private bool _hasResources;
        private string _noRecordsText;
        private ObservableCollection<BenefitDetailsListItem> _benefitDetailsListItems;
        private ObservableCollection<BenefitDetailsResourceViewModel> _benefitResources;
        /// <summary>
        /// A row whose PropertyNote is exactly empty uses the plain height; any other note, null
        /// included, uses the 3Rows height. Example on iOS: two plain rows and one noted row give
        /// 2*66 + 80 = 212.
        /// </summary>
        private const double BenefitDetailsRowHeight_iOS = 66.0;
        private const double BenefitDetailsRowHeight_iOS_3Rows = 80.0;
        private const double BenefitDetailsRowHeight_Android = 74.0;
        private const double BenefitDetailsRowHeight_Android_3Rows = 120.0;

        /// <summary>
        /// One dependent uses 132 on either platform; more use the platform height times the count,
        /// e.g. three on Android give 3*143 = 429.
        /// </summary>
        private const double SingleDependentDetailsRowHeight = 132.0;
        private const double DependentDetailsRowHeight_iOS = 135.0;
        private const double DependentDetailsRowHeight_Android = 143.0;

        /// <summary>
        /// Beneficiaries follow the same rule: one gives 110, two on iOS give 2*115 = 230.
        /// </summary>
        private const double SingleBeneficiaryDetailsRowHeight = 110.0;
        private const double BeneficiaryDetailsRowHeight_iOS = 115.0;
        private const double BeneficiaryDetailsRowHeight_Android = 124.0;

        public BenefitDetailsViewModel(BenefitsModel selectedBenefit, BenefitDetailsDisplayModel benefitDetails)
        {
            // selectedBenefit may be null, which leaves BenefitType null; only benefitDetails is
            // required.
            BenefitType = selectedBenefit?.BenefitType;

            // A null benefitDetails throws before any other state is built.
            BenefitDetailsModel = benefitDetails ?? throw new ArgumentNullException(nameof(benefitDetails));
            // Starts as true and is reset to false only in the empty-list branch below.
            HasBenefitDetails = true;

            _benefitResources = new ObservableCollection<BenefitDetailsResourceViewModel>();

            _benefitDetailsListItems = new ObservableCollection<BenefitDetailsListItem>();
            if (BenefitDetailsModel?.BenefitDetailsListItem != null)
            {
                foreach (var item in BenefitDetailsModel.BenefitDetailsListItem) {
                    // Phone-number rows are kept only when their value is not blank, and are
                    // wrapped as a non-resource entry with the number stored in Url.
                    if (item.PropertyName == ProviderPhoneNumber) {
                        if (!string.IsNullOrWhiteSpace(item.PropertyValue)) {
                            _benefitResources.Add(new BenefitDetailsResourceViewModel(new BenefitDetailsResource() {
                                ResourceName = item.PropertyName,
                                Url = item.PropertyValue,
                                IsResource = false
                            }));
                        }
                    } else {
                        // A new item is created for each row, so the bound collection holds its
                        // own objects rather than the model's.
                        _benefitDetailsListItems.Add(new BenefitDetailsListItem() {
                            PropertyName = item.PropertyName,
                            PropertyValue = item.PropertyValue,
                            PropertyNote = item.PropertyNote
                        });
                    }
                }
            }

            if (BenefitDetailsModel?.Resources != null)
            {
                foreach (var resource in BenefitDetailsModel.Resources)
                {
                    // Only entries with IsResource false are added; entries flagged as resources
                    // are skipped.
                    if (!resource.IsResource) {
                        _benefitResources.Add(new BenefitDetailsResourceViewModel(resource));
                    }
                }
            }

            // On this early return the heights stay 0, HasDependents, HasBeneficiaries and
            // HasResources stay false, and SubTitleText stays null, even if phone or resource
            // entries were collected above.
            if(_benefitDetailsListItems.Count == 0)
            {
                NoRecordsText = ResourceHandler.GetPropertyValue("BenefitDetailsNotAvailable");
                TitleText = ResourceHandler.GetPropertyValue("NextShiftNotScheduled");
                HasBenefitDetails = false;
                return;
            }

            // Any platform other than iOS or Android matches no case, so BenefitDetailsHeight
            // stays 0.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    BenefitDetailsHeight = BenefitDetailsRowHeight_iOS * _benefitDetailsListItems.Where(e => e.PropertyNote == string.Empty).Count()
                        + BenefitDetailsRowHeight_iOS_3Rows * _benefitDetailsListItems.Where(e => e.PropertyNote != string.Empty).Count();
                    break;
                case Device.Android:
                    BenefitDetailsHeight = BenefitDetailsRowHeight_Android * _benefitDetailsListItems.Where(e => e.PropertyNote == string.Empty).Count()
                        + BenefitDetailsRowHeight_Android_3Rows * _benefitDetailsListItems.Where(e => e.PropertyNote != string.Empty).Count();
                    break;
            }

            HasBeneficiaries = (BenefitDetailsModel?.Beneficiaries?.Count > 0) ? true : false;
            HasDependents = (BenefitDetailsModel?.Dependents?.Count > 0) ? true : false;
            HasResources = _benefitResources?.Count() > 0 ? true : false;

            if (HasDependents) {
                // The flag is written onto the model's own dependent objects, so it is stored on
                // the shared model.
                BenefitDetailsModel.Dependents.ForEach((e) => {
                    e.IsMiddleNameVisible = string.IsNullOrWhiteSpace(e.MiddleName) ? false : true;
                });
                switch (Device.RuntimePlatform) {
                    case Device.iOS:
                        DependentDetailsHeight = BenefitDetailsModel.Dependents.Count == 1 ? SingleDependentDetailsRowHeight : DependentDetailsRowHeight_iOS * BenefitDetailsModel.Dependents.Count;
                        break;
                    case Device.Android:
                        DependentDetailsHeight = BenefitDetailsModel.Dependents.Count == 1 ? SingleDependentDetailsRowHeight : DependentDetailsRowHeight_Android * BenefitDetailsModel.Dependents.Count;
                        break;
                }
            }

            if (HasBeneficiaries) {
                BenefitDetailsModel.Beneficiaries.ForEach((e) => {
                    e.IsMiddleNameVisible = string.IsNullOrWhiteSpace(e.MiddleName) ? false : true;
                });
                switch (Device.RuntimePlatform) {
                    case Device.iOS:
                        BeneficiaryDetailsHeight = BenefitDetailsModel.Beneficiaries.Count == 1 ? SingleBeneficiaryDetailsRowHeight : BeneficiaryDetailsRowHeight_iOS * BenefitDetailsModel.Beneficiaries.Count;
                        break;
                    case Device.Android:
                        BeneficiaryDetailsHeight = BenefitDetailsModel.Beneficiaries.Count == 1 ? SingleBeneficiaryDetailsRowHeight : BeneficiaryDetailsRowHeight_Android * BenefitDetailsModel.Beneficiaries.Count;
                        break;
                }
            }

            // The title uses PlanName when it is not null. Otherwise it uses "FSA" when
            // BenefitType contains "FSA" (case-sensitive), and otherwise the localized fallback.
            TitleText = selectedBenefit?.PlanName != null
                ? selectedBenefit.PlanName 
                : (selectedBenefit?.BenefitType?.Contains("FSA") == true)
                ? "FSA"
                : ResourceHandler.GetControlValue("NextShiftNotScheduled");
            // The subtitle takes the value of the first "Employee Deduction Amount" row, or else
            // the first "Your Contribution" row. When neither row exists the argument is null and
            // the formatted result is an empty string.
            SubTitleText = string.Format("{0:0.00}", _benefitDetailsListItems.Where(e => e.PropertyName == "Employee Deduction Amount").FirstOrDefault() != null
            ? _benefitDetailsListItems.Where(e => e.PropertyName == "Employee Deduction Amount").FirstOrDefault()?.PropertyValue
            : _benefitDetailsListItems.Where(e => e.PropertyName == "Your Contribution").FirstOrDefault()?.PropertyValue);
        }

        public string BenefitType { get; set; }
        /// <summary>
        /// Get-only, so it is assigned once in the constructor and is never null afterwards.
        /// </summary>
        public BenefitDetailsDisplayModel BenefitDetailsModel { get; }

        public string TitleText
        {
            get { return _titleText; }
            set { this.SetObservableProperty(ref _titleText, value); }
        }

        public string SubTitleText
        {
            get { return _subTitleText; }
            set { this.SetObservableProperty(ref _subTitleText, value); }
        }

        public string NoRecordsText
        {
            get { return _noRecordsText; }
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged(nameof(NoRecordsText));
            }
        }
        public bool HasBenefitDetails
        {
            get { return _hasBenefitDetails; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged; the
            // other flag setters below do the same.
            set
            {
                _hasBenefitDetails = value;
                OnPropertyChanged(nameof(HasBenefitDetails));
            }
        }
        public bool HasDependents {
            get { return _hasDependents; }
            set {
                _hasDependents = value;
                OnPropertyChanged(nameof(HasDependents));
            }
        }
        public bool HasBeneficiaries {
            get { return _hasBeneficiaries; }
            set {
                _hasBeneficiaries = value;
                OnPropertyChanged(nameof(HasBeneficiaries));
            }
        }
        public bool HasResources {
            get { return _hasResources; }
            set {
                _hasResources = value;
                OnPropertyChanged(nameof(HasResources));
            }
        }
        /// <summary>
        /// The constructor writes the backing field directly, so no notification fires during
        /// construction; replacing the collection later does notify.
        /// </summary>
        public ObservableCollection<BenefitDetailsListItem> BenefitDetailsListItems
        {
            get { return _benefitDetailsListItems; }
            set
            {
                _benefitDetailsListItems = value;
                OnPropertyChanged(nameof(BenefitDetailsListItems));
            }
        }
        public ObservableCollection<BenefitDetailsResourceViewModel> BenefitResources
        {
            get { return _benefitResources; }
            set
            {
                _benefitResources = value;
                OnPropertyChanged(nameof(BenefitResources));
            }
        }

        /// <summary>
        /// These heights are plain auto-properties that raise no PropertyChanged, so a bound view
        /// sees only the value present when it reads them.
        /// </summary>
        public double BenefitDetailsHeight { get; set; }

        public double DependentDetailsHeight { get; private set; }
        public double BeneficiaryDetailsHeight { get; private set; }
    }
}
