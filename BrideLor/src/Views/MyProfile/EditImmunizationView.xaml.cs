/*
 * Edits one immunization or test record on a page bound to an EditImmunizationViewModel, and
 * attaches photos to it. The constructor subscribes to the view model's saved and deleted events;
 * each handler closes the page, shows a toast, logs, and broadcasts a refresh message. Attaching
 * runs from an action sheet to GetPermissions, which fills the two permission fields that the
 * caller then reads. It then goes to TakePicture or SelectPicture, through CheckFileSize, and into
 * AttachDocument, which hands the bytes to the view model. ShowDocument opens an attachment,
 * choosing an image viewer or a document view.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Plugin.Media;
using Plugin.Media.Abstractions;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.Models.Immunization;
using BrideLor.ViewModels.MyProfile;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.ViewModels;
using FFImageLoading;
using Xamarin.Essentials;

namespace BrideLor.Views.MyProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditImmunizationView : ContentPage, ITapLock
    {
        /// <summary>
        /// Created in the constructor and also set as BindingContext, so code-behind and bindings
        /// share the same view model instance.
        /// </summary>
        private EditImmunizationViewModel _vm;
        /// <summary>
        /// Set by GetPermissions and read right after it by AttachDocumentation_Tapped; only the
        /// camera branch refreshes this one.
        /// </summary>
        private DevicePermission _cameraPermission;
        private DevicePermission _photoPermission;
        public TapLockVars TapLockVars { get; set; }

        /// <summary>
        /// Upper size bound in bytes for an attached image; CheckFileSize rejects lengths at or
        /// above it, so 3,000,000 is refused and 2,999,999 passes.
        /// </summary>
        readonly long MAXFILESIZE = 3000000;
        /// <summary>
        /// These localized labels are both the action sheet's buttons and the values the returned
        /// choice is compared against, so both uses must stay the same strings.
        /// </summary>
        private readonly string TAKEPHOTO = ResourceHandler.GetControlValue("TakePhoto");
        private readonly string SELECTPHOTO = ResourceHandler.GetControlValue("SelectPhoto");

        public EditImmunizationView(PersonImmunization immunization, bool isEdit)
        {
            InitializeComponent();
            _vm = new EditImmunizationViewModel(immunization, isEdit);
            BindingContext = _vm;
            _vm.ImmunizationRecordSaved += ImmunizationRecordSaved;
            _vm.ImmunizationRecordDeleted += ImmunizationRecordDeleted;
            _vm.TestRecordSaved += TestRecordSaved;
            _vm.TestRecordDeleted += TestRecordDeleted;
            _vm.NavigateToDocument += ShowDocument;

            // On iOS the toolbar title is computed from StyleId and the view model;
            // ImmunizationTypeChanged repeats this because the title can depend on the selected
            // type.
            if (Device.RuntimePlatform == Device.iOS)
            {
                vwEditImmunizationOrTest.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
        }

        public void GoBack(object sender, EventArgs e)
        {
            OnBackButtonPressed();
        }

        /// <summary>
        /// When the picker already has focus, it is unfocused and then focused again, so a second
        /// tap still reopens it instead of doing nothing.
        /// </summary>
        private void ChangeFilterPickerFocus(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!pkrFilter.IsFocused)
                {
                    pkrFilter.Focus();
                }
                else
                {
                    pkrFilter.Unfocus();
                    pkrFilter.Focus();
                }
            });
        }

        /// <summary>
        /// Before focusing, the picker's Date is reset from the view model's date string, parsed
        /// with the app language's culture, so the picker opens on the stored value rather than its
        /// last position.
        /// </summary>
        private void ChangeDatePickerFocus(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!immDatePicker.IsFocused)
                {
                    immDatePicker.Date = Convert.ToDateTime(_vm.ImmunizationDate, new CultureInfo(BrideLorMainApp.Language));
                    immDatePicker.Focus();
                }
                else
                {
                    immDatePicker.Unfocus();
                    immDatePicker.Date = Convert.ToDateTime(_vm.ImmunizationDate, new CultureInfo(BrideLorMainApp.Language));
                    immDatePicker.Focus();
                }
            });
        }

        /// <summary>
        /// Same refocus pattern as ChangeDatePickerFocus, but it seeds the test result picker from
        /// the view model's TestDate.
        /// </summary>
        private void ChangeTestDatePickerFocus(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!testResultDatePicker.IsFocused)
                {
                    testResultDatePicker.Date = Convert.ToDateTime(_vm.TestDate, new CultureInfo(BrideLorMainApp.Language));
                    testResultDatePicker.Focus();
                }
                else
                {
                    testResultDatePicker.Unfocus();
                    testResultDatePicker.Date = Convert.ToDateTime(_vm.TestDate, new CultureInfo(BrideLorMainApp.Language));
                    testResultDatePicker.Focus();
                }
            });
        }

        private void ImmunizationTypeChanged(object sender, EventArgs args)
        {
            // Only an exact match with the string "COVID-19 Test" switches the page into test
            // result mode; any other type, or a null selection, clears it.
            _vm.IsTestResult = _vm.SelectedImmunizationType == "COVID-19 Test";
            if (Device.RuntimePlatform == Device.iOS)
            {
                vwEditImmunizationOrTest.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
            // Validation is re-run because switching between immunization and test mode changes
            // which fields the record needs.
            _vm.ValidateRecord();
        }

        /// <summary>
        /// Both pickers are written back whichever one fired. Each date is formatted as a
        /// current-culture short date and stored in both the selected and the record property.
        /// </summary>
        private void DateChanged(object sender, EventArgs args)
        {
            _vm.SelectedDate = _vm.ImmunizationDate = DateTimeHelper.Get_ShortDateStringInCurrentCulture(immDatePicker.Date);
            _vm.SelectedTestDate = _vm.TestDate = DateTimeHelper.Get_ShortDateStringInCurrentCulture(testResultDatePicker.Date);
        }

        /// <summary>
        /// Each of the four result handlers pops the page before toasting. It then sends
        /// "RefreshImmunizationRecords" from "EditImmunization" so any subscriber can reload the
        /// list.
        /// </summary>
        private async void ImmunizationRecordDeleted(object sender, EventArgs e)
        {
            await Navigation.PopAsync(true);
            AlertsHelper.ShowToast(ResourceHandler.GetControlValue("ImmunizationDeletedSuccess"), true, true);
            Logger.TrackEvent("Immunization Record deleted successfully");
            MessagingCenter.Send<string>("EditImmunization", "RefreshImmunizationRecords");
        }

        private async void ImmunizationRecordSaved(object sender, EventArgs e)
        {
            await Navigation.PopAsync(true);
            AlertsHelper.ShowToast(ResourceHandler.GetControlValue("ImmunizationSavedSuccess"), true, true);
            Logger.TrackEvent("Immunization Record saved successfully");
            MessagingCenter.Send<string>("EditImmunization", "RefreshImmunizationRecords");
        }

        private async void TestRecordDeleted(object sender, EventArgs e)
        {
            await Navigation.PopAsync(true);
            AlertsHelper.ShowToast(ResourceHandler.GetControlValue("TestResultDeletedSuccess"), true, true);
            Logger.TrackEvent("Test record deleted successfully");
            MessagingCenter.Send<string>("EditImmunization", "RefreshImmunizationRecords");
        }

        private async void TestRecordSaved(object sender, EventArgs e)
        {
            await Navigation.PopAsync(true);
            AlertsHelper.ShowToast(ResourceHandler.GetControlValue("TestResultSavedSuccess"), true, true);
            Logger.TrackEvent("Test record saved successfully");
            MessagingCenter.Send<string>("EditImmunization", "RefreshImmunizationRecords");
        }

        /// <summary>
        /// The tap lock, network and session checks all return early; only when every one passes
        /// does anything open. Image files go to MyImageView by URL and name, and everything else
        /// is wrapped in a file store Document.
        /// </summary>
        public async void ShowDocument(object sender, ImmunizationDocument doc)
        {
            if (!this.AcquireTapLock())
            {
                return;
            }

            if (!BrideLorMainApp.IsNetworkReachable)
            {
                BrideLorMainApp.DisplayNetworkError();
                return;
            }

            if (!Util.Instance.HasValidSession(false))
            {
                return;
            }

            if (doc.IsImageFile)
            {
                await Navigation.PushAsync(new MyImageView(doc.FileUrl, doc.FileName), false);
            }
            else
            {
                var document = new Document();
                var fileStoreDoc = new FileStoreDocument();
                fileStoreDoc.FileStoreDownloadUrl = doc.FileUrl;
                // The file id is the second-to-last path segment: "a/b/ID/name.pdf" splits into
                // four parts, so index 2 gives "ID". With two or fewer parts the id is left unset.
                string[] urlComponents = doc.FileUrl.Split('/');
                if (urlComponents.Length > 2)
                    fileStoreDoc.FileStoreFileId = urlComponents[urlComponents.Length - 2];
                document.FileStoreDocument = fileStoreDoc;
                document.FileName = doc.FileName;
                document.Name = doc.FileName;
                document.IsFileStoreDocument = true;
                
                await Navigation.PushAsync(new DocumentView(document), false);
            }
        }

        /// <summary>
        /// Returns false only when access had been declined earlier and the user cancels the prompt
        /// again. Otherwise it returns true whatever the permission results are, and callers must
        /// inspect the fields themselves.
        /// </summary>
        private async Task<bool> GetPermissions(bool isCamera)
        {
            if (Settings.DontAllowCameraAccess)
            {
                string alertOk = ResourceHandler.GetControlValue("AlertOk");
                string alertCancel = ResourceHandler.GetControlValue("AlertCancel");
                bool goToSettings = await base.DisplayAlert(ResourceHandler.GetControlValue("MoreAccessRequired"), ResourceHandler.GetControlValue("CameraAccessPrompt"), alertOk, alertCancel);

                // Choosing OK clears the declined flag and continues; Cancel keeps it set, so the
                // prompt appears again on the next attempt.
                Settings.DontAllowCameraAccess = !goToSettings;

                if (!goToSettings)
                {
                    return false;
                }
            }

            if (isCamera)
            {
                var cameraPermission = await PermissionsHelper.CheckDevicePermissions(Permission.Camera).ConfigureAwait(true);
                _cameraPermission = cameraPermission;
            }
                                    
            // The gallery check asks for Photos on iOS and Storage on other platforms; it runs for
            // both the camera and the gallery paths.
            var photoPermission = await PermissionsHelper.CheckDevicePermissions(Device.RuntimePlatform == Device.iOS 
                                                                                ? Permission.Photos 
                                                                                : Permission.Storage).ConfigureAwait(true);
            _photoPermission = photoPermission;
            return true;
        }

        #region Camera/Photo methods
        private async void AttachDocumentation_Tapped(object sender, EventArgs e)
        {
            try
            {
                // 1 stands for no recognised choice, such as Cancel, which matches no case in the
                // switch below, so nothing happens.
                int actionId = 1;
                var action = await base.DisplayActionSheet(null, ResourceHandler.GetControlValue("AlertCancel"), null, new string[] {
                    TAKEPHOTO,
                    SELECTPHOTO });

                if (action.Equals(TAKEPHOTO))
                {
                    actionId = 2;
                }

                if (action.Equals(SELECTPHOTO)) 
                {
                    actionId = 3;
                }

                switch (actionId)
                {
                    case 2:
                        if (!await this.GetPermissions(true))
                        {
                            return;
                        }
                        
                        // The camera needs both permissions. If either is missing, the settings
                        // message appears only when at least one of them reports IsUpdatedNow as
                        // false; when both are true, nothing further happens.
                        if (_cameraPermission.IsAllowed && _photoPermission.IsAllowed)
                        {
                            await this.TakePicture().ConfigureAwait(true);
                        }
                        else if (!_cameraPermission.IsUpdatedNow || !_photoPermission.IsUpdatedNow)
                        {
                            await this.ShowGoToSettingsMessage().ConfigureAwait(true);
                        }
                        break;
                    case 3:
                        if (!await this.GetPermissions(false))
                        {
                            return;
                        }

                        // The gallery path depends only on the photo or storage permission, with
                        // the same settings message fallback.
                        if (_photoPermission.IsAllowed)
                        {
                            await this.SelectPicture().ConfigureAwait(true);
                        }
                        else if(!_photoPermission.IsUpdatedNow)
                        {
                            await this.ShowGoToSettingsMessage().ConfigureAwait(true);
                        }
                        break;
                }
            }
            catch (Exception exc)
            {
                // Exceptions from the prompts, permission checks or media calls end here and are
                // only reported; the user sees no message from this handler.
                Logger.ReportException(exc);
            }
        }

        private async Task TakePicture()
        {
            try
            {
                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    AlertsHelper.DisplayAlert(ResourceHandler.GetControlValue("NoCamera"), ResourceHandler.GetControlValue("NoCameraAvailable"), ResourceHandler.GetControlValue("AlertOk"));
                    return;
                }
                // Photos are saved to the album, taken with the rear camera, uncropped and at the
                // small size preset; on iOS rotation and metadata saving are also turned off.
                StoreCameraMediaOptions mediaoptions = new StoreCameraMediaOptions
                {
                    SaveToAlbum = true,
                    DefaultCamera = CameraDevice.Rear,
                    AllowCropping = false,
                    PhotoSize = PhotoSize.Small
                };

                if (Device.RuntimePlatform == Device.iOS)
                {
                    mediaoptions.RotateImage = false;
                    mediaoptions.SaveMetaData = false;
                }

                var photo = await CrossMedia.Current.TakePhotoAsync(mediaoptions);

                // A null result from the media plugin means no photo was taken, so the method ends
                // quietly.
                if (photo == null) return;

                var imageBytes = System.IO.File.ReadAllBytes(photo.Path);

                if (CheckFileSize(imageBytes.Length))
                {
                    // A camera photo is always passed on with the format flag set to true.
                    AttachDocument(imageBytes, photo, true);
                }
            }
            catch (Exception exc)
            {
                // Any failure while capturing or reading the file shows a generic photo problem
                // toast and is reported.
                AlertsHelper.ShowToast(ResourceHandler.GetControlValue("ProfilePhotoProblem"), false);
                Logger.ReportException(exc);
            }
        }

        private async Task SelectPicture()
        {
            // This support check sits outside the try block, so an exception thrown here is not
            // caught in this method.
            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                AlertsHelper.DisplayAlert(ResourceHandler.GetControlValue("PhotosNotSupported"), ResourceHandler.GetControlValue("NoPhotoPermission"), ResourceHandler.GetControlValue("AlertOk"));
                return;
            }
            try
            {
                PickMediaOptions op = new PickMediaOptions
                {
                    PhotoSize = PhotoSize.Small
                };

                var file = await CrossMedia.Current.PickPhotoAsync(op).ConfigureAwait(true);

                if (file == null) return;
                // Unsupported formats are refused with a toast before any bytes are read.
                if (!FileFormatHelper.IsSupportedFileFormat(file))
                {
                    AlertsHelper.ShowToast(ResourceHandler.GetControlValue("InvalidPhotoFormat"), false);
                    return;
                }

                var imageBytes = System.IO.File.ReadAllBytes(file.Path);

                // The size limit is checked against the original file bytes, before any JPEG
                // conversion.
                if (CheckFileSize(imageBytes.Length))
                {
                    bool isJpg = FileFormatHelper.IsJpg(file);
                    if (!isJpg) //If it's a png, convert to a jpg
                    {
                        // A non-JPEG image is converted by pointing the bound transformImage
                        // control at the file. The method waits a fixed 250 ms, with no load
                        // event, then asks the control for JPEG data at quality 90.
                        _vm.TransformImageUrl = file.Path;
                        await Task.Delay(250);
                        imageBytes = await transformImage.GetImageAsJpgAsync(90);
                    }
                    // isJpg is passed on unchanged, so an image converted above reaches the view
                    // model with the flag false.
                    AttachDocument(imageBytes, file, isJpg);
                }
            }
            catch (Exception exc)
            {
                AlertsHelper.ShowToast(ResourceHandler.GetControlValue("ProfilePhotoProblem"), false);
                Logger.ReportException(exc);
            }
        }

        /// <summary>
        /// Zero bytes counts as a failed read and shows a toast. Any length at or above MAXFILESIZE
        /// shows the size alert. Each rejection returns false, and the caller then drops the image.
        /// </summary>
        private bool CheckFileSize(long fileLength)
        {
            if (fileLength == 0)
            {
                AlertsHelper.ShowToast(ResourceHandler.GetControlValue("ProfilePhotoProblem"), false);
                return false;
            }

            if (fileLength >= MAXFILESIZE)
            {
                AlertsHelper.DisplayAlertWithDictionaryData("UpdatePhoto", "UpdatePhotoSizeError", "AlertOk");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the platform-specific wording for how to enable access in the device settings; it
        /// only informs and returns after OK.
        /// </summary>
        private async Task ShowGoToSettingsMessage()
        {
            string message = Device.RuntimePlatform == Device.iOS 
                ? ResourceHandler.GetControlValue("CameraAccessSettingsMessageIOS")
                : ResourceHandler.GetControlValue("CameraAccessSettingsMessageAndroid");

            await base.DisplayAlert(ResourceHandler.GetControlValue("CameraAccessRequired"), message , ResourceHandler.GetControlValue("AlertOk"));
        }

        /// <summary>
        /// The file name comes from the media path, and the view model receives the bytes, name,
        /// path, format flag and the MediaFile itself.
        /// </summary>
        private void AttachDocument(byte[] data, MediaFile file, bool isPngOrJpg)
        {
            string fileName = System.IO.Path.GetFileName(file.Path);
            _vm.AttachDocument(data, fileName, file.Path, isPngOrJpg, file);
        }
        #endregion
    }
}
