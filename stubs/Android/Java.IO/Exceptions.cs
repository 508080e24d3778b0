// Stand-in for Java.IO exceptions.
namespace Java.IO
{
  public class IOException : Java.Lang.Exception
  {
    public IOException()
    {
    }

    public IOException(string message) : base(message)
    {
    }
  }

  public class FileNotFoundException : IOException
  {
    public FileNotFoundException(string message) : base(message)
    {
    }
  }
}
