/*
 * Dialog fragment that runs a fingerprint scan and reports the outcome to shared code through
 * MessagingCenter messages sent as "FingerprintLogin". It is created with NewInstance and
 * configured with Init. OnCreate builds a CryptoObjectHelper, and that helper's Stage selects one
 * of three layouts: scanning, key replaced after a new enrollment, or failure. OnResume starts a
 * scan only when allowed and the key is WORKING, and OnPause cancels it while arranging a restart.
 * The nested callback class turns scanner results into Success, Failed or Cancelled messages.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V4.Hardware.Fingerprint;
using Android.Support.V4.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Javax.Crypto;
using MessagingCenter = Xamarin.Forms.MessagingCenter;
using CancellationSignal = Android.Support.V4.OS.CancellationSignal;
using FingerprintManagerCompat = Android.Support.V4.Hardware.Fingerprint.FingerprintManagerCompat;

namespace BrideLor.Droid
{
	public class FingerprintManagerApiDialogFragment : DialogFragment
	{
		private Button _cancelButton;
		private Button _okButton;
		private CancellationSignal _cancellationSignal;
		private FingerprintManagerCompat _fingerprintManager;
		private AppConstants.Stage _fingerprintStage;
		private string _dialogTitle;
		/// <summary>
		/// Set by the cancel button before the scan is cancelled, so the error callback that
		/// cancellation triggers is reported as a user cancellation.
		/// </summary>
		bool UserCancelledScan { get; set; }
		CryptoObjectHelper CryptObjectHelper { get; set; }
		/// <summary>
		/// OnResume starts scanning only while this is true; Init overwrites the default, and
		/// StopListeningForFingerprints sets it to its argument.
		/// </summary>
		bool ScanForFingerprintsInOnResume { get; set; } = true;
		/// <summary>
		/// Non-null only between OnResume creating a signal and StopListeningForFingerprints
		/// cancelling it.
		/// </summary>
		bool IsScanningForFingerprints => _cancellationSignal != null;

		/// <summary>
		/// Settings live only in fields, not in an arguments bundle; RetainInstance set in OnCreate
		/// keeps this same instance across configuration changes.
		/// </summary>
		public static FingerprintManagerApiDialogFragment NewInstance(FingerprintManagerCompat fingerprintManager, string title, AppConstants.Stage stage) =>
			new FingerprintManagerApiDialogFragment
			{
				_fingerprintManager = fingerprintManager,
				_dialogTitle = title,
				_fingerprintStage = stage
			};

		private static readonly string TAG = "X:" + typeof(FingerprintManagerApiDialogFragment).Name;

		public void Init(bool startScanning = true)
		{
			// For example, Init(true) with stage FINGERPRINT_LOCKED leaves this false, so OnResume
			// returns without scanning.
			ScanForFingerprintsInOnResume = startScanning && (_fingerprintStage == AppConstants.Stage.FINGERPRINT);
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			RetainInstance = true;

			// The helper touches the keystore and fixes its Stage here, before OnCreateView and
			// OnResume read it.
			CryptObjectHelper = new CryptoObjectHelper();
			SetStyle(DialogFragmentStyle.Normal, global::Android.Resource.Style.ThemeMaterialLightDialog);
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			Dialog.SetTitle(Resource.String.sign_in);
			View v;
			// The scanning layout needs both a fingerprint login request and a key that worked on
			// the first attempt.
			if (_fingerprintStage == AppConstants.Stage.FINGERPRINT && CryptObjectHelper.Stage == AppConstants.Stage.WORKING)
			{
				v = inflater.Inflate(Resource.Layout.fingerprint_enrolled, container, false);
				_cancelButton = v.FindViewById<Button>(Resource.Id.BtnCancel);
				// The flag is set before the scan is stopped, and passing false keeps OnResume
				// from restarting the scan after the dialog closes.
				_cancelButton.Click += delegate
				{
					Dialog.Dismiss();
					UserCancelledScan = true;
					StopListeningForFingerprints(false);
				};
				return v;
			}

			// A replaced key means no scan is started; the button sends Retry so the shared code
			// can begin again with the new key.
			if (CryptObjectHelper.Stage == AppConstants.Stage.NEW_FINGERPRINT_ENROLLED)
			{
				v = inflater.Inflate(Resource.Layout.lockscreen, container, false);
				_okButton = v.FindViewById<Button>(Resource.Id.sign_in_button);
				_okButton.Click += delegate
				{
					Dialog.Dismiss();
					MessagingCenter.Send("FingerprintLogin", "Retry");
				};
				return v;
			}

			// Every other case, such as a locked or non-fingerprint stage, shows the failure
			// layout, whose button reports Cancelled.
			v = inflater.Inflate(Resource.Layout.fingerprint_fail, container, false);
			_okButton = v.FindViewById<Button>(Resource.Id.sign_in_button);
			_okButton.Click += delegate
			{
				Dialog.Dismiss();
				MessagingCenter.Send("FingerprintLogin", "Cancelled");
			};

			return v;
		}

		public override void OnResume()
		{
			base.OnResume();
			try
			{
				if (!ScanForFingerprintsInOnResume)
					return;

				UserCancelledScan = false;
				// A new signal is made for each scan because a cancelled CancellationSignal stays
				// cancelled; it is created even when Stage is not WORKING, which also makes
				// IsScanningForFingerprints true.
				_cancellationSignal = new CancellationSignal();

				var cryptoObject = CryptObjectHelper.FPCryptoObject;

				if (CryptObjectHelper.Stage == AppConstants.Stage.WORKING)
				{
					_fingerprintManager.Authenticate(
						cryptoObject,
						0, //注意： flags api 文档标明必须设置为0(实际源码中没有用到)
						_cancellationSignal,
						new SimpleAuthCallbacks(this),
						null); // handler
				}
			}
			catch (global::Java.Lang.Exception e)
			{
				Logger.ReportException(e);
			}
			catch (Exception e)
			{
				Logger.ReportException(e);
			}
		}

		public override void OnPause()
		{
			base.OnPause();
			try
			{
				if (IsScanningForFingerprints)
				{
					// Passing true cancels the scan but leaves ScanForFingerprintsInOnResume true,
					// so the next OnResume restarts it and the cancellation error that follows
					// matches no reporting branch.
					StopListeningForFingerprints(true);
				}
			}
			catch (global::Java.Lang.Exception e)
			{
				Logger.ReportException(e);
			}
			catch (Exception e)
			{
				Logger.ReportException(e);
			}
		}

		void StopListeningForFingerprints(bool butStartListeningAgainInOnResume = false)
		{
			if (_cancellationSignal != null)
			{
				_cancellationSignal.Cancel();
				_cancellationSignal = null;
				Log.Debug(TAG, "StopListeningForFingerprints: _cancellationSignal.Cancel();");
			}

			// The resume flag is overwritten even when no scan was active.
			ScanForFingerprintsInOnResume = butStartListeningAgainInOnResume;
		}

		public override void OnDestroyView()
		{
			// Work around bug: http://code.google.com/p/android/issues/detail?id=17423
			if (Dialog != null && RetainInstance)
				Dialog.SetDismissMessage(null);
			base.OnDestroyView();
		}

		/// <summary>
		/// Receives the results of one Authenticate call; only a success dismisses the fragment,
		/// and every other outcome either sends a MessagingCenter message or does nothing.
		/// </summary>
		private class SimpleAuthCallbacks : global::Android.Support.V4.Hardware.Fingerprint.FingerprintManagerCompat.AuthenticationCallback
		{
			readonly FingerprintManagerApiDialogFragment _fragment;
			/// <summary>
			/// Set only by lockout error 7 and cleared once a lockout message is sent, so
			/// FINGERPRINT_LOCKED is reported only after a lockout.
			/// </summary>
			bool _fingerprintLocked;
			private static readonly string cbTAG = "X:" + typeof(SimpleAuthCallbacks).Name;
			/// <summary>
			/// Fixed plaintext that is encrypted on success only to confirm that the authenticated
			/// cipher is usable.
			/// </summary>
			private static readonly byte[] SECRET_BYTES = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };

			public SimpleAuthCallbacks(FingerprintManagerApiDialogFragment frag)
			{
				_fragment = frag;
			}

			public override void OnAuthenticationSucceeded(FingerprintManagerCompat.AuthenticationResult result)
			{
				Log.Debug(cbTAG, "OnAuthenticationSucceeded");
				_fingerprintLocked = false;

				// A null cipher counts as plain success; with a cipher, DoFinal must succeed
				// before Success is sent, otherwise a Failed message is sent instead.
				if (result.CryptoObject.Cipher != null)
				{
					try
					{
						//Bug: https://code.google.com/p/android/issues/detail?id=159718#c0
						var bytes = result.CryptoObject.Cipher.DoFinal(SECRET_BYTES);
						Log.Debug(cbTAG, "Fingerprint authentication succeeded, doFinal results: {0}", Convert.ToBase64String(bytes));
						ReportSuccess();
					}
					catch (BadPaddingException e)
					{
						Log.Error(cbTAG, "Failed to encrypt the data with the generated key." + e);
						ReportAuthenticationFailed();
					}
					catch (IllegalBlockSizeException e)
					{
						Log.Error(cbTAG, "Failed to encrypt the data with the generated key." + e);
						ReportAuthenticationFailed();
					}
					catch (Exception e)
					{
						Log.Error(cbTAG, "General Exception - " + e);
						ReportAuthenticationFailed();
					}
				}
				else
				{
					Log.Debug(cbTAG, "Fingerprint authentication succeeded.");
					ReportSuccess();
				}	
			}


			public override void OnAuthenticationError(int errMsgId, global::Java.Lang.ICharSequence errString)
			{
				// When the dialog is dismissed write leaves this listening in error
				var FingerprintScanStopped = errMsgId == 5 && _fragment.ScanForFingerprintsInOnResume == false;
				// Branch order matters. The cancel button sets UserCancelledScan and wins first.
				// With error 5 (canceled) and resume disabled, the second branch reports the
				// error. After OnPause the resume flag is true, so error 5 reaches no branch and
				// is ignored.
				if (_fragment.UserCancelledScan == true)
				{
					var userCancelled = "Scan cancelled by user";
					// ReportScanFailure sends nothing unless a lockout is pending, so the
					// Cancelled message below is what listeners actually receive.
					ReportScanFailure(-1, userCancelled);
					MessagingCenter.Send("FingerprintLogin", "Cancelled");
				}
				else if (FingerprintScanStopped)
				{
					ReportScanFailure(errMsgId, errString.ToString());
				}
				else if (errMsgId == 7)
				{
					// Setting the flag before ReportScanFailure makes that call send
					// FINGERPRINT_LOCKED, provided Util.Instance.AndroidFingerPrintErrorReported
					// is still false.
					_fingerprintLocked = true;
					// This error is thrown after five failed attempts PER DEVICE
					// Wait 30 seconds before allowing another scan
					ReportScanFailure(errMsgId, errString.ToString());
				}
			}

			public override void OnAuthenticationFailed()
			{
				Log.Info(cbTAG, "Authentication failed.");
				// Sent for each rejected finger; it becomes FINGERPRINT unless a lockout is
				// pending.
				ReportAuthenticationFailed();
			}

			public override void OnAuthenticationHelp(int helpMsgId, global::Java.Lang.ICharSequence helpString)
			{
				Log.Debug(cbTAG, "OnAuthenticationHelp: {0}:`{1}`", helpString, helpMsgId);
				// Help hints go through ReportScanFailure, which sends nothing unless a lockout is
				// pending.
				ReportScanFailure(helpMsgId, helpString.ToString());
			}

			void ReportSuccess()
			{
				try
				{
					// Dismiss runs before the message so the dialog is gone before the shared code
					// reacts to Success.
					_fragment.Dismiss();
					MessagingCenter.Send("FingerprintLogin", "Success");
				}
				catch (global::Java.Lang.Exception e)
				{
					Logger.ReportException(e);
				}
				catch (Exception e)
				{
					Logger.ReportException(e);
				}
			}

			/// <summary>
			/// Sends the lockout message at most once while the shared reported flag stays set; it
			/// clears the local flag and sets the shared one so that repeats are suppressed.
			/// </summary>
			void ReportScanFailure(int errMsgId, string errorMessage)
			{
				try
				{
					if (_fingerprintLocked && !Util.Instance.AndroidFingerPrintErrorReported)
					{
						_fingerprintLocked = false;
						Util.Instance.AndroidFingerPrintErrorReported = true;
						MessagingCenter.Send("FingerprintLogin", "Failed", AppConstants.Stage.FINGERPRINT_LOCKED);
					}
				}
				catch (global::Java.Lang.Exception e)
				{
					Logger.ReportException(e);
				}
				catch (Exception e)
				{
					Logger.ReportException(e);
				}
			}

			/// <summary>
			/// Always sends Failed, with FINGERPRINT_LOCKED the first time after an unreported
			/// lockout and FINGERPRINT in every other case.
			/// </summary>
			void ReportAuthenticationFailed()
			{
				try
				{
					if (_fingerprintLocked && !Util.Instance.AndroidFingerPrintErrorReported)
					{
						_fingerprintLocked = false;
						Util.Instance.AndroidFingerPrintErrorReported = true;
						MessagingCenter.Send("FingerprintLogin", "Failed", AppConstants.Stage.FINGERPRINT_LOCKED);
					}
					else
					{
						MessagingCenter.Send("FingerprintLogin", "Failed", AppConstants.Stage.FINGERPRINT);
					}
				}
				catch (global::Java.Lang.Exception e)
				{
					Logger.ReportException(e);
				}
				catch (Exception e)
				{
					Logger.ReportException(e);
				}
			}
		}
	}
}
