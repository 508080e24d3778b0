// Stand-in for Android.Content.Res.AssetManager: the app's assets; none ship with this build, so opening one fails as a missing asset would.
using System.IO;

namespace Android.Content.Res
{
  public class AssetManager : Java.Lang.Object
  {
    public virtual Stream Open(string fileName) => throw new Java.IO.FileNotFoundException(fileName);

    public virtual string[] List(string path) => new string[0];
  }
}
