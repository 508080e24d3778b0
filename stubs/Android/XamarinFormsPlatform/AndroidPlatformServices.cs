// Stand-in for Xamarin.Forms.Platform.Android's platform services: the headless Device.PlatformServices that Forms.Init installs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
  public class AndroidPlatformServices : IPlatformServices
  {
    static readonly HttpClient http = new HttpClient();
    readonly Activity activity;

    public AndroidPlatformServices(Activity activity)
    {
      this.activity = activity;
    }

    /// <summary>The URIs the app asked the phone to open (Device.OpenUri), oldest first.</summary>
    public static List<Uri> OpenedUris { get; } = new List<Uri>();

    public static bool QuitRequested { get; private set; }

    /// <summary>
    /// Always false here; Xamarin.Forms on Android compares the current looper with the main one.
    /// </summary>
    public bool IsInvokeRequired => false;

    /// <summary>
    /// Fixed at Light; Xamarin.Forms reads the night mode of the app's configuration.
    /// </summary>
    public OSAppTheme RequestedTheme => OSAppTheme.Light;

    public string RuntimePlatform => Device.Android;

    public void BeginInvokeOnMainThread(Action action)
    {
      MainThread.Post(action);
    }

    public Ticker CreateTicker()
    {
      return new MainThreadTicker();
    }

    public Assembly[] GetAssemblies()
    {
      // The app's assemblies are loaded before the registrar scans them for [assembly: Dependency/ExportRenderer].
      var app = activity?.GetType().Assembly;
      if (app != null)
        foreach (var name in app.GetReferencedAssemblies())
        {
          try
          {
            Assembly.Load(name);
          }
          catch (Exception)
          {
          }
        }

      var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
      if (app != null && !assemblies.Contains(app))
        assemblies.Add(app);
      return assemblies.ToArray();
    }

    public string GetHash(string input)
    {
      return GetMD5Hash(input);
    }

    public string GetMD5Hash(string input)
    {
      var hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
      return string.Concat(hash.Select(b => b.ToString("x2")));
    }

    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
    {
      // useOldSizes and the element type are ignored here, while Xamarin.Forms uses a separate
      // table of sizes when useOldSizes is set.
      switch (size)
      {
        case NamedSize.Micro:
          return 10;
        case NamedSize.Small:
          return 12;
        case NamedSize.Medium:
          return 18;
        case NamedSize.Large:
          return 22;
        case NamedSize.Body:
          return 16;
        case NamedSize.Caption:
          return 12;
        case NamedSize.Header:
          return 96;
        case NamedSize.Title:
          return 24;
        case NamedSize.Subtitle:
          return 16;
        default:
          return 14;
      }
    }

    public Color GetNamedColor(string name)
    {
      // Always Color.Default; Xamarin.Forms resolves the name to an Android system color.
      return Color.Default;
    }

    public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
    {
      return http.GetStreamAsync(uri, cancellationToken);
    }

    public IIsolatedStorageFile GetUserStoreForApplication()
    {
      // A folder under the temp path, not the app's isolated storage as in Xamarin.Forms.
      return new FolderStorage(Path.Combine(Path.GetTempPath(), "BrideLor.Droid.store"));
    }

    public void OpenUriAction(Uri uri)
    {
      // Only records the URI, while Xamarin.Forms starts an activity to view it.
      lock (OpenedUris)
        OpenedUris.Add(uri);
    }

    public void StartTimer(TimeSpan interval, Func<bool> callback)
    {
      MainThread.StartTimer(interval, callback);
    }

    public void QuitApplication()
    {
      QuitRequested = true;
      activity?.Finish();
    }

    public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
    {
      // Nothing is drawn, so native views take no room.
      return new SizeRequest(Size.Zero);
    }

    /// <summary>Animation frames, delivered through the main-thread queue about 60 times a second.</summary>
    class MainThreadTicker : Ticker
    {
      Timer timer;
      int queued;

      protected override void EnableTimer()
      {
        timer = new Timer(_ => {
          if (Interlocked.Exchange(ref queued, 1) == 0)
            MainThread.Post(() => {
              queued = 0;
              SendSignals(-1);
            });
        }, null, 16, 16);
      }

      protected override void DisableTimer()
      {
        timer?.Dispose();
        timer = null;
      }
    }

    /// <summary>The application's file store, a folder.</summary>
    class FolderStorage : IIsolatedStorageFile
    {
      readonly string root;

      public FolderStorage(string root)
      {
        this.root = root;
        Directory.CreateDirectory(root);
      }

      string Full(string path) => Path.Combine(root, path);

      public Task CreateDirectoryAsync(string path)
      {
        Directory.CreateDirectory(Full(path));
        return Task.CompletedTask;
      }

      public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

      public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

      public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

      public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
        Task.FromResult<Stream>(File.Open(Full(path), mode, access));

      public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
        Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
    }
  }
}
