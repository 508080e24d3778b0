// Stand-in for Java.Util's Locale and Date.
using System;

namespace Java.Util
{
  public class Locale : Java.Lang.Object
  {
    public Locale(string language)
    {
      // A null language becomes empty here, whereas Java throws NullPointerException.
      Language = language ?? string.Empty;
    }

    public Locale(string language, string country) : this(language)
    {
      Country = country ?? string.Empty;
    }

    public string Language { get; }

    public string Country { get; } = string.Empty;

    public override string ToString() => Country.Length > 0 ? Language + "_" + Country : Language;
  }

  public class Date : Java.Lang.Object
  {
    public Date()
    {
      Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public Date(long date)
    {
      Time = date;
    }

    // Milliseconds since 1970-01-01T00:00:00Z.
    public long Time { get; set; }
  }
}
