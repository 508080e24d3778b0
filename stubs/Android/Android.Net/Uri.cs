// Stand-in for Android.Net.Uri: a parsed URI reference.
namespace Android.Net
{
  public class Uri : Java.Lang.Object
  {
    readonly string text;

    Uri(string text)
    {
      this.text = text;
      // Android ignores a colon after '/', '?' or '#'; this stub does not.
      int colon = text.IndexOf(':');
      Scheme = colon > 0 ? text.Substring(0, colon) : null;
    }

    public string Scheme { get; }

    public static Uri Parse(string uriString) => new Uri(uriString ?? throw new System.ArgumentNullException(nameof(uriString)));

    public override string ToString() => text;
  }
}
