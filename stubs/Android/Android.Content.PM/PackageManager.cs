// Stand-in for Android.Content.PM.PackageManager: only this app is installed (version "1.0", code 1); asking for any
// other package throws NameNotFoundException as Android does.
namespace Android.Content.PM
{
  public class PackageManager : Java.Lang.Object
  {
    public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
    {
      if (packageName != Context.AppPackageName)
        throw new NameNotFoundException(packageName);
      return new PackageInfo { PackageName = packageName };
    }

    public class NameNotFoundException : Android.Util.AndroidException
    {
      public NameNotFoundException(string name) : base(name)
      {
      }
    }
  }

  public class PackageInfo : Java.Lang.Object
  {
    public string PackageName { get; set; }

    public string VersionName { get; set; } = "1.0";

    public int VersionCode { get; set; } = 1;
  }

  [System.Flags]
  public enum PackageInfoFlags
  {
    Activities = 1,
    MetaData = 128,
  }
}
