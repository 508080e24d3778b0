// Stand-in for the Android support libraries' members the head uses: FingerprintManagerCompat (no fingerprint hardware,
// unless BRIDELOR_FINGERPRINT=match: an enrolled finger whose scans match), CancellationSignal, LocalBroadcastManager,
// NotificationManagerCompat, AppCompatTextView.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Javax.Crypto;

namespace Android.Support.V4.OS
{
  public class CancellationSignal : Java.Lang.Object
  {
    public bool IsCanceled { get; private set; }

    public event EventHandler CancelEvent;

    public void Cancel()
    {
      if (IsCanceled)
        return;
      IsCanceled = true;
      CancelEvent?.Invoke(this, EventArgs.Empty);
    }
  }
}

namespace Android.Support.V4.Hardware.Fingerprint
{
  public sealed class FingerprintManagerCompat : Java.Lang.Object
  {
    // FingerprintManager's FINGERPRINT_ERROR_HW_UNAVAILABLE.
    const int ErrorHardwareUnavailable = 1;

    FingerprintManagerCompat()
    {
    }

    public static FingerprintManagerCompat From(Context context) => new FingerprintManagerCompat();

    static readonly string Finger = System.Environment.GetEnvironmentVariable("BRIDELOR_FINGERPRINT");

    public bool IsHardwareDetected => Finger == "match";

    public bool HasEnrolledFingerprints => IsHardwareDetected;

    // Without hardware the request ends at once with the hardware-unavailable error; with it, the finger is
    // laid on the sensor once the main thread is free again (unless the request was cancelled by then).
    public void Authenticate(CryptoObject crypto, int flags, Android.Support.V4.OS.CancellationSignal cancel, AuthenticationCallback callback, Handler handler)
    {
      // The flags and handler are ignored, and callbacks run on the caller's thread or the main
      // thread; Android posts them to the given handler, or to the main looper when it is null.
      if (!IsHardwareDetected)
      {
        callback?.OnAuthenticationError(ErrorHardwareUnavailable, new Java.Lang.String("Fingerprint hardware not available."));
        return;
      }
      Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
      {
        if (cancel != null && cancel.IsCanceled)
          return;
        callback?.OnAuthenticationSucceeded(new AuthenticationResult(crypto));
      });
    }

    public class CryptoObject : Java.Lang.Object
    {
      public CryptoObject(Cipher cipher)
      {
        Cipher = cipher;
      }

      public Cipher Cipher { get; }
    }

    public sealed class AuthenticationResult : Java.Lang.Object
    {
      public AuthenticationResult(CryptoObject crypto)
      {
        CryptoObject = crypto;
      }

      public CryptoObject CryptoObject { get; }
    }

    public abstract class AuthenticationCallback : Java.Lang.Object
    {
      public virtual void OnAuthenticationError(int errMsgId, Java.Lang.ICharSequence errString)
      {
      }

      public virtual void OnAuthenticationFailed()
      {
      }

      public virtual void OnAuthenticationHelp(int helpMsgId, Java.Lang.ICharSequence helpString)
      {
      }

      public virtual void OnAuthenticationSucceeded(AuthenticationResult result)
      {
      }
    }
  }
}

namespace Android.Support.V4.Content
{
  // Delivers broadcasts sent inside the app to the receivers registered for their action.
  public sealed class LocalBroadcastManager : Java.Lang.Object
  {
    static LocalBroadcastManager instance;
    readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> receivers = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();
    readonly Context context;

    LocalBroadcastManager(Context context)
    {
      this.context = context;
    }

    public static LocalBroadcastManager GetInstance(Context context) => instance ??= new LocalBroadcastManager(context?.ApplicationContext ?? context);

    public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
    {
      lock (receivers)
        receivers.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(receiver, filter));
    }

    public void UnregisterReceiver(BroadcastReceiver receiver)
    {
      lock (receivers)
        receivers.RemoveAll(r => r.Key == receiver);
    }

    /// <summary>
    /// Receivers run at once on the calling thread, before this returns, and a filter matches on
    /// action alone. Android's LocalBroadcastManager queues the intent for the main thread (only
    /// SendBroadcastSync delivers at once) and also matches type, data and categories.
    /// </summary>
    public bool SendBroadcast(Intent intent)
    {
      List<BroadcastReceiver> matching;
      lock (receivers)
        matching = receivers.FindAll(r => r.Value.HasAction(intent.Action)).ConvertAll(r => r.Key);
      foreach (var receiver in matching)
        receiver.OnReceive(context, intent);
      return matching.Count > 0;
    }
  }
}

namespace Android.Support.V4.App
{
  public sealed class NotificationManagerCompat : Java.Lang.Object
  {
    NotificationManagerCompat()
    {
    }

    public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

    /// <summary>
    /// Always true; Android reports whether the user has turned the app's notifications off.
    /// </summary>
    public bool AreNotificationsEnabled() => true;
  }
}

namespace Android.Support.V7.Widget
{
  public class AppCompatTextView : Android.Widget.TextView
  {
    public AppCompatTextView(Context context) : base(context)
    {
    }
  }
}
