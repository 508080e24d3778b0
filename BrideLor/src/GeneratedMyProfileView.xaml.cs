/*
 * Code-behind for the user's profile page. It builds a MyProfileViewModel as the binding context,
 * starts its data load, and restyles the placeholder labels when the view model raises DataLoaded.
 * A "RefreshMyProfile" message re-enables editing of sections whose pending changes were
 * cancelled. Button handlers check the session and a tap lock, then open the edit,
 * pending-changes, emergency-contact and immunization pages. The profile image handler chooses
 * camera, gallery or delete from an action sheet, checks permissions, limits the file size and
 * uploads the bytes through the view model.
 */
using System;
using System.IO;
using FFImageLoading.Forms;
using BrideLor.Helpers;
using BrideLor.Models.ManagerDashboard;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms.Xaml;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using BrideLor.Models;
using BrideLor.Views.MyProfile;
using Xamarin.Forms;
using System.Threading.Tasks;


namespace BrideLor
{
    public partial class MyProfileView : ContentPage, ITapLock    
	{
		readonly IActivityIndicator _activityIndicator;
        private MyProfileViewModel _myProfileViewModel;
		/// <summary>
		/// Upper bound in bytes for an uploaded photo; CheckFileSize rejects any length equal to or
		/// above it.
		/// </summary>
		private readonly long MAXFILESIZE = 3000000;
		/// <summary>
		/// These localized labels serve both as the action sheet buttons and as the strings the
		/// chosen result is compared against, so each must be unique.
		/// </summary>
		private readonly string TAKEPHOTO = ResourceHandler.GetControlValue("TakePhoto");
        private readonly string SELECTPHOTO = ResourceHandler.GetControlValue("SelectPhoto");
        private readonly string DELETEPHOTO = ResourceHandler.GetControlValue("DeletePhoto");
        /// <summary>
        /// Filled in by GetPermissions; the camera entry is refreshed only when a camera check is
        /// requested.
        /// </summary>
        private DevicePermission _cameraPermission;
        private DevicePermission _photoPermission;
        
        public TapLockVars TapLockVars { get; set; }
        
        public MyProfileView()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);

            // The view model is created here and cast back from BindingContext, so both references
            // point to the same instance.
            BindingContext = new MyProfileViewModel();
            _myProfileViewModel = (MyProfileViewModel)BindingContext;
            if (Device.RuntimePlatform == Device.Android)
            {
                // On Android the picture URL is cleared before the data load starts.
                _myProfileViewModel.ProfilePictureUrl = null;
            }

            LoadUIControls();

