/*
 * Bridges fingerprint authentication to shared code. It checks hardware and enrolment, shows
 * FingerprintManagerApiDialogFragment, and turns the dialog's "FingerprintLogin" MessagingCenter
 * replies into AuthenticateUserAction or DeviceAuthenticateUserAction events. _senderToggle
 * selects the path: null means the login flow from AuthenticateUser, and non-null means the
 * device-toggle flow from DeviceAuthenticateUser. A dialog is shown only while _cancellationSignal
 * is null; a cancelled signal is turned into a "User cancelled" event and cleared.
 * _fingerprintStage carries a failed scan's stage into the next dialog and otherwise resets to
 * FINGERPRINT.
 */
using System;
using Android.Support.V4.Hardware.Fingerprint;
using Android.Support.V4.OS;
using Xamarin.Forms;

[assembly: Dependency(typeof(BrideLor.Droid.FingerprintAuthenticationDependencyService))]

namespace BrideLor.Droid
{
    public class FingerprintAuthenticationDependencyService : IFingerprintAuthentication
    {
        /// <summary>
        /// Tag under which the dialog fragment is added to the activity's FragmentManager.
        /// </summary>
        static readonly string DIALOG_FRAGMENT_TAG = "fingerprint_auth_fragment";
        CancellationSignal _cancellationSignal;
        FingerprintManagerCompat _fingerprintManager;
		AppConstants.Stage _fingerprintStage;
        object _senderToggle;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:BrideLor.Droid.FingerprintAuthenticationDependencyService"/> class.
		/// </summary>
        public FingerprintAuthenticationDependencyService()
        {
			// The manager is tied to whichever activity is current when the service is
			// constructed. Subscribing here means the service reacts to dialog replies from then
			// on.
			_fingerprintManager = FingerprintManagerCompat.From(MainActivity.CurrentActivity);

			SubscribeForMessages();
        }

		/// <summary>
		/// Occurs when authenticate user action for new users.
		/// </summary>
		public event EventHandler<FingerprintModel> AuthenticateUserAction;

		/// <summary>
		/// Occurs when authenticate user action.
		/// </summary>
		public event EventHandler<FingerprintModel> DeviceAuthenticateUserAction;

		/// <summary>
		/// Are any fingerprints enrolled
		/// </summary>
		/// <returns><c>true</c>, if available was toucheded, <c>false</c> otherwise.</returns>
		public bool TouchAvailable()
        {
            try
            {
                // Returns true only when hardware exists and at least one fingerprint is enrolled;
                // any exception is logged and treated as unavailable.
                if (_fingerprintManager.IsHardwareDetected && _fingerprintManager.HasEnrolledFingerprints)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                return false;
            }
        }

		/// <summary>
		/// Authenticate user to see if it's a valid fingerprint.
		/// </summary>
		public void AuthenticateUser()
        {
			try
			{
				if (TouchAvailable())
				{
                    // Starting a fingerprint login switches SSO off in Settings.
                    Settings.IsSSOEnabled = false;

					if (_cancellationSignal == null)
					{
						// Clearing the toggle sender routes the coming "Success" reply to
						// AuthenticateUserAction.
						_senderToggle = null;

						var ft = MainActivity.CurrentActivity;
						var newFragment = FingerprintManagerApiDialogFragment.NewInstance(_fingerprintManager, "Fingerprint Authentication", _fingerprintStage);
						newFragment.Init(true);

						try
						{
                            newFragment.Show(ft.FragmentManager, DIALOG_FRAGMENT_TAG);
                        }
                        catch (Exception ex)
						{
							Logger.ReportException(ex);
							// A failure to show the dialog is reported through
							// DeviceAuthenticateUserAction with Status false, on this login path
							// as well.
							DeviceAuthenticateUserAction?.Invoke(this, new FingerprintModel { Message = "Fingerprint scan is unavailable at this time", Status = false });
						}

					}
					else
					{
						// A signal that exists but is not cancelled leads to no action. A
						// cancelled one is the state left by the "Cancelled" handler, and
						// CancelIdentify clears it so a later call can show a dialog again.
						if (_cancellationSignal.IsCanceled)
						{
							CancelIdentify();
							AuthenticateUserAction?.Invoke(this, new FingerprintModel { Message = "User cancelled fingerprint scan", Status = false });
						}
					}
				}
			}
			catch(Exception ex)
			{
				Logger.ReportException(ex);
			}
        }

