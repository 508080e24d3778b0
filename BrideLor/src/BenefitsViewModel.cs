/*
 * Drives a benefits screen that switches between current and upcoming elections. The constructor
 * starts on the current view, builds the two switch commands, then calls LoadData, which
 * subscribes a nested BenefitsLoader to the benefits service observable. OnNext runs LoadBenefits,
 * which splits the summary by IsCurrentElection and formats each group through
 * CreateBenefitsCollection. It then caches the formatted lists that the commands later copy into
 * BenefitsListItems. OnError and synchronous failures go to HandleError, and setting
 * IsCurrentBenefits restyles both switch buttons as a side effect.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using BrideLor.Models.Benefits;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Xamarin.Forms;
using static BrideLor.Helpers.ImageResourceExtension;
using BrideLor.Services;
using System.Windows.Input;

namespace BrideLor
{
    public class BenefitsViewModel : ViewModelBase
    {
        /// <summary>
        /// Resolved from DependencyService in the constructor. This class only ever hides the
        /// indicator and never shows it.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;
        private ObservableCollection<BenefitsModel> _benefitListItems;
        private bool _hasBenefits;
        private string _totalDeductionAmount;
        private string _noRecordsText;
        private Color _currentBenefitsButtonTextColor;
        private Color _currentBenefitsButtonBackgroundColor;
        private Color _upcomingBenefitsButtonTextColor;
        private Color _upcomingBenefitsButtonBackgroundColor;
        private bool _isCurrentBenefits;
        private bool _hasBothCurrentAndUpcomingBenefits;
        private int _currentBenefitsButtonBorderWidth;
        private int _upcomingBenefitsButtonBorderWidth;
        private string _benefitsHeader;
        private string _titleText;
        private string _subTitleText;
        /// <summary>
        /// Raw totals copied from the last summary; the text that is actually displayed lives in
        /// TotalDeductionAmount.
        /// </summary>
        public double EmployeeTotalUpcomingDeductionAmount { get; set; }
        public double EmployeeTotalCurrentDeductionAmount { get; set; }
        /// <summary>
        /// These two start as lazy LINQ filters over the summary list. For each group that has
        /// items, LoadBenefits replaces the filter with the formatted ObservableCollection
        /// snapshot.
        /// </summary>
        private IEnumerable<BenefitsModel> _currentBenefits;
        private IEnumerable<BenefitsModel> _upcomingBenefits;
        private ImageSource _currentBenefitsImage;
        private ImageSource _upcomingBenefitsImage;
        /// <summary>
        /// Must exist before LoadData runs, because LoadData, LoadBenefits and HandleError write
        /// its flags without a null check.
        /// </summary>
        private RefreshObject _refreshObj;
        private bool _showAsterisk;
        private string _eoiPendingText;

        public ObservableCollection<BenefitsModel> BenefitsListItems
        {
            get => _benefitListItems;
            set
            {
                _benefitListItems = value;
                OnPropertyChanged(nameof(BenefitsListItems));
            }
        }

        public bool HasBenefits
        {
            get => _hasBenefits;
            set
            {
                _hasBenefits = value;
                OnPropertyChanged(nameof(HasBenefits));
            }
        }

        /// <summary>
        /// Dollar text of the total for the group formatted last in LoadBenefits, e.g. "$85.00". An
        /// asterisk is appended when a percentage contribution is present.
        /// </summary>
        public string TotalDeductionAmount
        {
            get => _totalDeductionAmount;
            set
            {
                _totalDeductionAmount = value;
                OnPropertyChanged(nameof(TotalDeductionAmount));
            }
        }

        public string NoRecordsText
        {
            get => _noRecordsText;
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged(nameof(NoRecordsText));
            }
        }

        public Color CurrentBenefitsButtonTextColor
        {
            get => _currentBenefitsButtonTextColor;
            set
            {
                _currentBenefitsButtonTextColor = value;
                OnPropertyChanged(nameof(CurrentBenefitsButtonTextColor));
            }
        }

        public Color CurrentBenefitsButtonBackgroundColor
        {
            get => _currentBenefitsButtonBackgroundColor;
            set
            {
                _currentBenefitsButtonBackgroundColor = value;
                OnPropertyChanged(nameof(CurrentBenefitsButtonBackgroundColor));
            }
        }

        public int CurrentBenefitsButtonBorderWidth
        {
            get => _currentBenefitsButtonBorderWidth;
            set
            {
                _currentBenefitsButtonBorderWidth = value;
                OnPropertyChanged(nameof(CurrentBenefitsButtonBorderWidth));
            }
        }

        public Color UpcomingBenefitsButtonTextColor
        {
            get => _upcomingBenefitsButtonTextColor;
            set
            {
                _upcomingBenefitsButtonTextColor = value;
                OnPropertyChanged(nameof(UpcomingBenefitsButtonTextColor));
            }
        }

        public Color UpcomingBenefitsButtonBackgroundColor
        {
            get => _upcomingBenefitsButtonBackgroundColor;
            set
            {
                _upcomingBenefitsButtonBackgroundColor = value;
                OnPropertyChanged(nameof(UpcomingBenefitsButtonBackgroundColor));
            }
        }

        public int UpcomingBenefitsButtonBorderWidth
        {
            get => _upcomingBenefitsButtonBorderWidth;
            set
            {
                _upcomingBenefitsButtonBorderWidth = value;
                OnPropertyChanged(nameof(UpcomingBenefitsButtonBorderWidth));
            }
        }

        /// <summary>
        /// Every assignment restyles both buttons, even if the value is unchanged. The selected
        /// button gets ColorWhite text on ColorBlue2 with border width 0, and the other button gets
        /// the reverse with border width 1.
        /// </summary>
        public bool IsCurrentBenefits
        {
            get => _isCurrentBenefits;
            set
            {
                _isCurrentBenefits = value;
                OnPropertyChanged(nameof(IsCurrentBenefits));

                if (_isCurrentBenefits)
                {
                    CurrentBenefitsButtonTextColor = AppConstants.ColorWhite;
                    CurrentBenefitsButtonBackgroundColor = AppConstants.ColorBlue2;
                    CurrentBenefitsButtonBorderWidth = 0;

                    UpcomingBenefitsButtonTextColor = AppConstants.ColorBlue2;
                    UpcomingBenefitsButtonBackgroundColor = AppConstants.ColorWhite;
                    UpcomingBenefitsButtonBorderWidth = 1;
                }
                else
                {
                    CurrentBenefitsButtonTextColor = AppConstants.ColorBlue2;
                    CurrentBenefitsButtonBackgroundColor = AppConstants.ColorWhite;
                    CurrentBenefitsButtonBorderWidth = 1;

                    UpcomingBenefitsButtonTextColor = AppConstants.ColorWhite;
                    UpcomingBenefitsButtonBackgroundColor = AppConstants.ColorBlue2;
                    UpcomingBenefitsButtonBorderWidth = 0;
                }
            }
        }

        public bool HasBothCurrentAndUpcomingBenefits
        {
            get => _hasBothCurrentAndUpcomingBenefits;
            set
            {
                _hasBothCurrentAndUpcomingBenefits = value;
                OnPropertyChanged(nameof(HasBothCurrentAndUpcomingBenefits));
            }
        }

        public string BenefitsHeader
        {
            get => _benefitsHeader;
            set
            {
                _benefitsHeader = value;
                OnPropertyChanged(nameof(BenefitsHeader));
            }
        }

        public string TitleText
        {
            get => _titleText;
            set
            {
                _titleText = value;
                OnPropertyChanged(nameof(TitleText));
            }
        }

        public string SubTitleText
        {
            get => _subTitleText;
            set
            {
                _subTitleText = value;
                OnPropertyChanged(nameof(SubTitleText));
            }
        }

        public ImageSource CurrentBenefitsImage
        {
            get => _currentBenefitsImage;
            set
            {
                _currentBenefitsImage = value;
                OnPropertyChanged(nameof(CurrentBenefitsImage));
            }
        }

        public ImageSource UpcomingBenefitsImage
        {
            get => _upcomingBenefitsImage;
            set
            {
                _upcomingBenefitsImage = value;
                OnPropertyChanged(nameof(UpcomingBenefitsImage));
            }
        }

        /// <summary>
        /// Set by CreateBenefitsCollection for the group it formatted last, and reset by the two
        /// switch commands.
        /// </summary>
        public bool ShowAsterisk
        {
            get => _showAsterisk;
            set
            {
                _showAsterisk = value;
                OnPropertyChanged(nameof(ShowAsterisk));
            }
        }

        public string EOIPendingText
        {
            get => _eoiPendingText;
            set
            {
                _eoiPendingText = value;
                OnPropertyChanged(nameof(EOIPendingText));
            }
        }

        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            private set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }

        public ICommand ShowCurrentBenefitsCommand { get; private set; }
        public ICommand ShowUpcomingBenefitsCommand { get; private set; }


        /// <summary>
        /// IsCurrentBenefits is set first so the button colours are valid before any data arrives.
        /// </summary>
        public BenefitsViewModel()
        {
            IsCurrentBenefits = true;
            CurrentBenefitsImage = GetImageSource("btn_benefits_current_selected");
            UpcomingBenefitsImage = GetImageSource("btn_benefits_upcoming");
            EOIPendingText = ResourceHandler.GetControlValue("EOIPending");

            // Rebuilds the list from the cached current group, a new collection each time, and
            // restores the current title and the total as the subtitle.
            ShowCurrentBenefitsCommand = new Command(() =>
            {
                IsCurrentBenefits = true;
                BenefitsHeader = ResourceHandler.GetControlValue("lblRecentBenefits");

                TitleText = ResourceHandler.GetControlValue("lblBenefitsTitle");
                SubTitleText = TotalDeductionAmount;

                BenefitsListItems = _currentBenefits == null ? null : new ObservableCollection<BenefitsModel>(_currentBenefits);

                CurrentBenefitsImage = GetImageSource("btn_benefits_current_selected");
                UpcomingBenefitsImage = GetImageSource("btn_benefits_upcoming");
                // Turns the asterisk back on when LoadBenefits marked the current total.
                if (SubTitleText.EndsWith("*"))
                {
                    ShowAsterisk = true;
                }

            });

            // Mirrors the current command. It blanks the title with a single space, shows the
            // upcoming-elections label as the subtitle, and always clears the asterisk.
            ShowUpcomingBenefitsCommand = new Command(() =>
            {
                IsCurrentBenefits = false;
                BenefitsHeader = ResourceHandler.GetControlValue("lblUpcomingBenefits");

                TitleText = " ";
                SubTitleText = ResourceHandler.GetControlValue("lblUpcomingElections");

                BenefitsListItems = _upcomingBenefits == null ? null : new ObservableCollection<BenefitsModel>(_upcomingBenefits);

                CurrentBenefitsImage = GetImageSource("btn_benefits_current");
                UpcomingBenefitsImage = GetImageSource("btn_benefits_upcoming_selected");

                ShowAsterisk = false;

            });

            // Created before LoadData because LoadData dereferences it immediately.
            RefreshObj = new RefreshObject
            {
                ErrorText = ResourceHandler.GetControlValue("lblBenefitsRefreshError")
            };

            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            // LoadBenefits posts its work to the main thread, so the two assignments below can run
            // before that work. They are then overwritten when it runs.
            LoadData();

            TitleText = ResourceHandler.GetControlValue("lblBenefitsTitle");
            SubTitleText = TotalDeductionAmount;
        }

        /// <summary>
        /// Shows the loading text and the no-records label, clears DataRefresh, then subscribes;
        /// results arrive through BenefitsLoader. Only exceptions thrown while building the request
        /// or subscribing reach the catch blocks. AppNetworkError additionally shows a connection
        /// alert, whereas errors delivered later through OnError reach HandleError without an
        /// alert.
        /// </summary>
        public void LoadData()
        {
            try
            {
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingBenefits");
                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = true;

                var clientId = Util.Instance.SelectedClient.ClientId;
                // If EmployeeUid has no value, Value throws InvalidOperationException. The general
                // catch then routes it to HandleError.
                var employeeUid = Util.Instance.SelectedClient.EmployeeUid.Value;
                var observable = ServiceFactory.CreateBenefitsService().GetBenefitsObservable(clientId, employeeUid);
                observable.Subscribe(new BenefitsLoader(this));
            }
            catch (AppNetworkError appError)
            {
                Logger.ReportException(appError);
                HandleError(appError);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                HandleError(ex);
            }
        }

        /// <summary>
        /// Everything runs inside Device.BeginInvokeOnMainThread because the bound properties
        /// change. Both flags are reset first, so a new summary never inherits the previous state.
        /// </summary>
        private void LoadBenefits(BenefitsSummary summary)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                HasBothCurrentAndUpcomingBenefits = false;
                HasBenefits = false;

                var benefits = summary.BenefitList.ToList();
                EmployeeTotalCurrentDeductionAmount = summary.EmployeeTotalCurrentDeductionAmount;
                EmployeeTotalUpcomingDeductionAmount = summary.EmployeeTotalUpcomingDeductionAmount;

                if (benefits.Count > 0)
                {
                    // Null entries are dropped. These queries are deferred and are re-run by Any
                    // and by CreateBenefitsCollection.
                    _currentBenefits = benefits.Where(e => e != null && e.IsCurrentElection);
                    _upcomingBenefits = benefits.Where(e => e != null && !e.IsCurrentElection);

                    var currentBenefitsExist =_currentBenefits != null ? _currentBenefits.Any() : false;
                    var upcomingBenefitsExist = _upcomingBenefits != null ? _upcomingBenefits.Any() : false;

                    HasBothCurrentAndUpcomingBenefits = currentBenefitsExist && upcomingBenefitsExist;
                    HasBenefits = currentBenefitsExist || upcomingBenefitsExist;

                    RefreshObj.IsNoRecordsTextVisible = false;
                    // Opens on the current view when any current election exists, otherwise on
                    // upcoming.
                    IsCurrentBenefits = currentBenefitsExist;

                    BenefitsHeader = IsCurrentBenefits ? ResourceHandler.GetControlValue("lblRecentBenefits")
                                                        : ResourceHandler.GetControlValue("lblUpcomingBenefits");

                    // Upcoming is formatted before current. When both groups exist,
                    // BenefitsListItems, TotalDeductionAmount and ShowAsterisk therefore end up
                    // describing the current group. Example: upcoming total 90 and current total
                    // 85 leave TotalDeductionAmount at "$85.00".
                    if (upcomingBenefitsExist)
                    {
                        CreateBenefitsCollection(_upcomingBenefits);
                        // BenefitsListItems was just assigned by CreateBenefitsCollection. Caching
                        // it keeps the formatted, waived-last order that the switch commands copy
                        // later.
                        _upcomingBenefits = BenefitsListItems;
                        // The n2 format uses the current culture, e.g. 1234.5 becomes "$1,234.50"
                        // with an en-US culture.
                        TotalDeductionAmount = $"${summary.EmployeeTotalUpcomingDeductionAmount:n2}";
                    }

                    if (currentBenefitsExist)
                    {
                        CreateBenefitsCollection(_currentBenefits);
                        _currentBenefits = BenefitsListItems;
                        TotalDeductionAmount = $"${summary.EmployeeTotalCurrentDeductionAmount:n2}";
                    }

                    // ShowAsterisk is true when any non-waived benefit of the last
                    // CreateBenefitsCollection call is a percentage contribution. When true, the
                    // total is marked, e.g. "$85.00*".
                    if (ShowAsterisk)
                    {
                        TotalDeductionAmount = $"{TotalDeductionAmount}*";
                    }

                    // With only upcoming elections, the subtitle shows the upcoming label and the
                    // computed total is not displayed.
                    SubTitleText = IsCurrentBenefits ? TotalDeductionAmount : ResourceHandler.GetControlValue("lblUpcomingElections");
                }
                else
                {
                    // An empty list leaves IsCurrentBenefits and the cached groups as they were
                    // before this summary. Only the texts, HasBenefits and the list are cleared.
                    SubTitleText = ResourceHandler.GetControlValue("NextShiftNotScheduled");
                    NoRecordsText = ResourceHandler.GetPropertyValue("BenefitsNotAvailable");
                    HasBenefits = false;
                    BenefitsListItems = null;
                }

                // The single space blanks the title in the upcoming view, as the upcoming command
                // does.
                TitleText = IsCurrentBenefits ? ResourceHandler.GetControlValue("lblBenefitsTitle") : " ";

                _activityIndicator.HideActivityIndicator();
            });
        }

        /// <summary>
        /// Formats the given group in place and publishes it through BenefitsListItems. Non-waived
        /// records come first in input order, followed by waived ones. Example: [A waived, B flat
        /// 20.5, C 5 percent] becomes B "($20.50)", C "(5%)", then A with the waived label, and
        /// ShowAsterisk ends true. ShowAsterisk is reset at the start, so it reflects only this
        /// group.
        /// </summary>
        private void CreateBenefitsCollection(IEnumerable<BenefitsModel> benefits)
        {
            var validBenefits = new List<BenefitsModel>();
            var orderedBenefits = new List<BenefitsModel>();
            ShowAsterisk = false;

            foreach (var benefit in benefits)
            {
                if (benefit != null)
                {
                    if (benefit.IsWaivedBenefit == false)
                    {
                        // Percentage display needs both a non-null EmployeePercent and a
                        // ContributionType containing "percentage" in any case. Otherwise the
                        // dollar amount is shown, with null treated as 0.
                        if (benefit.EmployeePercent != null && benefit.ContributionType.ToLower().Contains("percentage"))
                        {
                            benefit.FormattedEmployeeDeductionAmount = $"({benefit.EmployeePercent}%)";
                            ShowAsterisk = true;
                        }
                        else
                        {
                            benefit.FormattedEmployeeDeductionAmount = $"(${benefit.EmployeeDeductionAmount.GetValueOrDefault():n2})";
                        }

                        benefit.ChevronVisibility = true;

                        // Current elections hide the effective date. Upcoming ones show the "as
                        // of" label followed by the date in the current culture's short date
                        // format.
                        if (benefit.IsCurrentElection)
                        {
                            benefit.EffectiveDateVisibility = false;
                        }
                        else
                        {
                            benefit.FormattedEffectiveDate = $"{ResourceHandler.GetControlValue("lblAsOf")} {benefit.EffectiveDate.ToShortDateString()}";
                            benefit.EffectiveDateVisibility = true;
                        }

                        validBenefits.Add(benefit);
                    }
                    else if (benefit.IsWaivedBenefit)
                    {
                        // Overwrites the model's own PlanName, so the waived label replaces the
                        // plan name in every later copy of this record.
                        benefit.PlanName = ResourceHandler.GetPropertyValue("lblWaived");
                        orderedBenefits.Add(benefit);
                    }
                }
            }

            // Appending waived records after the paid ones keeps waived rows at the bottom of the
            // list.
            if (orderedBenefits != null && orderedBenefits.Count > 0)
            {
                validBenefits.AddRange(orderedBenefits);
            }

            BenefitsListItems = new ObservableCollection<BenefitsModel>(validBenefits);
        }

        /// <summary>
        /// Puts the screen into its error state: the benefits title and the no-shift subtitle, the
        /// indicator hidden on the main thread, no benefits, the no-records label hidden and
        /// DataRefresh set. If any of that throws, the exception is logged and the indicator is
        /// still hidden.
        /// </summary>
        private void HandleError(Exception error)
        {
            try
            {
                TitleText = ResourceHandler.GetControlValue("lblBenefitsTitle");
                SubTitleText = ResourceHandler.GetControlValue("NextShiftNotScheduled");

                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
                HasBenefits = false;
                RefreshObj.IsNoRecordsTextVisible = false;
                RefreshObj.DataRefresh = true;
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
            }
        }

        /// <summary>
        /// Bridges the benefits observable to the view model. Each OnNext rebuilds the screen from
        /// the full summary, OnError goes to HandleError, and completion changes nothing.
        /// </summary>
        private class BenefitsLoader : IObserver<BenefitsSummary>
        {
            private readonly BenefitsViewModel _benefitsViewModel;

            public BenefitsLoader(BenefitsViewModel benefitsViewModel)
                => _benefitsViewModel = benefitsViewModel ?? throw new ArgumentNullException(nameof(benefitsViewModel));
            public void OnCompleted() { }

            public void OnError(Exception error)
                => _benefitsViewModel.HandleError(error);

            public void OnNext(BenefitsSummary value)
                => _benefitsViewModel.LoadBenefits(value);
        }
    }
}
