/*
 * Builds the pay-details screen for one selected pay stub. The constructor finds the stub's
 * position in Util.Instance.AllPaystubs and starts LoadPaystubDetails. That method fetches the
 * stub's detail and its year-to-date rollup, wraps each in a PayDetailsViewModel, and draws a
 * donut chart. It then fills the page's "paystubDetailsContainer" with two PayDetailsView
 * children: this stub at index 0 and year-to-date at index 1, hidden. TabChangedCommand, created
 * only after a successful load, swaps those two children and redraws chart and title. The
 * expandedView setter pushes its flag into both models through SetViewType.
 */
using Microsoft.AppCenter.Analytics;
using OxyPlot;
using OxyPlot.Series;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.Services;
using BrideLor.Services.Factory;
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Auth;
using Xamarin.Forms;

namespace BrideLor.ViewModels.PayDetails
{
    public class PayDetailsContainerViewModel : ViewModelBase
    {
        /// <summary>
        /// The page whose named elements and toolbar this view model changes directly; the PDF
        /// toolbar code casts it to PayDetailsContainerView.
        /// </summary>
        private readonly Page _page;
        /// <summary>
        /// Supplies the pay-period dates for both chart titles and the Id used to find the stub's
        /// index.
        /// </summary>
        private readonly PreviousPayStubModel _selectedPayStub;
        private readonly IActivityIndicator _activityIndicator;

        /// <summary>
        /// Both models stay null until a load gets non-null detail and rollup results; the
        /// expandedView setter checks for that.
        /// </summary>
        private PayDetailsViewModel _selectedPayDetails;
        private PayDetailsViewModel _ytdCompensation;
        private ImageSource _thispaystubImage;
        private ImageSource _yearToDateImage;
        private PlotModel _donutChart;
        private string _chartTitle;
        private int _paystubIndex;
        private string _errorText;
        /// <summary>
        /// Starts false, so the first load shows every details section collapsed.
        /// </summary>
        private bool _expandedView;

        public PayDetailsContainerViewModel(Page page, PreviousPayStubModel selectedPayStub)
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            _page = page;
            _selectedPayStub = selectedPayStub;
            // First() throws InvalidOperationException when no stub in AllPaystubs has the same
            // Id; the constructor does not catch it.
            var _currentPayStub = Util.Instance.AllPaystubs.Where(p => p.Id == _selectedPayStub.Id).First();
            _paystubIndex = Util.Instance.AllPaystubs.IndexOf(_currentPayStub);

            // LoadPaystubDetails is async void, so the constructor returns before the network
            // calls finish; that method catches its own exceptions.
            LoadPaystubDetails(_selectedPayStub);
        }

        public PayDetailsViewModel SelectedPayDetails => _selectedPayDetails;
        public ImageSource ThisPaystubImage
        {
            get => _thispaystubImage;
            set
            {
                _thispaystubImage = value;
                OnPropertyChanged(nameof(ThisPaystubImage));
            }
        }

        public ImageSource YearToDateImage
        {
            get => _yearToDateImage;
            set
            {
                _yearToDateImage = value;
                OnPropertyChanged(nameof(YearToDateImage));
            }
        }
        
        public string PdfUrl { get; set; }
        /// <summary>
        /// Stays null until LoadPaystubDetails succeeds, because it is assigned only there.
        /// </summary>
        public ICommand TabChangedCommand { get; protected set; }

		public PlotModel DonutChart
		{
            get => _donutChart;
            set
            {
                _donutChart = value;
                OnPropertyChanged(nameof(DonutChart));
            }
		}

