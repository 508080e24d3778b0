/*
 * Turns a PayDetail model into display strings, row collections and layout heights for a pay
 * details page. The page has collapsible sections for other earnings, accruals, deductions, taxes
 * and partial deposits. The constructor does all the work in one pass. Each section builds its
 * rows, appends a total row where it has one, and computes a height from per-platform row
 * constants. A section adds one to totalSections when it ends up with rows. Each
 * Are...DetailsVisible setter keeps that section's chevron image in step with its open state, and
 * the constructor sets every one to false, so all sections start collapsed. Afterwards,
 * CheckAllAccordions is called as sections are toggled; it counts open sections against
 * totalSections and broadcasts scroll and expand or collapse messages through MessagingCenter.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using BrideLor.Helpers;
using BrideLor.Models;
using Xamarin.Forms;

namespace BrideLor.ViewModels.PayDetails
{
    /// <summary>
    /// ViewModel for the Pay Details page's data
    /// </summary>
    public class PayDetailsViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// A readonly property containing the <see cref="BrideLor.Models.PayDetail"/> this view model is based upon
        /// </summary>
        /// <value></value>
        public PayDetail PayDetailModel { get; }

        /// <summary>
        /// A readonly property containing a string representation of the <see cref="PayDetailModel"/>'s CheckDate property, or string.Empty if the CheckDate is null
        /// </summary>
        /// <value></value>
        public string CheckDateFormatted { get; }


        /// <summary>
        /// The net pay amount
        /// </summary>
        /// <value></value>
        public string NetPay { get; private set; }


        /// <summary>
        /// Backing field for Deductions. The setter replaces the whole collection and raises
        /// PropertyChanged, while adding rows to the existing collection raises only the
        /// collection's own change events.
        /// </summary>
        private ObservableCollection<PayDetailDeductionViewModel> _deductions;
        /// <summary>
        /// A collection of <see cref="PayDetailDeductionViewModel"/> representing the pay detail's deductions
        /// </summary>
        /// <value>A Collection of DeductionRows</value>
        public ObservableCollection<PayDetailDeductionViewModel> Deductions
        {
            get => _deductions;
            set
            {
                _deductions = value;
                OnPropertyChanged(nameof(Deductions));
            }
        }


        /// <summary>
        /// Holds one row per tax plus a trailing total row, built the same way as Deductions in the
        /// constructor.
        /// </summary>
        private ObservableCollection<PayDetailDeductionViewModel> _taxes;
        /// <summary>
        /// A collection of <see cref="PayDetailDeductionViewModel"/> representing the pay detail's taxes
        /// </summary>
        /// <value></value>
        public ObservableCollection<PayDetailDeductionViewModel> Taxes
        {
            get => _taxes;
            set
            {
                _taxes = value;
                OnPropertyChanged(nameof(Taxes));
            }
        }


        /// <summary>
        /// Holds a row for each partial deposit, then an optional net pay row, then a final total
        /// row labelled with the lblNetWages resource.
        /// </summary>
        private ObservableCollection<PayDetailDeductionViewModel> _partialDeposits;
        /// <summary>
        /// A collection of <see cref="PayDetailDeductionViewModel"/> representing the pay detail's partial deposits
        /// </summary>
        /// <value></value>
        public ObservableCollection<PayDetailDeductionViewModel> PartialDeposits
        {
            get => _partialDeposits;
            set
            {
                _partialDeposits = value;
                OnPropertyChanged(nameof(PartialDeposits));
            }
        }

        /// <summary>
        /// Gets the partials total.
        /// </summary>
        /// <value>The partials total.</value>
        public decimal partialsTotal { get; }

        /// <summary>
        /// A readonly property containing the pay detail's <see cref="PayDetail.TotalPay"/>
        /// </summary>
        /// <value></value>
        public PayDetailSummaryViewModel TotalPay { get; }


        /// <summary>
        /// A string representing TotalPay formatted for display
        /// </summary>
        /// <value></value>
        public string TotalPayDisplay { get; }


        /// <summary>
        /// A string representing Taxes formatted for display
        /// </summary>
        /// <value></value>
        public string TaxesDisplay { get; }


        /// <summary>
        /// A string representing Deductions formatted for display
        /// </summary>
        /// <value></value>
        public string DeductionsDisplay { get; }

        /// <summary>
        /// A string representing the partialsTotal + NetPay and formatted for display. The sum of all partial deposits and net pay
        /// </summary>
        /// <value></value>
        public string TakeHomePayDisplay { get; }

        /// <summary>
        /// A string representing the sum of all accrual hours and formatted for display
        /// </summary>
        /// <value></value>
        public string AccrualsDisplay { get; }


        /// <summary>
        /// Gets or sets the total sections.
        /// </summary>
        /// <value></value>
        public int totalSections { get; set; }

        /// <summary>
        /// Gets or sets the open sections.
        /// </summary>
        /// <value>The open sections.</value>
        public int openSections { get; set; }

        #region Deposits

        /// <summary>
        /// Gets or sets the Image source for the deposits accordion.
        /// </summary>
        /// <value>The Image source</value>
        public ImageSource _depositsAccordionSource;
        /// <summary>
        /// Unlike the other accordion sources, this setter keeps the passed image only when
        /// partialsTotal is positive. Otherwise it ignores the value and stores whatever
        /// ImageResourceExtension returns for an empty name.
        /// </summary>
        public ImageSource DepositsAccordionSource
        {
            get => _depositsAccordionSource;
            set
            {
                // partialsTotal is only filled in the constructor, so this test gives the intended
                // result only once the partial deposits have been summed.
                if (partialsTotal > 0)
                {
                    _depositsAccordionSource = value;
                }
                else
                {
                    _depositsAccordionSource = ImageResourceExtension.GetGenericImageSource("");
                }
                OnPropertyChanged(nameof(DepositsAccordionSource));
            }
        }

        #endregion
        #region Earnings
        /// <summary>
        /// The desired height for the earnings row (header, earnings rows, and footer are counted)
        /// </summary>
        /// <value></value>
        private const double HeaderRowHeight_iOS = 24;
        /// <summary>
        /// Header and summary rows are 24 on iOS and 28 on Android, and detail rows are 22 and 26.
        /// On any other platform the switch statements leave every section height at 0.
        /// </summary>
        private const double HeaderRowHeight_Android = 28;
        private const double RowHeight_iOS = 22;
        private const double RowHeight_Android = 26;
        private const double SummaryRowHeight_iOS = 24;
        private const double SummaryRowHeight_Android = 28;
        /// <summary>
        /// Set once by the constructor from the number of earnings rows. Nothing in this class
        /// recalculates it if OtherEarnings changes later.
        /// </summary>
        public double EarningsHeight { get; set; }

        /// <summary>
        /// Gets or sets the Image source for the earnings accordion.
        /// </summary>
        /// <value>The Image source</value>
        private ImageSource _earningAccordionSource;
        /// <summary>
        /// Normally set through AreEarningsDetailsVisible, which picks the up or down chevron.
        /// </summary>
        public ImageSource EarningsAccordionSource
        {
            get => _earningAccordionSource;
            set
            {
                _earningAccordionSource = value;
                OnPropertyChanged(nameof(EarningsAccordionSource));
            }
        }

        #endregion
        #region Deductions
        /// <summary>
        /// The desired height for the deductions row (header, deduction rows, and footer are counted)
        /// </summary>
        /// <value></value>
        public double DeductionHeight { get; set; }

        /// <summary>
        /// Gets or sets the Image source for the deductions accordion.
        /// </summary>
        /// <value>The Image source</value>
        public ImageSource _deductionsAccordionSource;
        public ImageSource DeductionsAccordionSource
        {
            get => _deductionsAccordionSource;
            set
            {
                _deductionsAccordionSource = value;
                OnPropertyChanged(nameof(DeductionsAccordionSource));
            }
        }

        #endregion
        #region Taxes

        /// <summary>
        /// The desired height for the taxes row (header, tax rows, and footer are counted)
        /// </summary>
        /// <value></value>
        public double TaxesHeight { get; set; }

        /// <summary>
        /// Gets or sets the Image source for the taxes accordion.
        /// </summary>
        /// <value>The Image source</value>
        public ImageSource _taxesAccordionSource;
        public ImageSource TaxesAccordionSource
        {
            get => _taxesAccordionSource;
            set
            {
                _taxesAccordionSource = value;
                OnPropertyChanged(nameof(TaxesAccordionSource));
            }
        }

        #endregion
        #region Accruals
        /// <summary>
        /// The desired height for the accruals row (header, accrual rows, and footer are counted)
        /// </summary>
        /// <value></value>
        public double AccrualsHeight { get; set; }

        /// <summary>
        /// Gets or sets the Image source for the accruals accordion.
        /// </summary>
        /// <value>The Image source</value>
        public ImageSource _accrualsAccordionSource;
        public ImageSource AccrualsAccordionSource
        {
            get => _accrualsAccordionSource;
            set
            {
                _accrualsAccordionSource = value;
                OnPropertyChanged(nameof(AccrualsAccordionSource));
            }
        }

        #endregion
        #region Other Earnings
        /// <summary>
        /// The desired height for the Partial Deposits row (header, Partial Deposit rows, and footer are counted)
        /// </summary>
        /// <value></value>
        public double PartialDepositsHeight { get; set; }

        /// <summary>
        /// Holds one row per entry in PayDetail.OtherEarnings, followed by the TotalPay summary as
        /// the last row. The collection stays empty when the model's list is null, so the TotalPay
        /// row only appears when that list exists.
        /// </summary>
        private ObservableCollection<PayDetailSummaryViewModel> _otherEarnings;
        public ObservableCollection<PayDetailSummaryViewModel> OtherEarnings
        {
            get => _otherEarnings;
            set
            {
                _otherEarnings = value;
                OnPropertyChanged(nameof(OtherEarnings));
            }
        }

        /// <summary>
        /// Holds one row per accrual, with no total row; the summed hours are shown separately
        /// through AccrualsDisplay.
        /// </summary>
        private ObservableCollection<PayDetailSummaryViewModel> _accruals;
        public ObservableCollection<PayDetailSummaryViewModel> Accruals
        {
            get => _accruals;
            set
            {
                _accruals = value;
                OnPropertyChanged(nameof(Accruals));
            }
        }

        /// <summary>
        /// These section flags are fixed by the constructor from whether each collection got rows,
        /// and their changes raise no notification.
        /// </summary>
        public bool AreDeductionsVisible { get; private set; }

        public bool AreOtherEarningsVisible { get; private set; }

        public bool AreTaxesVisible { get; private set; }

        public bool AreAccrualsVisible { get; private set; }

        public bool ArePartialDepositsVisible { get; private set; }
        #endregion
        #endregion

        #region HeaderString
        /// <summary>
        /// Not assigned anywhere in this class; the setter only stores the text and raises
        /// PropertyChanged.
        /// </summary>
        private string _headerText;
        public string HeaderText
        {
            get => _headerText;

            set
            {
                _headerText = value;
                OnPropertyChanged(nameof(HeaderText));
            }
        }
        #endregion

        #region Full view Visibility
        /// <summary>
        /// Private auto-property used as the plain backing store for AreTaxesDetailsVisible.
        /// </summary>
        private bool _areTaxesDetailsVisible { get; set; }
        public bool AreTaxesDetailsVisible
        {
            get => _areTaxesDetailsVisible;
            set
            {
                _areTaxesDetailsVisible = value;
                // Swapping the chevron (up when open, down when closed) raises
                // TaxesAccordionSource's own PropertyChanged before the flag's notification.
                TaxesAccordionSource = value ?
                    ImageResourceExtension.GetGenericImageSource("chevron_up") :
                    ImageResourceExtension.GetGenericImageSource("chevron_down");
                OnPropertyChanged(nameof(AreTaxesDetailsVisible));
            }
        }

        private bool _arePartialDepositsDetailsVisible { get; set; }
        public bool ArePartialDepositsDetailsVisible
        {
            get => _arePartialDepositsDetailsVisible;
            set
            {
                _arePartialDepositsDetailsVisible = value;
                // Goes through DepositsAccordionSource, so the chevron is replaced by the
                // empty-name image whenever partialsTotal is not positive.
                DepositsAccordionSource = value ?
                    ImageResourceExtension.GetGenericImageSource("chevron_up") :
                    ImageResourceExtension.GetGenericImageSource("chevron_down");
                OnPropertyChanged(nameof(ArePartialDepositsDetailsVisible));
            }
        }

        private bool _areEarningsDetailsVisible { get; set; }
        public bool AreEarningsDetailsVisible
        {
            get => _areEarningsDetailsVisible;
            set
            {
                _areEarningsDetailsVisible = value;
                // EarningsAccordionSource has no condition, so the chosen chevron is always
                // stored.
                EarningsAccordionSource = value ?
                        ImageResourceExtension.GetGenericImageSource("chevron_up") :
                        ImageResourceExtension.GetGenericImageSource("chevron_down");
                OnPropertyChanged(nameof(AreEarningsDetailsVisible));
            }
        }

        private bool _areDeductionsDetailsVisible { get; set; }
        public bool AreDeductionsDetailsVisible
        {
            get => _areDeductionsDetailsVisible;
            set
            {
                _areDeductionsDetailsVisible = value;
                DeductionsAccordionSource = value ?
                    ImageResourceExtension.GetGenericImageSource("chevron_up") :
                    ImageResourceExtension.GetGenericImageSource("chevron_down");
                OnPropertyChanged(nameof(AreDeductionsDetailsVisible));
            }
        }
        private bool _areAccrualsDetailsVisible { get; set; }
        public bool AreAccrualsDetailsVisible
        {
            get => _areAccrualsDetailsVisible;
            set
            {
                _areAccrualsDetailsVisible = value;
                AccrualsAccordionSource = value ?
                ImageResourceExtension.GetGenericImageSource("chevron_up") :
                    ImageResourceExtension.GetGenericImageSource("chevron_down");
                OnPropertyChanged(nameof(AreAccrualsDetailsVisible));
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PayDetailsViewModel"/> class.
        /// </summary>
        /// <param name="payDetail">The <see cref="BrideLor.Models.PayDetail"/> to base the instance on.</param>
        public PayDetailsViewModel(PayDetail payDetail)
        {
            // The PayDetailSummaryViewModel constructor throws ArgumentNullException as well, so
            // payDetail.TotalPay and every item in OtherEarnings must also be non-null.
            if (payDetail == null)
                throw new ArgumentNullException(nameof(payDetail));

            PayDetailModel = payDetail;
            // Uses the current culture's long date pattern; a missing date gives an empty string.
            CheckDateFormatted = payDetail.CheckDate?.ToString("D") ?? string.Empty;
            // Built before the sections because the earnings section appends this same instance as
            // its last row.
            TotalPay = new PayDetailSummaryViewModel(ResourceHandler.GetPropertyValue("lblTotalPay"), payDetail.TotalPay);
            // A null net pay shows as a formatted zero rather than an empty string.
            NetPay = DateTimeHelper.Get_enUS_FormattedNumberString(payDetail.NetPay ?? 0);

            TotalPayDisplay = TotalPay.Amount;
            // The deduction and tax totals start empty and are filled only when those sections
            // produce at least one row.
            DeductionsDisplay = "";
            TaxesDisplay = "";

            #region OtherEarnings
            OtherEarnings = new ObservableCollection<PayDetailSummaryViewModel>();
            if (payDetail.OtherEarnings != null)
            {
                foreach (var po in payDetail.OtherEarnings)
                {
                    var description = po.Code;
                    // The description gets detail only when rate or hours is positive. Hours are
                    // shown with grouping and at most two decimals, followed by the hours label
                    // lowercased for BrideLorMainApp.Language. The rate is appended only when
                    // hours are also positive. Example: code REG with 37.5 hours at rate 20 gives
                    // REG, 37.5, the label, then " @ $20.00".
                    if ((po.Rate ?? 0) > 0 || (po.Hours ?? 0) > 0)
                    {
                        var hrsString = (po.Hours ?? 0) > 0 ? string.Format("{0:#,##0.##} {1}", po.Hours, ResourceHandler.GetControlValue("lblHours").ToLower(new CultureInfo(BrideLorMainApp.Language))) : string.Empty;
                        var rtaString = (po.Hours ?? 0) > 0 && (po.Rate ?? 0) > 0 ? string.Format(" @ ${0:F2}", po.Rate) : string.Empty;
                        description = string.Format(po.Code + " {0}{1}", hrsString, rtaString);
                    }
                    OtherEarnings.Add(new PayDetailSummaryViewModel(description, po));
                }
                // The total row is counted in _otherEarnings.Count below.
                OtherEarnings.Add(TotalPay);
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        // Every earnings row, the total included, uses the summary height, and one
                        // header plus one more summary height are added. Example with three
                        // earnings plus the total: iOS gives 24 * 4 + 24 + 24 = 144, and Android
                        // gives 28 * 4 + 28 + 28 = 168.
                        EarningsHeight = SummaryRowHeight_iOS * _otherEarnings.Count + HeaderRowHeight_iOS + SummaryRowHeight_iOS;
                        break;
                    case Device.Android:
                        EarningsHeight = SummaryRowHeight_Android * _otherEarnings.Count + HeaderRowHeight_Android + SummaryRowHeight_Android;
                        break;
                    default:
                        break;
                }

            }
            // A null list leaves the collection empty and hides the section. An empty but non-null
            // list still gets the TotalPay row, so it is shown and counted.
            AreOtherEarningsVisible = OtherEarnings.Count > 0;
            if (AreOtherEarningsVisible)
                totalSections++;
            // Starts collapsed; the setter also loads the down chevron into
            // EarningsAccordionSource.
            AreEarningsDetailsVisible = false;
            #endregion
            #region Accruals
            Accruals = new ObservableCollection<PayDetailSummaryViewModel>();
            if (payDetail.Accruals != null)
            {
                // Sums accrued hours, treating null hours as 0; rates and amounts are not
                // included.
                decimal accrualsTotal = 0;
                foreach (var pa in payDetail.Accruals)
                {
                    Accruals.Add(new PayDetailSummaryViewModel(pa.Code, pa));
                    accrualsTotal += pa.Hours ?? 0;
                }
                // The hours label is appended with no separator. AccrualsDisplay stays null when
                // the model has no accruals list.
                AccrualsDisplay = DateTimeHelper.Get_enUS_FormattedNumberString(accrualsTotal) + ResourceHandler.GetControlValue("lblHrs");
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        // Accruals have no summary row, so only the header is added. Example: two
                        // accruals on iOS give 22 * 2 + 24 = 68.
                        AccrualsHeight = RowHeight_iOS * _accruals.Count + HeaderRowHeight_iOS;
                        break;
                    case Device.Android:
                        AccrualsHeight = RowHeight_Android * _accruals.Count + HeaderRowHeight_Android;
                        break;
                    default:
                        break;
                }
            }
            AreAccrualsVisible = Accruals.Count > 0;
            if (AreAccrualsVisible)
                totalSections++;
            AreAccrualsDetailsVisible = false;
            #endregion
            #region Deductions
            Deductions = new ObservableCollection<PayDetailDeductionViewModel>();
            if (payDetail.Deductions != null)
            {
                foreach (var pd in payDetail.Deductions)
                {
                    // Each entry becomes a row holding its Key and its Value formatted with the
                    // en-US number helper.
                    Deductions.Add(new PayDetailDeductionViewModel(pd.Key, DateTimeHelper.Get_enUS_FormattedNumberString(pd.Value)));
                }

                // The total row and DeductionsDisplay come from payDetail.TotalDeductionsAmount
                // rather than a sum of the rows, so they show whatever total the model carries.
                if (Deductions.Count > 0)
                {
                    var desc = ResourceHandler.GetPropertyValue("lblTotalDeductions");
                    Deductions.Add(new PayDetailDeductionViewModel(desc, DateTimeHelper.Get_enUS_FormattedNumberString(payDetail.TotalDeductionsAmount)));
                    DeductionsDisplay = DateTimeHelper.Get_enUS_FormattedNumberString(payDetail.TotalDeductionsAmount);
                }
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        // The count includes the total row. Example: two deductions plus the total
                        // on iOS give 22 * 3 + 24 + 24 = 114. A non-null but empty list still gets
                        // a height of 48 on iOS, though the section is hidden.
                        DeductionHeight = RowHeight_iOS * _deductions.Count + HeaderRowHeight_iOS + SummaryRowHeight_iOS;
                        break;
                    case Device.Android:
                        DeductionHeight = RowHeight_Android * _deductions.Count + HeaderRowHeight_Android + SummaryRowHeight_Android;
                        break;
                    default:
                        break;
                }
            }
            AreDeductionsVisible = Deductions.Count > 0;
            if (AreDeductionsVisible)
                totalSections++;
            AreDeductionsDetailsVisible = false;
            #endregion
            #region Taxes
            Taxes = new ObservableCollection<PayDetailDeductionViewModel>();
            if (payDetail.Taxes != null)
            {
                foreach (var pd in payDetail.Taxes)
                {
                    // Tax rows are built the same way as deduction rows, from each entry's Key and
                    // formatted Value.
                    Taxes.Add(new PayDetailDeductionViewModel(pd.Key, DateTimeHelper.Get_enUS_FormattedNumberString(pd.Value)));
                }

                // The total row and TaxesDisplay come from payDetail.TotalTaxesAmount, and are
                // only added when at least one tax row exists.
                if (Taxes.Count > 0)
                {
                    var desc = ResourceHandler.GetPropertyValue("lblTotalTaxes");
                    Taxes.Add(new PayDetailDeductionViewModel(desc, DateTimeHelper.Get_enUS_FormattedNumberString(payDetail.TotalTaxesAmount)));
                    TaxesDisplay = DateTimeHelper.Get_enUS_FormattedNumberString(payDetail.TotalTaxesAmount);
                }
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        // Same layout rule as deductions; for example, one tax plus the total on
                        // Android gives 26 * 2 + 28 + 28 = 108.
                        TaxesHeight = RowHeight_iOS * _taxes.Count + HeaderRowHeight_iOS + SummaryRowHeight_iOS;
                        break;
                    case Device.Android:
                        TaxesHeight = RowHeight_Android * _taxes.Count + HeaderRowHeight_Android + SummaryRowHeight_Android;
                        break;
                    default:
                        break;
                }
            }
            AreTaxesVisible = Taxes.Count > 0;
            if (AreTaxesVisible)
                totalSections++;
            AreTaxesDetailsVisible = false;
            #endregion
            #region PartialDeposits
            PartialDeposits = new ObservableCollection<PayDetailDeductionViewModel>();
            if (payDetail.PartialDeposits != null)
            {
                foreach (var pd in payDetail.PartialDeposits)
                {
                    PartialDeposits.Add(new PayDetailDeductionViewModel(pd.Key, DateTimeHelper.Get_enUS_FormattedNumberString(pd.Value)));
                    // partialsTotal accumulates only the raw deposit amounts here, before any
                    // label rows are added.
                    partialsTotal += pd.Value;
                }
                if (PartialDeposits.Any())
                {
                    if (payDetail.NetWages != null)
                    {
                        ResourceHandler.GetPropertyValue("lblNetWages");
                    }
                    // Net pay is added as its own row, and into the total, only when present. The
                    // take-home figure is therefore the partial deposits plus net pay. Example:
                    // partials of 100 and 50 with net pay 500 give 650.
                    if (payDetail.NetPay != null)
                    {
                        var descNetWages = ResourceHandler.GetPropertyValue("lblNetPay");
                        PartialDeposits.Add(new PayDetailDeductionViewModel(descNetWages, DateTimeHelper.Get_enUS_FormattedNumberString(payDetail.NetPay ?? decimal.Zero)));
                        partialsTotal += payDetail.NetPay ?? decimal.Zero;
                    }
                    TakeHomePayDisplay = DateTimeHelper.Get_enUS_FormattedNumberString(partialsTotal);
                    var amountDescription = ResourceHandler.GetPropertyValue("lblNetWages");
                    // The total row always comes last. In the example above that makes four rows,
                    // and an iOS height of 22 * 4 + 24 + 24 = 136.
                    PartialDeposits.Add(new PayDetailDeductionViewModel(amountDescription, DateTimeHelper.Get_enUS_FormattedNumberString(partialsTotal)));
                    switch (Device.RuntimePlatform)
                    {
                        case Device.iOS:
                            PartialDepositsHeight = RowHeight_iOS * _partialDeposits.Count + HeaderRowHeight_iOS + SummaryRowHeight_iOS;
                            break;
                        case Device.Android:
                            PartialDepositsHeight = RowHeight_Android * _partialDeposits.Count + HeaderRowHeight_Android + SummaryRowHeight_Android;
                            break;
                        default:
                            break;
                    }
                }
            }
            ArePartialDepositsVisible = true;
            // The section counts toward totalSections only when the model's list has entries,
            // which is the case where deposit rows were built.
            if (payDetail.PartialDeposits != null && PayDetailModel.PartialDeposits.Count > 0)
                totalSections++;
            // Must run after partialsTotal is summed, since the DepositsAccordionSource setter
            // tests that value when the chevron is assigned.
            ArePartialDepositsDetailsVisible = false;
            #endregion
            #region has no details
            // Without partial deposits the take-home figure is just net pay, with null shown as
            // zero.
            if (payDetail.PartialDeposits == null || PayDetailModel.PartialDeposits.Count == 0)
            {
                TakeHomePayDisplay = DateTimeHelper.Get_enUS_FormattedNumberString(payDetail.NetPay ?? decimal.Zero);
            }
            #endregion
        }
        #endregion
        #region Button Actions
        /// <summary>
        /// Checks all accordions.
        /// </summary>
        /// <param name="sectionOpened">If set to <c>true</c> section opened.</param>
        public void CheckAllAccordions(bool sectionOpened, int scrollValue)
        {
            // The caller reports the direction of each toggle. The counter is not clamped, so an
            // unmatched close can drop it below zero, and an extra open can push it past
            // totalSections.
            if (sectionOpened)
            {
                openSections++;
            }
            else
            {
                openSections--;
            }
            // The scroll request is sent on every toggle, with the string Paystub as sender.
            // Subscribers must register for sender type string and argument type int to receive
            // it.
            MessagingCenter.Send<string, int>("Paystub", "Scroll", scrollValue);
            // ExpandAll is sent when no section is open, and CollapseAll when the count reaches
            // totalSections; counts in between send nothing more. If totalSections is 0, this
            // branch wins at a count of 0, so CollapseAll is not sent then.
            if (openSections == 0)
            {
                MessagingCenter.Send<string>("Paystub", "ExpandAll");
            }
            else if (openSections == totalSections)
            {
                MessagingCenter.Send<string>("Paystub", "CollapseAll");
            }
        }
        #endregion
    }

}
