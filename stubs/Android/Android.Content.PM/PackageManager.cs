// Stand-in for Android.Content.PM.PackageManager: package queries answer plainly (version "1.0", code 1).
namespace Android.Content.PM
{
  public class PackageManager : Java.Lang.Object
  {
    public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
    {
      return new PackageInfo { PackageName = packageName };
    }

    public virtual PackageInfo GetPackageInfo(string packageName, int flags)
    {
      return new PackageInfo { PackageName = packageName };
    }
  }

  public class PackageInfo : Java.Lang.Object
  {
    public string PackageName { get; set; }

    public string VersionName { get; set; } = "1.0";

    public int VersionCode { get; set; } = 1;

    public long LongVersionCode => VersionCode;
  }

  [System.Flags]
  public enum PackageInfoFlags
  {
    Activities = 1,
    MetaData = 128,
  }
}