		/// <summary>
		/// Builds a new PlotModel on each call, holding one donut series. Slices are added only for
		/// positive amounts, in this order: deductions, taxes, net wages. For example, deductions
		/// of 120, no taxes and net wages of 880 give two slices sized 12% and 88%. In the outside
		/// label, OxyPlot passes the slice value as {0} and its label as {1}, so each label shows
		/// the name, then a dollar amount with group separators.
		/// </summary>
		public PlotModel DrawDonutChart(PayDetailsViewModel _payDetails)
		{
			PlotModel donutChart = new PlotModel();
			MultiLineLabelPieSeries pieChart = new MultiLineLabelPieSeries()
			{
				StrokeThickness = 2.0,
				AngleSpan = 360,
				StartAngle = 60,
				Diameter = 0.75,
				InnerDiameter = 0.3,
                OutsideLabelFormat = "{1} \r\n ${0:N}",
			};

            // Narrow screens get a smaller ring so the outside labels still fit.
            if (BrideLorMainApp.ScreenWidth < AppConstants.SmallDeviceWidthThreshhold)
            {
                pieChart.Diameter = 0.65;
                pieChart.InnerDiameter = 0.25;
            }

            // An empty inside format draws no text inside the slices; values appear only in the
            // outside labels.
            pieChart.InsideLabelFormat = "";
			pieChart.TickRadialLength = 15;
			pieChart.TickHorizontalLength = 0;
			pieChart.TickDistance = 0;
			pieChart.TickLabelDistance = 15;
			pieChart.TextColor = OxyColor.FromRgb(48, 54, 64);
			pieChart.Font = DeviceStyles.GetDeviceFontFamily_Light();

			if (_payDetails.PayDetailModel.TotalDeductionsAmount > 0)
			{
				pieChart.Slices.Add(new PieSlice(ResourceHandler.GetControlValue("lblDeductions"), Convert.ToDouble(_payDetails.PayDetailModel.TotalDeductionsAmount))
				{
					IsExploded = true,
					Fill = OxyColor.FromRgb(240, 111, 31)
				});
			}

			if (_payDetails.PayDetailModel.TotalTaxesAmount > 0)
			{
				pieChart.Slices.Add(new PieSlice(ResourceHandler.GetControlValue("lblTaxes"), Convert.ToDouble(_payDetails.PayDetailModel.TotalTaxesAmount))
				{
					IsExploded = true,
					Fill = OxyColor.FromRgb(236, 18, 24)
				});
			}

			// A missing net-wages value counts as 0, so no net-wages slice is added.
			decimal _netWages = _payDetails.PayDetailModel.NetWages.HasValue ? _payDetails.PayDetailModel.NetWages.Value : 0;
			if (_netWages > 0)
			{
				pieChart.Slices.Add(new PieSlice(ResourceHandler.GetControlValue("lblNetWages"), Convert.ToDouble(_netWages))
				{
					IsExploded = true,
					Fill = OxyColor.FromRgb(5, 93, 148)
				});
			}

			donutChart.PlotMargins = new OxyThickness(0);
			donutChart.Series.Add(pieChart);
			return donutChart;
		}

		/// <summary>
		/// Each details flag follows _expandedView only when its section is visible. Sections that
		/// are not shown are forced to false. Partial deposits count as visible when partialsTotal
		/// is above zero. openSections becomes totalSections when expanded and 0 otherwise.
		/// </summary>
		public void SetViewType(PayDetailsViewModel payDetailsViewModel)
		{
			if (payDetailsViewModel.AreTaxesVisible)
			{ payDetailsViewModel.AreTaxesDetailsVisible = _expandedView; }
			else
			{ payDetailsViewModel.AreTaxesDetailsVisible = false; }

			if (payDetailsViewModel.AreOtherEarningsVisible)
			{ payDetailsViewModel.AreEarningsDetailsVisible = _expandedView; }
			else
			{ payDetailsViewModel.AreEarningsDetailsVisible = false; }

			if (payDetailsViewModel.AreDeductionsVisible)
			{ payDetailsViewModel.AreDeductionsDetailsVisible = _expandedView; }
			else
			{ payDetailsViewModel.AreDeductionsDetailsVisible = false; }

			if (payDetailsViewModel.partialsTotal > 0)
			{ payDetailsViewModel.ArePartialDepositsDetailsVisible = _expandedView; }
			else
			{ payDetailsViewModel.ArePartialDepositsDetailsVisible = false; }

			if (payDetailsViewModel.AreAccrualsVisible)
			{ payDetailsViewModel.AreAccrualsDetailsVisible = _expandedView; }
			else
			{ payDetailsViewModel.AreAccrualsDetailsVisible = false; }

			if (_expandedView) { payDetailsViewModel.openSections = payDetailsViewModel.totalSections; }
			else { payDetailsViewModel.openSections = 0; }
		}

		/// <summary>
		/// Write-only flag. Each loaded model with at least one section gets it at once. Before a
		/// load it is only stored, and LoadPaystubDetails applies it to the current-stub model
		/// alone.
		/// </summary>
		public bool expandedView
		{
			set
			{
				_expandedView = value;
				if (_selectedPayDetails != null && _selectedPayDetails.totalSections > 0)
				{ SetViewType(_selectedPayDetails); }
				if (_ytdCompensation != null && _ytdCompensation.totalSections > 0)
				{ SetViewType(_ytdCompensation); }
			}
		}