		/// <summary>
		/// Authenticate user to see if it's a valid fingerprint.
        /// Used for device toggle
		/// </summary>
        public void DeviceAuthenticateUser(object sender)
        {
			try
			{
				if (TouchAvailable())
				{
					if (_cancellationSignal == null)
					{
						// Remembering the sender routes later replies to
						// DeviceAuthenticateUserAction with this sender, and lets a "Failed" reply
						// reopen the dialog.
						_senderToggle = sender;

						var ft = MainActivity.CurrentActivity;
						var newFragment = FingerprintManagerApiDialogFragment.NewInstance(_fingerprintManager, "Fingerprint Authentication", _fingerprintStage);
						newFragment.Init(true);

						try
						{
                            newFragment.Show(ft.FragmentManager, DIALOG_FRAGMENT_TAG);
						}
						catch(Exception ex)
						{
							Logger.ReportException(ex);
							DeviceAuthenticateUserAction?.Invoke(sender, new FingerprintModel { Message = "Device fingerprint scan is unavailable at this time", Status = false });
						}
				
					}
					else
					{
						if (_cancellationSignal.IsCanceled)
						{
							CancelIdentify();
							DeviceAuthenticateUserAction?.Invoke(sender, new FingerprintModel { Message = "User cancelled fingerprint scan", Status = false });
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.ReportException(ex);
			}
        }

		/// <summary>
		/// Cancels the identification
		/// </summary>
        public void CancelIdentify()
        {
			_fingerprintStage = AppConstants.Stage.FINGERPRINT;
            // Cancel is called on the existing signal, so this needs a non-null
            // _cancellationSignal. The stage reset above makes the next dialog start at
            // FINGERPRINT.
            _cancellationSignal.Cancel();
            _cancellationSignal = null;
        }

		/// <summary>
		/// Res if Authenticate User Event Handler Registered
		/// </summary>
		/// <returns></returns>
		public bool IsAuthenticateUserActionEventHandlerRegistered()
		{
            bool isRegistered = false;

			// Returns true when at least one handler is attached.
			if (AuthenticateUserAction != null)
			{
				if (AuthenticateUserAction.GetInvocationList() != null)
				{
					if (AuthenticateUserAction.GetInvocationList().Length > 0)
						isRegistered = true;
				}
			}

			return isRegistered;
		}

		/// <summary>
		/// Res if Device Authenticate User Event Handler Registered
		/// </summary>
		/// <returns></returns>
		public bool IsDeviceAuthenticateUserActionEventHandlerRegistered()
		{
			bool isRegistered = false;

			if (DeviceAuthenticateUserAction != null)
			{
				if (DeviceAuthenticateUserAction.GetInvocationList() != null)
				{
					if (DeviceAuthenticateUserAction.GetInvocationList().Length > 0)
						isRegistered = true;
				}
			}

			return isRegistered;
		}

		/// <summary>
		/// Subscribes for messages.
		/// </summary>
		void SubscribeForMessages()
		{
			MessagingCenter.Subscribe<string>("FingerprintLogin", "Success", (sender) =>
			{
				_fingerprintStage = AppConstants.Stage.FINGERPRINT;

				if (_senderToggle == null)
				{
					AuthenticateUserAction?.Invoke(this, new FingerprintModel { Message = "Identify Authentication Success", Status = true });
				}
				else
				{
					DeviceAuthenticateUserAction?.Invoke(_senderToggle, new FingerprintModel { Message = "Identify Authentication Success", Status = true });
				}

			});

			// The failing stage is kept for the next dialog. Only the device-toggle flow reopens
			// the dialog here; the login flow gets no event from a failure.
			MessagingCenter.Subscribe<string, AppConstants.Stage>("FingerprintLogin", "Failed", (sender, arg) =>
			{
				_fingerprintStage = arg;

				if (_senderToggle != null)
				{
                    DeviceAuthenticateUser(_senderToggle);
				}
			});

            MessagingCenter.Subscribe<string>("FingerprintLogin", "Retry", (sender) =>
            {
				_fingerprintStage = AppConstants.Stage.FINGERPRINT;

                if (_senderToggle == null)
                {
                    AuthenticateUser();
                }
                else
                {
                    DeviceAuthenticateUser(_senderToggle);
                }
            });

            MessagingCenter.Subscribe<string>("FingerprintLogin", "Cancelled", (sender) =>
			{
				_fingerprintStage = AppConstants.Stage.FINGERPRINT;

                // A freshly cancelled signal makes the following authenticate call take its
                // cancelled branch, which raises "User cancelled" and resets the signal to null.
                _cancellationSignal = new CancellationSignal();
				_cancellationSignal.Cancel();

                if (_senderToggle == null)
				{
                    AuthenticateUser();
				}
				else
				{
                    DeviceAuthenticateUser(_senderToggle);
				}
			});
		}
    }
}
