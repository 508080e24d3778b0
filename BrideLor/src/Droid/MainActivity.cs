/*
 * Android entry activity for a Xamarin.Forms app, plus three custom renderers registered by the
 * assembly attributes below. OnCreate sets the Forms layouts, fonts, version and screen info,
 * AppCenter crash reporting, third-party renderers, Play Services and fingerprint checks, then
 * loads the shared app with an account store. The lifecycle overrides share state through
 * Util.Instance and BrideLorMainApp.Instance: OnResume and OnPause toggle AppResumed, OnResume
 * turns a pending push message into a page request over MessagingCenter, and OnRestart may start a
 * biometric login. The static typefaces are loaded in OnCreate and handed out by ComponentFont,
 * which SearchBarV2Renderer calls, so they must be loaded before that renderer runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gms.Common;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Hardware.Fingerprint;
using Android.Util;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using BrideLor.Configuration;
using Plugin.Permissions;
using Filter = Com.Telerik.Widget.Calendar.CalendarDayCellFilter;
using Telerik.XamarinForms.InputRenderer.Android;
using Xamarin.Auth;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Android.App.Application;
using Boolean = Java.Lang.Boolean;
using Color = Android.Graphics.Color;
using Environment = Android.OS.Environment;
using Uri = Android.Net.Uri;
using Firebase;

[assembly: ExportRenderer(typeof(Telerik.XamarinForms.Input.RadCalendar), typeof(BrideLor.Droid.OverrideCalendarRenderer))]
[assembly: ExportRenderer(typeof(BrideLor.CustomEditor), typeof(BrideLor.Droid.CustomEditorRenderer))]
[assembly: ExportRenderer(typeof(BrideLor.SearchBarV2), typeof(BrideLor.Droid.SearchBarV2Renderer))]
namespace BrideLor.Droid
{
  /// <summary>
  /// SingleTop makes a relaunch reuse the running instance, and the listed configuration changes
  /// are handled without recreating the activity; SplashTheme is only the starting theme, since
  /// OnApplyThemeResource substitutes MainTheme.
  /// </summary>
  [Activity(Theme = "@style/SplashTheme", Icon = "@drawable/app_icon", MainLauncher = true,
    LaunchMode = LaunchMode.SingleTop, ConfigurationChanges = ConfigChanges.Orientation |
                                                              ConfigChanges.KeyboardHidden |
                                                              ConfigChanges.ScreenSize,
    ScreenOrientation = ScreenOrientation.Portrait)]
  public class MainActivity : FormsAppCompatActivity
  {
    /// <summary>
    /// These stay null until InitializeFonts runs in OnCreate; ComponentFont returns them by name.
    /// </summary>
    public static Typeface fontBlack;
    public static Typeface fontBlackItalic;
    public static Typeface fontBold;
    public static Typeface fontBoldItalic;
    public static Typeface fontBook;
    public static Typeface fontItalic;
    public static Typeface fontLight;
    public static Typeface fontLightItalic;
    /// <summary>
    /// Path of a file shared with request code ShareDocumentId; OnActivityResult deletes it when
    /// that request returns.
    /// </summary>
    static string _externalFilePath;
    const int ShareDocumentId = 1000;
    IFingerprintAuthentication _fingerprintInterface;
    /// <summary>
    /// Assigned at the start of OnCreate, before base.OnCreate, so code running during
    /// initialization can already reach the activity through CurrentActivity.
    /// </summary>
    private static MainActivity instance;

    public static MainActivity CurrentActivity
    {

      get
      {
        return instance;
      }

    }

    protected override void OnApplyThemeResource(Resources.Theme theme, int resId, bool first)
    {
      // The requested resId is ignored and MainTheme is always applied, which replaces the splash
      // theme once the activity applies its theme.
      base.OnApplyThemeResource(theme, Resource.Style.MainTheme, first);
    }

    protected override void OnCreate(Bundle savedInstanceState)
    {
      // These must be set before base.OnCreate and LoadApplication so Forms inflates these toolbar
      // and tab layouts.
      FormsAppCompatActivity.ToolbarResource = Resource.Layout.toolbar;
      FormsAppCompatActivity.TabLayoutResource = Resource.Layout.tabs;

      // An exception anywhere in setup is reported instead of crashing, but every later step is
      // skipped, so fonts or the loaded app may be missing.
      try
      {
        instance = this;
        base.OnCreate(savedInstanceState);
        Forms.Init(this, savedInstanceState);

        // With an already valid session the activity finishes here without loading the app or
        // running any of the setup below.
        if (Util.Instance.HasValidSession(false))
        {
          Finish();
          return;
        }

        InitializeFonts();
        GetAppVersionInfo();
        RegisterForCrashLogs();
        
        OxyPlot.Xamarin.Forms.Platform.Android.PlotViewRenderer.Init();
        FFImageLoading.Forms.Platform.CachedImageRenderer.Init(true);
        LabelHtml.Forms.Plugin.Droid.HtmlLabelRenderer.Initialize();
        Util.Instance.ResourcePath = "resource://BrideLor.Droid.Resources.";
        // When the error is not user-resolvable this call finishes the activity, yet the remaining
        // setup below still runs.
        IsPlayServicesAvailable();

        PullToRefreshLayoutRenderer.Init();

        // DependencyService works only after Forms.Init; the fetched implementation is used by
        // OnRestart to start biometric login.
        _fingerprintInterface = DependencyService.Get<IFingerprintAuthentication>();
        CheckIfDeviceSupportsFingerprint();

        var accountStore = AccountStore.Create(ApplicationContext);
        LoadApplication(new BrideLorMainApp(accountStore));
        // Firebase is initialized only after LoadApplication has returned.
        FirebaseApp.InitializeApp(this);
      }
      catch (Exception e)
      {
        Logger.ReportException(e);
      }
    }

    protected override void OnResume()
    {
      base.OnResume();
      // AppResumed is true from OnResume until the next OnPause.
      Util.Instance.AppResumed = true;
      // Rechecked on each resume because fingerprints may have been enrolled or removed in system
      // settings while the app was away.
      CheckIfDeviceSupportsFingerprint();
        

      // Set regardless of session state, before the session check below.
      if (Util.Instance.MessageType == "Employee Shoutout Received")
        Util.Instance.ChangeRecognitionFilterToReceived = true;


      // A pending notification is routed only with a valid session; otherwise MessageType is kept
      // and handled on a later resume.
      if (Util.Instance.MessageType != null && Util.Instance.HasValidSession(false))
      {
        var pageName = PushNotificationsHelper.GetNotificationFeaturePageName();

        // Cleared before sending, even when pageName is null, so the same notification does not
        // navigate again on the next resume.
        Util.Instance.MessageType = null;

        try
        {
          if (pageName != null)
            MessagingCenter.Send<string, string>("Navigation", "ShowPage", pageName);
        }
        catch (Exception e)
        {
          Logger.ReportException(e);
        }
      }
    }

    protected override void OnPause()
    {
      base.OnPause();
      Util.Instance.AppResumed = false;
    }

    protected override void OnRestart()
    {
      base.OnRestart();

      var hasValidSession = Util.Instance.HasValidSession(false);

      // Without a session and outside MFA, metadata is checked first and OnMetadata is read after
      // that call; the biometric prompt then needs enrolled fingerprints, the user setting
      // enabled, no metadata screen and an unchanged username.
      if (!BrideLorMainApp.Instance.OnMFA && !hasValidSession)
      {
        BrideLorMainApp.Instance.CheckForMetadata();

        if (Util.Instance.IsBiometryConfiguredOnDevice
            && Settings.BiometricAuthenticationEnabled
            && !BrideLorMainApp.Instance.OnMetadata
            && !Util.Instance.UsernameChanged)
        {
          _fingerprintInterface.AuthenticateUser();
          MessagingCenter.Send<string>("AppResumed", "RefreshLoginView");
        }
      }
      else if (hasValidSession && BrideLorMainApp.Instance.OpenAppSettings)
      {
        // With a session, returning from the app settings screen asks the notifications switch to
        // refresh, since permissions may have changed there.
        MessagingCenter.Send<string>("AppResumed", "RefreshNotificationsSwitch");
      }
    }

    protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
    {
      // The shared file is deleted whatever resultCode the receiving app returned.
      if (requestCode == ShareDocumentId)
      {
        if (File.Exists(_externalFilePath))
        {
          File.Delete(_externalFilePath);
        }
      }

      base.OnActivityResult(requestCode, resultCode, data);
    }

    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
    {
      base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
      // Forwarding lets Plugin.Permissions complete the permission requests it is waiting on.
      PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
    }

    public void CheckIfDeviceSupportsFingerprint()
    {
      try
      {
        // If fm is null both flags become false; if a call throws, the flags keep their previous
        // values.
        var fm = FingerprintManagerCompat.From(ApplicationContext);

        Util.Instance.CanDeviceSupportBiometry = fm != null && fm.IsHardwareDetected;
        Util.Instance.IsBiometryConfiguredOnDevice = fm != null && fm.HasEnrolledFingerprints;
      }
      catch (Exception e)
      {
        Logger.ReportException(e);
      }
    }

    void InitializeFonts()
    {
      // Each file is read from the Android assets folder; a missing file throws, which OnCreate
      // catches.
      fontBlack = Typeface.CreateFromAsset(ApplicationContext.Assets, "GrapheinPro-Black.otf");
      fontBlackItalic = Typeface.CreateFromAsset(ApplicationContext.Assets, "GrapheinPro-BlackItalic.otf");
      fontBold = Typeface.CreateFromAsset(ApplicationContext.Assets, "GrapheinPro-Bold.otf");
      fontBoldItalic = Typeface.CreateFromAsset(ApplicationContext.Assets, "GrapheinPro-BoldItalic.otf");
      fontBook = Typeface.CreateFromAsset(ApplicationContext.Assets, "GrapheinPro-Book.otf");
      fontItalic = Typeface.CreateFromAsset(ApplicationContext.Assets, "GrapheinPro-Italic.otf");
      fontLight = Typeface.CreateFromAsset(ApplicationContext.Assets, "GrapheinPro-Light.otf");
      fontLightItalic = Typeface.CreateFromAsset(ApplicationContext.Assets, "GrapheinPro-LightItalic.otf");
    }

    void GetAppVersionInfo()
    {
      BrideLorMainApp.AppVersion =
          ApplicationContext.PackageManager.GetPackageInfo(ApplicationContext.PackageName, 0).VersionName;
      BrideLorMainApp.AppBuildNumber = ApplicationContext.PackageManager
          .GetPackageInfo(ApplicationContext.PackageName, 0).VersionCode.ToString();

      // Pixels are converted to dp and truncated, e.g. 1080 px at density 2.625 gives 411.43,
      // stored as 411.
      BrideLorMainApp.ScreenWidth = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);
      BrideLorMainApp.ScreenHeight = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density);
    }

    void RegisterForCrashLogs()
    {
      AppCenter.LogLevel = LogLevel.Verbose;
      // The attachment callback is set before AppCenter.Start so it is in place when crash reports
      // are sent.
      Crashes.GetErrorAttachments = GetErrorAttachments;

      AppCenter.Start(AppConfiguration.Instance.AppKey_Android,
          typeof(Analytics), typeof(Crashes));

      // These continuations only log, running after each task completes, and do not block startup.
      AppCenter.GetInstallIdAsync().ContinueWith(installId => {
        AppCenterLog.Info("AppCenterLog", $"AppCenter.InstallId={installId.Result}");
      });

      Crashes.HasCrashedInLastSessionAsync().ContinueWith(hasCrashed => {
        AppCenterLog.Info("AppCenterLog", $"Crashes.HasCrashedInLastSession={hasCrashed.Result}");
      });

      Crashes.GetLastSessionCrashReportAsync().ContinueWith(report => {
        AppCenterLog.Info("AppCenterLog", $"Crashes.LastSessionCrashReport.Exception={report.Result?.Exception}");
      });

      Logger.TrackEvent($"User App Version {BrideLorMainApp.AppVersion} Build {BrideLorMainApp.AppBuildNumber}");

      // Reports the innermost base exception; if the cast or the reporting throws, that error is
      // reported instead.
      AppDomain.CurrentDomain.UnhandledException += (sender, e) => {
        try
        {
          Logger.ReportException(((Exception)e.ExceptionObject).GetBaseException());
        }
        catch (Exception ex)
        {
          Logger.ReportException(ex);
        }
      };
    }

    /// <summary>
    /// Any failure to look up the package, not only NameNotFoundException, counts as not installed.
    /// </summary>
    public bool IsAppInstalled(string packageName)
    {
      try
      {
        PackageManager.GetPackageInfo(packageName, PackageInfoFlags.Activities);
        return true;
      }
      catch (PackageManager.NameNotFoundException)
      {
        return false;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Matching is exact and case-sensitive; null or an unknown name falls back to Book, and the
    /// result is null if the fonts are not loaded yet.
    /// </summary>
    public static Typeface ComponentFont(string fontName)
    {
      if (string.Equals("Black", fontName))
        return fontBlack;
      if (string.Equals("BlackItalic", fontName))
        return fontBlackItalic;
      if (string.Equals("Bold", fontName))
        return fontBold;
      if (string.Equals("BoldItalic", fontName))
        return fontBoldItalic;
      if (string.Equals("Book", fontName))
        return fontBook;
      if (string.Equals("Italic", fontName))
        return fontItalic;
      if (string.Equals("Light", fontName))
        return fontLight;
      if (string.Equals("LightItalic", fontName))
        return fontLightItalic;
      return fontBook;
    }

    public bool IsPlayServicesAvailable()
    {
      int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
      if (resultCode != ConnectionResult.Success)
      {
        // A user-resolvable error is only logged and the activity keeps running; any other failure
        // finishes it. Both cases return false.
        if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
          System.Console.WriteLine(GoogleApiAvailability.Instance.GetErrorString(resultCode));
        else
        {
          System.Console.WriteLine("This device is not supported");
          Finish();
        }

        return false;
      }

      System.Console.WriteLine("Google Play Services is available.");
      return true;
    }

    public IEnumerable<ErrorAttachmentLog> GetErrorAttachments(ErrorReport report)
    {
      // Each crash report gets the stored last-login text attached as userinfo.txt.
      yield return ErrorAttachmentLog.AttachmentWithText(Settings.LastLoginInfo, "userinfo.txt");
    }
  }

  /// <summary>
  /// Hides the calendar title, localizes day names to the app language and restyles day-name, date
  /// and other-month cells.
  /// </summary>
  public class OverrideCalendarRenderer : CalendarRenderer
  {
    public OverrideCalendarRenderer(Context context) : base(context)
    {
    }

    protected override void OnElementChanged(
      ElementChangedEventArgs<Telerik.XamarinForms.Input.RadCalendar> e)
    {
      base.OnElementChanged(e);

      // Control is null when there is no native view, so no styling is applied.
      if (Control == null)
        return;

      Control.ShowTitle = false;

      // Only the first two characters of the culture name form the locale, e.g. "fr-CA" becomes
      // "fr".
      var myLocale = new Java.Util.Locale(new System.Globalization.CultureInfo(BrideLorMainApp.Language).ToString()
        .Substring(0, 2));

      Control.Locale = myLocale;
      // Redraws the calendar so the new locale's day and month names take effect.
      Control.UpdateCalendar();

      var dayNameFilter = new Filter
      {
        CellType = Com.Telerik.Widget.Calendar.CalendarCellType.DayName
      };
      Control.AddDayCellStyle(new Com.Telerik.Widget.Calendar.CalendarDayCellStyle { Filter = dayNameFilter });

      var numberFilter = new Filter
      {
        CellType = Com.Telerik.Widget.Calendar.CalendarCellType.Date
      };
      Control.AddDayCellStyle(new Com.Telerik.Widget.Calendar.CalendarDayCellStyle
      {
        Filter = numberFilter,
        TextPosition = new Java.Lang.Integer((int)GravityFlags.Center),
        FontName = "sans-serif",
        TextColor = new Java.Lang.Integer(AppConstants.ColorGray2.ToAndroid())
      });

      // This filter also requires IsFromCurrentMonth false, so it picks out dates outside the
      // shown month and greys them on a transparent background.
      var otherMonthFilter = new Filter
      {
        CellType = Com.Telerik.Widget.Calendar.CalendarCellType.Date,
        IsFromCurrentMonth = Boolean.False
      };
      Control.AddDayCellStyle(new Com.Telerik.Widget.Calendar.CalendarDayCellStyle
      {
        Filter = otherMonthFilter,
        TextColor = new Java.Lang.Integer(AppConstants.ColorGray5.ToAndroid()),
        BackgroundColor = new Java.Lang.Integer(Xamarin.Forms.Color.Transparent.ToAndroid())
      });
    }
  }

  public class CustomEditorRenderer : EditorRenderer
  {
    public CustomEditorRenderer(Context context) : base(context)
    {
    }

    protected override void OnElementChanged(
      ElementChangedEventArgs<Editor> e)
    {
      base.OnElementChanged(e);

      // A transparent background removes the default Android editor underline.
      Control?.SetBackgroundColor(Android.Graphics.Color.Transparent);
    }
  }

  public class SearchBarV2Renderer : EntryRenderer
  {
    public SearchBarV2Renderer(Context context) : base(context)
    {
    }

    protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
    {
      base.OnElementChanged(e);

      if (Control == null)
        return;

      Control.SetBackgroundResource(Resource.Drawable.search_form);

      var scale = Application.Context.Resources.DisplayMetrics.Density;
      // dp are converted to pixels with +0.5 rounding, e.g. density 2.625 gives 20 dp as 53 px and
      // 40 dp as 105 px.
      var paddingLeft = (int)(20.0f * scale + 0.5f);
      var paddingRight = (int)(40.0f * scale + 0.5f);
      Control.SetPadding(paddingLeft, Control.PaddingTop, paddingRight, Control.PaddingBottom);

      Control.Gravity = GravityFlags.CenterVertical;
      Control.Typeface = MainActivity.ComponentFont("Book");

      var gd = new GradientDrawable();
      gd.SetShape(ShapeType.Rectangle);
      // Stroke width 5 and corner radius 4 are raw pixels, not scaled by density.
      gd.SetStroke(5, AppConstants.ColorGray5.ToAndroid());
      gd.SetCornerRadius(4);

      // The handlers capture gd, so focus turns this drawable's border blue and losing focus turns
      // it back grey; NewElement is null when the renderer is detached.
      if (e.NewElement != null)
      {
        e.NewElement.Unfocused += (sender, evt) => {
          gd.SetStroke(5, AppConstants.ColorGray5.ToAndroid());
        };

        e.NewElement.Focused += (sender, evt) => {
          gd.SetStroke(5, AppConstants.ColorBlue2.ToAndroid());
        };
      }

      Control.SetBackground(gd);
    }
  }
}
