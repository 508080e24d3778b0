/*
 * Collects a nine-digit SSN across three entry boxes and sends it to a step-up challenge service
 * before a tax document PDF may be opened. Each box trims its text to its own length, and the
 * first two move focus onward once full. Submit joins the three parts, checks them, and calls the
 * service, whose integer reply selects success, retry or lockout. On success the modal closes, and
 * DownloadPDF fetches the file and pushes a viewer page. The busy indicator is hidden by whichever
 * branch finishes the work.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

using Xamarin.Forms;
using Newtonsoft.Json;

using BrideLor.Models;
using BrideLor.Services;
using BrideLor.Services.Factory;

namespace BrideLor
{
    public partial class SsnInputView : ContentPage
    {
        /// <summary>
        /// Digit counts for the three SSN parts, 3 + 2 + 4 = 9, which is the total length Submit
        /// requires.
        /// </summary>
        private const int _ssn1MaxCodeLength = 3;
        private const int _ssn2MaxCodeLength = 2;
        private const int _ssn3MaxCodeLength = 4;
        readonly IActivityIndicator _activityIndicator;
        INavigation _navigation;
        PayStubPdfViewModel _pdfViewModel;
        TaxDocumentModel _taxDocumentModel;

        /// <summary>
        /// The navigation is used both to close this page as a modal and to push the PDF viewer, so
        /// it must be the one that presented this page.
        /// </summary>
        public SsnInputView(INavigation navigation, PayStubPdfViewModel pdfViewModel, TaxDocumentModel taxDocumentModel)
        {
            InitializeComponent();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // LoadUIControls only wires handlers, so it can run before the fields below are set;
            // the handlers need those fields only once the user acts.
            LoadUIControls();
            _navigation = navigation;
            _pdfViewModel = pdfViewModel;
            _taxDocumentModel = taxDocumentModel;
        }

        void LoadUIControls()
        {
            lblVerification.Text = ResourceHandler.GetPropertyValue("lblVerification");
            lblVerificationMsg1.Text = ResourceHandler.GetPropertyValue("lblVerificationMsg1");
            lblVerificationMsg2.Text = ResourceHandler.GetPropertyValue("lblVerificationMsg2");
            lblSSN.Text = ResourceHandler.GetPropertyValue("lblSSN");

            btnSubmit.Text = ResourceHandler.GetPropertyValue("Submit");
            btnSubmit.Style = DeviceStyles.GetStyle_BlueButton();

            btnCancel.Text = ResourceHandler.GetPropertyValue("lblNoThanks");
            btnCancel.Style = DeviceStyles.GetStyle_MFAPromptLabel(true);

            // Text handlers cap each part's length and advance focus, so the user can type the
            // nine digits without tapping between boxes.
            entrySSN1.TextChanged += OnSSN1CodeTextChanged;
            entrySSN2.TextChanged += OnSSN2CodeTextChanged;
            entrySSN3.TextChanged += OnSSN3CodeTextChanged;

            // The keyboard's done key in any box submits the same way as the button.
            entrySSN1.Completed += Submit;
            entrySSN2.Completed += Submit;
            entrySSN3.Completed += Submit;

            btnSubmit.Clicked += Submit;

            // Cancel is a styled label rather than a button, so a tap recognizer gives it a click.
            var tapCancel = new TapGestureRecognizer();
            tapCancel.Tapped += Cancel;
            btnCancel.GestureRecognizers.Add(tapCancel);

            // Other platforms keep the spacing and heights set in the XAML.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    ButtonContainer.Spacing = 10;
                    btnSubmit.HeightRequest = 42;
                    btnCancel.HeightRequest = 42;
                    break;
                case Device.Android:
                    ButtonContainer.Spacing = 5;
                    btnSubmit.HeightRequest = 48;
                    btnCancel.HeightRequest = 48;
                    break;
            }
        }

        /// <summary>
        /// Typing "1234" here gives TruncateText a 4-character string, which returns "123"; length
        /// 3 then matches, so focus jumps to the second box.
        /// </summary>
        void OnSSN1CodeTextChanged(object sender, EventArgs e)
        {
            Entry entry = sender as Entry;
            String val = entry.Text; //get Entry text
            // Assigning the trimmed text raises TextChanged again, but the second pass finds
            // nothing to trim.
            entry.Text = TruncateText(val, _ssn1MaxCodeLength); //update Entry text

            if (entry.Text.Length == _ssn1MaxCodeLength)
            {
                entrySSN2.Focus();
            }
        }

        void OnSSN2CodeTextChanged(object sender, EventArgs e)
        {
            Entry entry = sender as Entry;
            String val = entry.Text; //get Entry text
            entry.Text = TruncateText(val, _ssn2MaxCodeLength); //update Entry text

            if (entry.Text.Length == _ssn2MaxCodeLength)
            {
                entrySSN3.Focus();
            }
        }

        /// <summary>
        /// Last box: only trims to four digits, since there is no next box to focus.
        /// </summary>
        static void OnSSN3CodeTextChanged(object sender, EventArgs e)
        {
            Entry entry = sender as Entry;
            String val = entry.Text; //get Entry text
            entry.Text = TruncateText(val, _ssn3MaxCodeLength); //update Entry text
        }

        /// <summary>
        /// Runs only with a valid session and a reachable network; without a session it does
        /// nothing at all.
        /// </summary>
        async void Submit(object sender, EventArgs e)
        {
            if (Util.Instance.HasValidSession())
            {
                if (BrideLorMainApp.IsNetworkReachable)
                {
                    // String concatenation treats a null part as empty, so "123" + null + "4567"
                    // yields a 7-character value, which goes to the invalid-SSN alert below.
                    var ssn = entrySSN1.Text + entrySSN2.Text + entrySSN3.Text;

                    // The all-nines value is the one Cancel writes into the boxes, and it is not
                    // sent; being 9 long, it also fails the else-if, so no alert appears.
                    if (!string.IsNullOrWhiteSpace(ssn) && ssn != "999999999" && ssn.Length == 9)
                    {
                        // The indicator is shown on the main thread, because the service call
                        // below awaits off the UI work.
                        Device.BeginInvokeOnMainThread(() =>
                       {
                           _activityIndicator?.ShowActivityIndicator();
                       });

                        try
                        {
                            IStepupAuthService stepupAuthService = ServiceFactory.CreateStepupAuthService();
                            var stepupChallengeModel = new StepupChallengeModel(ssn);
                            var stepupChallengeResult = await stepupAuthService.VerifyChallenge(stepupChallengeModel);

                            if (stepupChallengeResult.StatusCode == System.Net.HttpStatusCode.OK)
                            {
                                // A 200 response body holds a bare JSON integer that chooses the
                                // outcome; any value other than 1, 2 or 3 matches no case.
                                var resultMessage = JsonConvert.DeserializeObject<int>(await stepupChallengeResult.Content.ReadAsStringAsync());

                                switch (resultMessage)
                                {
                                    //Success
                                    case 1:
                                        // The modal is closed before the download, so the viewer
                                        // is pushed onto the underlying navigation stack;
                                        // DownloadPDF hides the indicator.
                                        await _navigation.PopModalAsync();
                                        await DownloadPDF(_taxDocumentModel);
                                        break;
                                    //Invalid SSN verification
                                    case 2:
                                        var decision = await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitleSSNError"),
                                                                          ResourceHandler.GetPropertyValue("AlertUnableToVerify"),
                                                                          ResourceHandler.GetPropertyValue("AlertYes"),
                                                                          ResourceHandler.GetPropertyValue("AlertNo"));

                                        // The third DisplayAlert argument is the accept button, so
                                        // a true result means the user chose to retry.
                                        if (!decision)
                                        {
                                            await _navigation.PopModalAsync();
                                        }
                                        else
                                        {
                                            // Clearing the boxes and restoring the masked
                                            // placeholders lets the user enter the SSN again on
                                            // the same page.
                                            entrySSN1.Text = string.Empty;
                                            entrySSN2.Text = string.Empty;
                                            entrySSN3.Text = string.Empty;
                                            entrySSN1.Placeholder = "***";
                                            entrySSN2.Placeholder = "**";
                                            entrySSN3.Placeholder = "****";
                                        }
                                        _activityIndicator?.HideActivityIndicator();
                                        break;
                                    //Lockout
                                    case 3:
                                        await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitleSSNError"), ResourceHandler.GetPropertyValue("AlertTaxDocumentsAccountLocked"), ResourceHandler.GetPropertyValue("AlertOk"));
                                        _activityIndicator?.HideActivityIndicator();
                                        // After the lockout alert is dismissed, the whole app
                                        // session is ended.
                                        Util.Instance.LogoutApp((Page)this);
                                        break;
                                }
                            }
                            else
                            {
                                HandleError();
                            }
                        }
                        catch (AppNetworkError networkError)
                        {
                            Logger.ReportException(networkError);
                            _activityIndicator?.HideActivityIndicator();
                            AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                        }
                        catch (Exception ex)
                        {
                            Logger.ReportException(ex);
                            HandleError();
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(ssn) || ssn.Length < 9)
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("AlertTitleSSNError", "AlertInvalidSSN", "AlertOk");
                    }
                }
                else
                {
                    BrideLorMainApp.DisplayNetworkError();
                }
            }
        }

        /// <summary>
        /// Shared failure path for a non-200 response and for unexpected exceptions: hides the
        /// indicator and shows the verify-error alert on the main thread.
        /// </summary>
        void HandleError()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "TaxDocumentsVerifyChallengeError", "AlertOk");
                });
            }
            catch (Exception error)
            {
                Logger.ReportException(error);
                _activityIndicator?.HideActivityIndicator();
            }
        }

        /// <summary>
        /// Returns str unchanged when it is at most length long; otherwise it returns the first
        /// length characters.
        /// </summary>
        static string TruncateText(String str, int length)
        {
            if (str.Length > length)
            {
                str = str.Substring(0, length);
            }
            return str;
        }

        /// <summary>
        /// The page is popped first; writing nines then raises the text handlers, whose joined
        /// value Submit declines to send.
        /// </summary>
        private async void Cancel(object sender, EventArgs e)
        {
            await _navigation.PopModalAsync();
            entrySSN1.Text = "999";
            entrySSN2.Text = "99";
            entrySSN3.Text = "9999";
        }

        /// <summary>
        /// Points the view model at the document's download URL, then awaits the download, which
        /// yields a local file path.
        /// </summary>
        private async Task DownloadPDF(TaxDocumentModel args)
        {
            try
            {
                var taxDocumentModel = args;
                _pdfViewModel.PdfUrl = taxDocumentModel.DownloadUrl;
                var filePath = await _pdfViewModel.DownloadPaystubPDF();
                // A null or empty path means nothing was saved, and it gets the same alert as a
                // thrown exception.
                if (!String.IsNullOrEmpty(filePath))
                {
                    var docViewer = new DocumentPdfView(filePath);
                    // The viewer is pushed without animation, and the indicator is hidden only
                    // after the push has finished.
                    await _navigation.PushAsync(docViewer, false);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _activityIndicator?.HideActivityIndicator();
                    });
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _activityIndicator?.HideActivityIndicator();
                    });
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "NoTaxDocumentPdf", "AlertOk");
                }
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "NoTaxDocumentPdf", "AlertOk");
            }
        }
    }
}
