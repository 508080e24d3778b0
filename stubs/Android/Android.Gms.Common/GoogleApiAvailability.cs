// Stand-in for Play services' GoogleApiAvailability and ConnectionResult: Play services are available.
using Android.Content;

namespace Android.Gms.Common
{
  public class ConnectionResult : Java.Lang.Object
  {
    public const int Success = 0;
    public const int ServiceMissing = 1;
    public const int ServiceVersionUpdateRequired = 2;
    public const int ServiceDisabled = 3;
  }

  public class GoogleApiAvailability : Java.Lang.Object
  {
    public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

    /// <summary>
    /// Always Success, whatever the device; Android checks the installed Play services.
    /// </summary>
    public virtual int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

    public virtual bool IsUserResolvableError(int errorCode) =>
      errorCode == ConnectionResult.ServiceMissing || errorCode == ConnectionResult.ServiceVersionUpdateRequired || errorCode == ConnectionResult.ServiceDisabled;

    public virtual string GetErrorString(int errorCode)
    {
      switch (errorCode)
      {
        case ConnectionResult.Success: return "SUCCESS";
        case ConnectionResult.ServiceMissing: return "SERVICE_MISSING";
        case ConnectionResult.ServiceVersionUpdateRequired: return "SERVICE_VERSION_UPDATE_REQUIRED";
        case ConnectionResult.ServiceDisabled: return "SERVICE_DISABLED";
        default: return "UNKNOWN_ERROR_CODE(" + errorCode + ")";
      }
    }
  }
}