		public string ChartTitle
        {
            get => _chartTitle;
            set
			{
                _chartTitle = value;
                OnPropertyChanged(nameof(ChartTitle));
            }
        }

        /// <summary>
        /// Starts at the index found in the constructor.
        /// </summary>
        public int SelectedPaystubIndex
        {
            get => _paystubIndex;
            set
            {
                _paystubIndex = value;
                OnPropertyChanged(nameof(SelectedPaystubIndex));
            }
        }

        /// <summary>
        /// Shows the busy indicator on the main thread and sets the title from the stored stub's
        /// period dates in the app language. A missing date leaves its side of the "from - to"
        /// title empty. It then awaits the stub detail and the YTD rollup one after the other.
        /// </summary>
        public async void LoadPaystubDetails(PreviousPayStubModel selectedPaystub)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() => _activityIndicator?.ShowActivityIndicator());

                ChartTitle = string.Format("{0} - {1}", _selectedPayStub.FromPayPeriod?.ToString("MMM dd, yyyy", new System.Globalization.CultureInfo(BrideLorMainApp.Language)),
                    _selectedPayStub.ToPayPeriod?.ToString("MMM dd, yyyy", new System.Globalization.CultureInfo(BrideLorMainApp.Language)));

                var payDetailApi = ServiceFactory.CreateCompensationHistoryService();
                var ytdRollupApi = ServiceFactory.CreateYtdCompensationService();

                // A stub with no Id is requested as Id 0; the YTD call needs EmployeeUid and
                // CheckDate to have values and passes the check date as an en-US date string.
                var payDetail = await payDetailApi.GetHistoryStubDetails(Util.Instance.SelectedClient.ClientId.ToString(), Util.Instance.SelectedClient.EmployeeUid.ToString(), selectedPaystub.Id.GetValueOrDefault().ToString());
                var ytdRollup = await ytdRollupApi.GetYearToDateHistory(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value, DateTimeHelper.Get_enUS_DateString(selectedPaystub.CheckDate.Value.Date));

				// The PDF is requested only with view-check-stub permission and a check type that
				// equals "Regular" exactly, case included. Failures are logged and swallowed, so
				// PdfUrl keeps its earlier value and the rest of the load continues.
				if (Util.Instance.AccessPermissions.HasViewCheckStub && selectedPaystub.CheckType != null
					&& selectedPaystub.CheckType.Equals("Regular"))
				{
					try
					{
						var payStubDoc = await payDetailApi.GetPayStubDocument(Util.Instance.SelectedClient.ClientId.ToString(), Util.Instance.SelectedClient.EmployeeUid.Value.ToString(), DateTimeHelper.Get_enUS_DateString(selectedPaystub.CheckDate.Value.Date), DateTimeHelper.Get_enUS_DateString(selectedPaystub.ProcessDate.Value.Date));
						PdfUrl = payStubDoc.DownloadUrl;
					}
					catch (Exception ex)
					{
						Logger.ReportException(ex);
					}
				}
				// Net pay and check date are taken from the list entry, replacing what the detail
				// call returned.
				payDetail.NetPay = selectedPaystub.NetAmount.Value;
                payDetail.CheckDate = selectedPaystub.CheckDate;
                if (payDetail != null && ytdRollup != null)
                {
                    _selectedPayDetails = new PayDetailsViewModel(payDetail);
                    _ytdCompensation = new PayDetailsViewModel(ytdRollup);

					// The chart opens on the current stub, matching the tab that is visible first.
					DonutChart = DrawDonutChart(_selectedPayDetails);

					// Child order matters: TabChangedCommand toggles Children[0] as this stub and
					// Children[1] as year-to-date.
					var thisPaystubView = new PayDetailsView(_selectedPayDetails)
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Fill,
                        IsVisible = true,
                        IsYearToDate = false
                    };

                    var ytdPaystubView = new PayDetailsView(_ytdCompensation)
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Fill,
                        IsVisible = false,
                        IsYearToDate = true
                    };

                    // Only the current-stub model gets the view type here; the YTD model gets it
                    // the next time expandedView is set.
                    SetViewType(_selectedPayDetails);

                    var paystubDetailsContainer = _page.FindByName<StackLayout>("paystubDetailsContainer");

                    // Remove existing child controls
                    for (int i = paystubDetailsContainer.Children.Count() - 1; i >= 0; i--)
                    {
                        // Removing from the last index down keeps the remaining indices valid
                        // while the loop runs.
                        paystubDetailsContainer.Children.Remove(paystubDetailsContainer.Children[i]);
                    }

                    // Add the new views to the stack layout
                    paystubDetailsContainer.Children.Add(thisPaystubView);
                    paystubDetailsContainer.Children.Add(ytdPaystubView);

                    // The handler closes over this load's container and models. Parameters other
                    // than "tbThisPaystub" and "tbYearToDate" do nothing.
                    TabChangedCommand = new Command(param =>
                    {
                        switch (param as string)
                        {
                            case "tbThisPaystub":
                                DonutChart = DrawDonutChart(_selectedPayDetails);
								ChartTitle = string.Format("{0} - {1}", _selectedPayStub.FromPayPeriod?.ToString("MMM dd, yyyy", new System.Globalization.CultureInfo(BrideLorMainApp.Language)),
									_selectedPayStub.ToPayPeriod?.ToString("MMM dd, yyyy", new System.Globalization.CultureInfo(BrideLorMainApp.Language)));

                                paystubDetailsContainer.Children[0].IsVisible = true;
                                paystubDetailsContainer.Children[1].IsVisible = false;
                                break;

                            case "tbYearToDate":
								Logger.TrackEvent("User Viewed YTD Details");
								DonutChart = DrawDonutChart(_ytdCompensation);
								// The YTD range ends on ToPayPeriod, or on FromPayPeriod when
								// ToPayPeriod is empty, and starts on January 1 of that end date's
								// year. For example, a period ending in year Y gives the title
								// "Jan 01, Y - <end date>".
								var endDate = _selectedPayStub.ToPayPeriod.HasValue ? _selectedPayStub.ToPayPeriod.GetValueOrDefault() : _selectedPayStub.FromPayPeriod.Value;
								var startDate = new DateTime(endDate.Year, 1, 1);
								ChartTitle = string.Format("{0} - {1}", startDate.ToString("MMM dd, yyyy", new System.Globalization.CultureInfo(BrideLorMainApp.Language)),
									endDate.ToString("MMM dd, yyyy", new System.Globalization.CultureInfo(BrideLorMainApp.Language)));

								paystubDetailsContainer.Children[0].IsVisible = false;
                                paystubDetailsContainer.Children[1].IsVisible = true;

                                break;
                        }
                    });

                    // The Count check adds the "View PDF" item and its Clicked handler only once,
                    // even when a load runs again. The URL on the page's PdfViewModel is refreshed
                    // on every load that has one. Without a URL or permission, the first toolbar
                    // item is removed.
                    if (Util.Instance.AccessPermissions.HasViewCheckStub && !string.IsNullOrWhiteSpace(PdfUrl))
                    {
                        if (_page.ToolbarItems.Count() == 0)
                        {
                            _page.ToolbarItems.Add(new ToolbarItem() { Text = "View PDF", IconImageSource = "icon_pdf.png" });
                            _page.ToolbarItems[0].Clicked += ((PayDetailsContainerView)_page).ShowPdfView;
                        }

                        ((PayDetailsContainerView)_page).PdfViewModel.PdfUrl = PdfUrl;
                    }
                    else if (_page.ToolbarItems.Count() > 0)
                    {
                        _page.ToolbarItems.Remove(_page.ToolbarItems[0]);
                    }

                    // These labels appear only once both result sets have loaded.
                    _page.FindByName<Label>("lblShowYTD").IsVisible = true;
                    _page.FindByName<Label>("lblExpandAll").IsVisible = true;
                }
                else
                {
				    Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
                }
			}
			catch (AppNetworkError appNetworkError)
			{
                Logger.ReportException(appNetworkError);
				_errorText = ResourceHandler.GetControlValue("NoConnectionMessage");

				_page.FindByName<StackLayout>("slError").IsVisible = true;
				_page.FindByName<ScrollView>("slPayDetailsMain").IsVisible = false;
			}
			catch (Exception ex)
			{
                Logger.ReportException(ex);
                _errorText = ResourceHandler.GetControlValue("CompensationErrorMessage");

                _page.FindByName<StackLayout>("slError").IsVisible = true;
                _page.FindByName<ScrollView>("slPayDetailsMain").IsVisible = false;
            }
			finally
			{
				// Runs after success too. It logs the view event and copies _errorText to the
				// refresh view. _errorText is assigned only in the catch blocks, so it stays null
				// unless a load has failed.
				Logger.TrackEvent("User Viewed Paystub Details");
                ((FeatureRefreshView)_page.FindByName("featureRefreshView")).ErrorText = _errorText;
                Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
            }
        }
    }
}
