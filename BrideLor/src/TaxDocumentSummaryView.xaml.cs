/*
 * A Xamarin.Forms page lists tax documents. When a row is tapped with a valid session and the tap
 * lock acquired, it asks the step-up auth service whether to challenge the user. A "true" answer
 * opens a modal SSN entry page, which is given the shared PDF view model and the item. Any other
 * OK answer downloads the PDF and pushes a viewer page. AppConstants.SubView is true only between
 * OnAppearing and OnDisappearing.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using Refit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.Services;
using FFImageLoading.Svg.Forms;
using BrideLor.Services.Factory;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TaxDocumentSummaryView : ContentPage, ITapLock
	{
		/// <summary>
		/// One instance is created per page, passed to SsnInputView and reused by DownloadPDF,
		/// which overwrites PdfUrl on each tap.
		/// </summary>
		private PayStubPdfViewModel _pdfViewModel;
		private readonly IActivityIndicator _activityIndicator;

		public TapLockVars TapLockVars { get; set; }

		public TaxDocumentSummaryView()
		{
			InitializeComponent();

			_activityIndicator = DependencyService.Get<IActivityIndicator>();

			AppConstants.SubView = false;
			// The iOS title is built from StyleId and BindingContext as they stand before the
			// reassignment below.
			LoadUIControls();

			_pdfViewModel = new PayStubPdfViewModel();

			var context = BindingContext as TaxDocumentSummaryViewModel;
			BindingContext = context;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			AppConstants.SubView = true;

			// Clearing the selection leaves no row highlighted when the user returns from a pushed
			// or modal page.
			if (TaxDocumentList != null && TaxDocumentList.SelectedItem != null)
			{
				TaxDocumentList.ClearValue(ListView.SelectedItemProperty);
			}
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			AppConstants.SubView = false;
		}

		private void LoadUIControls()
		{
			if (Device.RuntimePlatform == "iOS")
			{
				Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
			}
		}

		public async void TaxDocumentListItemTapped(object sender, ItemTappedEventArgs args)
		{
			// Taps without a valid session, or while the tap lock is held, do nothing and show no
			// spinner.
			if (Util.Instance.HasValidSession() && this.AcquireTapLock())
			{
				Device.BeginInvokeOnMainThread(() => { _activityIndicator?.ShowActivityIndicator(); });
				await ShowTaxDocumentPDF(sender, args);
			}
		}

		private async Task ShowTaxDocumentPDF(object sender, ItemTappedEventArgs args)
		{
			try
			{
				var item = (TaxDocumentModel)args.Item;

				var shouldChallenge = await ServiceFactory.CreateStepupAuthService().ShouldChallenge();

				if (shouldChallenge.StatusCode == System.Net.HttpStatusCode.OK)
				{
					var result = await shouldChallenge.Content.ReadAsStringAsync();
					// The body must equal "true" exactly, so "True" or a quoted JSON string falls
					// through to a direct download.
					if (bool.TrueString.ToLowerInvariant().Equals(result))
					{
						// The spinner is hidden before the SSN page opens. The finally block hides
						// it again harmlessly.
						Device.BeginInvokeOnMainThread(() => { _activityIndicator?.HideActivityIndicator(); });
						await Navigation.PushModalAsync(new CustomNavigationPage(new SsnInputView(Navigation, _pdfViewModel, item), true));
					}
					else
					{
						await DownloadPDF(item);
					}
				}
				else
				{
					// A non-OK status shows the challenge error instead of attempting a download.
					HandleError();
				}
			}
			catch (AppNetworkError ane)
			{
				// Network errors get a connection alert. ApiException and all other exceptions get
				// the no-PDF alert.
				TaxDocumentList.ClearValue(ListView.SelectedItemProperty);
				Logger.ReportException(ane);
				AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
			}
			catch (ApiException ex)
			{
				TaxDocumentList.ClearValue(ListView.SelectedItemProperty);
				Logger.ReportException(ex);
				AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "NoTaxDocumentPdf", "AlertOk");
			}
			catch (Exception e)
			{
				TaxDocumentList.ClearValue(ListView.SelectedItemProperty);
				Logger.ReportException(e);
				AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "NoTaxDocumentPdf", "AlertOk");
			}
			finally
			{
				// Because this sits in finally, the event is logged for every attempt, including
				// failures and challenged taps.
				Logger.TrackEvent("User Accessed Tax Document");
				Device.BeginInvokeOnMainThread(() => { _activityIndicator?.HideActivityIndicator(); });
			}
		}

		/// <summary>
		/// Hiding and alerting are marshalled to the main thread. The catch covers only failures
		/// while scheduling that work.
		/// </summary>
		private void HandleError()
		{
			try
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					_activityIndicator?.HideActivityIndicator();
					AlertsHelper.DisplayAlertWithDictionaryData("Error", "TaxDocumentsShouldChallengeError", "AlertOk");
				});
			}
			catch (Exception e)
			{
				Logger.ReportException(e);
				_activityIndicator?.HideActivityIndicator();
			}
		}

		private async Task DownloadPDF(TaxDocumentModel args)
		{
			try
			{
				var args2 = args;
				_pdfViewModel.PdfUrl = args2.DownloadUrl;
				var filePath = await _pdfViewModel.DownloadPaystubPDF();
				// A null or empty path counts as a failed download and gets the same alert as an
				// exception.
				if (!string.IsNullOrEmpty(filePath))
				{
					var documentPdfView = new DocumentPdfView(filePath);
					// The viewer is pushed without animation, and the spinner is hidden only after
					// the push completes.
					await Navigation.PushAsync(documentPdfView, false);
					Device.BeginInvokeOnMainThread(() =>
					{
						_activityIndicator?.HideActivityIndicator();
					});
				}
				else
				{
					TaxDocumentList.ClearValue(ListView.SelectedItemProperty);
					Device.BeginInvokeOnMainThread(() => { _activityIndicator?.HideActivityIndicator(); });
					AlertsHelper.DisplayAlertWithDictionaryData("Error", "NoTaxDocumentPdf", "AlertOk");
				}
			}
			catch (Exception e)
			{
				TaxDocumentList.ClearValue(ListView.SelectedItemProperty);
				Logger.ReportException(e);
				Device.BeginInvokeOnMainThread(() => { _activityIndicator?.HideActivityIndicator(); });
				AlertsHelper.DisplayAlertWithDictionaryData("Error", "NoTaxDocumentPdf", "AlertOk");
			}
		}
	}
}