            // The indicator shown here stays up until UpdateView hides it on the main thread.
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _activityIndicator.ShowActivityIndicator();
            _myProfileViewModel.LoadData();
            // UpdateView is attached to DataLoaded here, after LoadData has been called.
            _myProfileViewModel.DataLoaded += UpdateView;
		}

		private void LoadUIControls()
		{
			if(Device.RuntimePlatform == Device.iOS)
			{
				// The title is set only on iOS, from the page's StyleId and the binding context.
				this.FindByName<ContentPage>("vwMyProfile").Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }

            // Unsubscribing first with the same sender type and key means that building the page
            // again leaves a single handler instead of stacking them.
            MessagingCenter.Unsubscribe<string, PendingInfoDeciderModel>("MyProfile", "RefreshMyProfile");
            MessagingCenter.Subscribe<string, PendingInfoDeciderModel>("MyProfile", "RefreshMyProfile", (sender, args) => {
                // Only a successful cancellation changes state. Each cancelled section becomes
                // editable again and loses its pending flag, and sections that were not cancelled
                // stay as they are.
                if (args != null && args.CancelCheckpointInstanceResult)
                {
                  if (args.CancelPersonalInfo)
                  {
                    _myProfileViewModel.IsEditEmployeeInfoAllowed = args.CancelPersonalInfo;
                    _myProfileViewModel.IsPendingEmployeeInfo= !args.CancelPersonalInfo;
                  }
                  if (args.CancelContactInfo)
                  {
                      _myProfileViewModel.IsEditContactInfoAllowed = args.CancelContactInfo;
                      _myProfileViewModel.IsPendingContactInfo = !args.CancelContactInfo;
                  }
                  _activityIndicator?.HideActivityIndicator();
                  AlertsHelper.ShowToast(ResourceHandler.GetPropertyValue("lblCancelChangesToast"), true, true);
                }
            });
        }
        
        #region Events
        /// <summary>
        /// The default arguments let code call this without an event sender. It only reloads data
        /// and does not show the indicator.
        /// </summary>
        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
            _myProfileViewModel?.LoadData();
		}

        /// <summary>
        /// Runs on the main thread because DataLoaded may be raised from a background task.
        /// </summary>
        private void UpdateView(object sender, EventArgs e)
		{
            Device.BeginInvokeOnMainThread(() => {

                // Each field follows the same rule. A missing value gets the italic light
                // placeholder style; otherwise only FontAttributes is reset, and any Style set
                // earlier stays applied.
                if (_myProfileViewModel.noJobTitle)
                {
                    jobTitle.Style = DeviceStyles.GetStyle_Italic_Light_Label();
                }
                else
                {
                    jobTitle.FontAttributes = FontAttributes.None;
                }

                if (_myProfileViewModel.noWorkPhone)
                {
                    workPhone.Style = DeviceStyles.GetStyle_Italic_Light_Label();
                }
                else
                {
                    workPhone.FontAttributes = FontAttributes.None;
                }

                if (_myProfileViewModel.noHomePhone)
                {
                    homePhone.Style = DeviceStyles.GetStyle_Italic_Light_Label();
                }
                else
                {
                    homePhone.FontAttributes = FontAttributes.None;
                }

                if (_myProfileViewModel.noMobilePhone)
                {
                    mobilePhone.Style = DeviceStyles.GetStyle_Italic_Light_Label();
                }
                else
                {
                    mobilePhone.FontAttributes = FontAttributes.None;
                }

                if (_myProfileViewModel.noWorkEmail)
                {
                    workEmail.Style = DeviceStyles.GetStyle_Italic_Light_Label();
                }
                else
                {
                    workEmail.FontAttributes = FontAttributes.None;
                }

                if (_myProfileViewModel.noHomeEmail)
                {
                    homeEmail.Style = DeviceStyles.GetStyle_Italic_Light_Label();
                }
                else
                {
                    homeEmail.FontAttributes = FontAttributes.None;
                }

                if (_myProfileViewModel.noAddress)
                {
                    addressLine1.Style = DeviceStyles.GetStyle_Italic_Light_Label();
                }
                else
                {
                    addressLine1.FontAttributes = FontAttributes.None;
                }

                _activityIndicator.HideActivityIndicator();
            });
        }

        /// <summary>
        /// The session check runs first, then the tap lock, so an expired session returns before
        /// the lock is taken. The indicator is shown but is not hidden in this method.
        /// </summary>
        async void EditPersonalInfo_Clicked(object sender, EventArgs args)
        {
            if (!Util.Instance.HasValidSession())
                return;
            if (!this.AcquireTapLock())
                return;
            _activityIndicator.ShowActivityIndicator();
            var vm = new EditPersonalInfoViewModel(_myProfileViewModel);
            var view = new EditPersonalInfoView(vm);
            await Navigation.PushModalAsync(view);
		}

        async void UpdateEmergencyContacts_Clicked(object sender, EventArgs args)
        {
            if (!Util.Instance.HasValidSession())
                return;
            if (!this.AcquireTapLock())
                return;
            // Unlike the edit handlers, this one pushes a regular page and shows no indicator.
            await Navigation.PushAsync(new EmergencyContactsListView());
        }

        async void ViewImmunizationRecords_Clicked(object sender, EventArgs args)
        {
            if (!Util.Instance.HasValidSession())
                return;
            if (!this.AcquireTapLock())
                return;

            // Requires SelectedClient.EmployeeUid to hold a value, because .Value on an empty
            // nullable throws. The name comes from the signed-in user's info.
            var employee = new EmployeeInfo
            {
                EmployeeUid = Util.Instance.SelectedClient.EmployeeUid.Value,
                FirstName = Util.Instance.UserInfo.FirstName,
                LastName = Util.Instance.UserInfo.LastName
            };

            await Navigation.PushAsync(new ImmunizationRecordsView(employee));
        }

        async void EditProfileImage_Tapped(object sender, EventArgs e)
		{
            // Without the edit permission, tapping the image does nothing.
            if (!Util.Instance.AccessPermissions.HasEmployeeProfilePictureEdit)
            {
                return;
            }

            try
			{
                // The default of 1 matches no case in the switch below, so choosing cancel falls
                // through and nothing happens.
                var actionId = 1;
                // When no picture is loaded there is nothing to delete, so the Delete option is
                // left out of the sheet.
                if (_myProfileViewModel.IsPictureNotLoaded)
                {
					var action = await DisplayActionSheet(null, ResourceHandler.GetControlValue("AlertCancel"), null, TAKEPHOTO, SELECTPHOTO);
					if (action.Equals(TAKEPHOTO))
					{
						actionId = 2;
					}
					if (action.Equals(SELECTPHOTO))
					{
						actionId = 3;
					}
                }
                else
                {
					// Maps Take to 2, Select to 3 and Delete to 4 for the switch.
					var action = await DisplayActionSheet(null, ResourceHandler.GetControlValue("AlertCancel"), null, TAKEPHOTO, SELECTPHOTO, DELETEPHOTO);
					if (action.Equals(TAKEPHOTO))
					{
						actionId = 2;
					}
					if (action.Equals(SELECTPHOTO))
					{
						actionId = 3;
					}
					if (action.Equals(DELETEPHOTO))
					{
						actionId = 4;
					}
                }
				switch (actionId)
				{
					case 2:
                        // The camera path checks both the camera and the photo/storage permission,
                        // and both must be allowed.
                        if (await GetPermissions(true))
                        {
                            if (_cameraPermission.IsAllowed && _photoPermission.IsAllowed)
                            {
                                await TakePicture();
                            }
                            else
                            {
                                // When both permissions were just answered in this call, it
                                // returns silently; otherwise it sends the user to the settings
                                // message.
                                if (_cameraPermission.IsUpdatedNow && _photoPermission.IsUpdatedNow)
                                {
                                    return;
                                }

                                await ShowGoToSettingsMessage();
                            }
						}
						break;
					case 3:
                        // Without an argument only the photo/storage permission is refreshed, so
                        // _cameraPermission is not read on this path.
                        if (await GetPermissions())
                        {
                            if (_photoPermission.IsAllowed)
                            {
                                await SelectPicture();
                            }
                            else {
                                if (_photoPermission.IsUpdatedNow)
                                {
                                    return;
                                }

                                await ShowGoToSettingsMessage();
                            }
                        }
						break;
					case 4:
						// Deleting is handed entirely to the view model, with no permission check.
						_myProfileViewModel.ConfirmDeletePhoto();
						break;
				}
			}
			catch (Exception exception)
			{
				Logger.ReportException(exception);
			}
		}

        /// <summary>
        /// Returns false only when the stored DontAllowCameraAccess flag is set and the user
        /// declines the prompt. In every other case it refreshes the permission fields and returns
        /// true, and the caller then inspects them.
        /// </summary>
        private async Task<bool> GetPermissions(bool isCamera = false)
        {
            if (Settings.DontAllowCameraAccess)
            {
                var isCancel = await DisplayAlert(ResourceHandler.GetControlValue("MoreAccessRequired"),
                                           ResourceHandler.GetControlValue("CameraAccessPrompt"),
                                           ResourceHandler.GetControlValue("AlertOk"), ResourceHandler.GetControlValue("AlertCancel"));
                // DisplayAlert returns true for the accept button (AlertOk). Accepting clears the
                // stored flag and continues; declining keeps the flag set and stops here.
                Settings.DontAllowCameraAccess = !isCancel;

                if (!isCancel)
                {
                    return false;
                }
            }

            if (isCamera)
            {
                _cameraPermission = await PermissionsHelper.CheckDevicePermissions(Permission.Camera);
            }

            // iOS checks the Photos permission, and other platforms check Storage.
            _photoPermission = await PermissionsHelper.CheckDevicePermissions(Device.RuntimePlatform == Device.iOS ? Permission.Photos : Permission.Storage);

            return true;
        }

        private async Task ShowGoToSettingsMessage()
        {
            // The message text differs by platform, presumably because the settings path differs,
            // but the alert title stays the same.
            var settingsMsg = Device.RuntimePlatform == Device.iOS
                                   ? ResourceHandler.GetControlValue("CameraAccessSettingsMessageIOS")
                                   : ResourceHandler.GetControlValue("CameraAccessSettingsMessageAndroid");

            await DisplayAlert(ResourceHandler.GetControlValue("CameraAccessRequired"), settingsMsg, ResourceHandler.GetControlValue("AlertOk"));
        }

        private async Task TakePicture()
        {
            try
            {
                // Both checks must pass: a device may have a camera that the plugin cannot use to
                // take photos.
                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    AlertsHelper.DisplayAlert(ResourceHandler.GetControlValue("NoCamera"), ResourceHandler.GetControlValue("NoCameraAvailable"), ResourceHandler.GetControlValue("AlertOk"), null);
                    return;
                }

                // Uses the front camera at medium size with cropping and saves to the album. On
                // iOS rotation and metadata saving are turned off as well.
                var options = new StoreCameraMediaOptions
                {
                    SaveToAlbum = true,
                    DefaultCamera = CameraDevice.Front,
                    AllowCropping = true,
                    PhotoSize = PhotoSize.Medium
                };
                if (Device.RuntimePlatform == Device.iOS)
                {
                    options.RotateImage = false;
                    options.SaveMetaData = false;
                }

                var mediaFile = await CrossMedia.Current.TakePhotoAsync(options);

                // A null result means the capture was cancelled, so nothing is uploaded.
                if (mediaFile == null)
                {
                    return;
                }

                var data = File.ReadAllBytes(mediaFile.Path);

                if (CheckFileSize(data.Length))
                {
                    // Camera captures are passed as PNG or JPG without a format check.
                    await UploadPhoto(data, mediaFile, true);
                }
            }
            catch (Exception exception)
            {
                // Any failure in capture, read or upload ends in one generic toast and is logged.
                AlertsHelper.ShowToast(ResourceHandler.GetControlValue("ProfilePhotoProblem"), false, false);
                Logger.ReportException(exception);
            }
        }

        private async Task SelectPicture()
        {
            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                AlertsHelper.DisplayAlert(ResourceHandler.GetControlValue("PhotosNotSupported"), ResourceHandler.GetControlValue("NoPhotoPermission"), ResourceHandler.GetControlValue("AlertOk"), null);
                return;
            }

            try
            {
                // ConfigureAwait(true) keeps the rest of the method on the captured context, which
                // the later UI updates need.
                var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions { PhotoSize = PhotoSize.Medium }).ConfigureAwait(true);
                if (file == null)
                {
                    return;
                }

                // Unsupported formats are rejected before the file is read.
                if (!FileFormatHelper.IsSupportedFileFormat(file))
                {
                    AlertsHelper.ShowToast(ResourceHandler.GetControlValue("InvalidPhotoFormat"), false, false);
                    return;
                }

                var data = File.ReadAllBytes(file.Path);
                // The size check applies to the picked file's bytes, before any conversion below.
                if (CheckFileSize(data.Length))
                {
                    var isPngOrJpg = FileFormatHelper.IsPngOrJpg(file);
                    if (!isPngOrJpg)
                    {
                        // For formats other than PNG or JPG, the file is loaded into the hidden
                        // profileImage2 control. After a 250 ms pause for it to render, it is
                        // re-encoded as JPG, and those bytes replace the original data.
                        _myProfileViewModel.ProfilePictureUrl2 = file.Path;
                        await Task.Delay(250);
                        data = await profileImage2.GetImageAsJpgAsync();
                    }

                    await UploadPhoto(data, file, isPngOrJpg);
                }
            }
            catch (Exception exception)
            {
                AlertsHelper.ShowToast(ResourceHandler.GetControlValue("ProfilePhotoProblem"), false, false);
                Logger.ReportException(exception);
            }
        }

        bool CheckFileSize(long fileLength)
        {
            // An empty file gets the generic problem toast rather than the size error. For
            // example, 2,999,999 bytes passes, while 3,000,000 or more shows the size alert and
            // returns false.
            if (fileLength == 0)
            {
                AlertsHelper.ShowToast(ResourceHandler.GetControlValue("ProfilePhotoProblem"), false, false);
                return false;
            }

            if (fileLength >= MAXFILESIZE)
            {
                AlertsHelper.DisplayAlertWithDictionaryData("UpdatePhoto", "UpdatePhotoSizeError", "AlertOk", null);
                return false;
            }
            return true;
        }

        async Task UploadPhoto(byte[] data, MediaFile file, bool isPngOrJpg)
        {
            // Only the file name from the local path is sent along with the bytes.
            var success = await _myProfileViewModel.UploadPhoto(data, Path.GetFileName(file.Path), isPngOrJpg);
            if (success)
            {
                _myProfileViewModel.ProfilePictureUrl = file.Path; //Set the image only once the photo upload is successful
            }
        }

        void ImageLoadingFailed(object sender, CachedImageEvents.ErrorEventArgs e)
        {
            // A failed image load marks the picture as not loaded, which takes Delete out of the
            // next action sheet.
            _myProfileViewModel.IsPictureNotLoaded = true;
		}

		async void EditContactInfo_Clicked(object sender, EventArgs args)
        {
            if (!Util.Instance.HasValidSession())
                return;
            if (!this.AcquireTapLock())
                return;
            // Same order as EditPersonalInfo_Clicked: session check, tap lock, indicator, then a
            // modal page with a view model built on this page's view model.
            _activityIndicator.ShowActivityIndicator();
            var vm = new EditContactInfoViewModel(_myProfileViewModel);
            var view = new EditContactInfoView(vm);
            await Navigation.PushModalAsync(view);
		}

        async void ViewPendingInfo_Clicked(object sender, EventArgs args)
        {
            if (!Util.Instance.HasValidSession())
                return;
            if (!this.AcquireTapLock())
                return;
            _activityIndicator.ShowActivityIndicator();
            // The sender identifies the section. Any sender other than the personal-info label
            // takes the contact-info checkpoint id.
            var isPersonalnfo = sender == viewPersonalInfoLabel;
            var isContactInfo = sender == viewContactInfoLabel;
            var checkpointInstanceUid = sender == viewPersonalInfoLabel ? _myProfileViewModel.PersonalInfoCheckpointInstanceUid : _myProfileViewModel.ContactInfoCheckpointInstanceUid;
            // Pushed without animation. The indicator is hidden only after the push completes.
            await Navigation.PushAsync(new PendingChangesView(isPersonalnfo, isContactInfo, checkpointInstanceUid), false);
            _activityIndicator.HideActivityIndicator();
        }
        #endregion
    }
}
