// Stand-in for Android.App.PendingIntent: an intent handed to a notification, kept for whoever opens it.
using System;
using Android.Content;

namespace Android.App
{
  [Flags]
  public enum PendingIntentFlags
  {
    OneShot = 1073741824,
    NoCreate = 536870912,
    CancelCurrent = 268435456,
    UpdateCurrent = 134217728,
    Immutable = 67108864,
  }

  public sealed class PendingIntent : Java.Lang.Object
  {
    PendingIntent(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
    {
      Context = context;
      RequestCode = requestCode;
      Intent = intent;
      Flags = flags;
    }

    public Context Context { get; }

    public int RequestCode { get; }

    public Intent Intent { get; }

    public PendingIntentFlags Flags { get; }

    /// <summary>
    /// Always new here; Android reuses a matching one, or gives null with NoCreate.
    /// </summary>
    public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
      new PendingIntent(context, requestCode, intent, flags);
  }
}
