// Stand-in for Android.Util.AndroidException: base of checked Android exceptions.
namespace Android.Util
{
  public class AndroidException : Java.Lang.Exception
  {
    public AndroidException()
    {
    }

    public AndroidException(string message) : base(message)
    {
    }
  }
}
