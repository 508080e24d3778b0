// Stand-in for Mono.Android's Java exceptions (Java.Lang.Throwable, Exception, RuntimeException).
namespace Java.Lang
{
  public class Throwable : System.Exception
  {
    public Throwable()
    {
    }

    public Throwable(string message) : base(message)
    {
    }
  }

  public class Exception : Throwable
  {
    public Exception()
    {
    }

    public Exception(string message) : base(message)
    {
    }
  }

  public class RuntimeException : Exception
  {
    public RuntimeException()
    {
    }

    public RuntimeException(string message) : base(message)
    {
    }
  }

  public class IllegalStateException : RuntimeException
  {
    public IllegalStateException()
    {
    }

    public IllegalStateException(string message) : base(message)
    {
    }
  }
}
