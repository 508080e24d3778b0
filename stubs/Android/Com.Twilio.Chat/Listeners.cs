// Stand-in for Twilio Programmable Chat for Android: listener bases and ErrorInfo.
namespace Com.Twilio.Chat
{
  public abstract class CallbackListener<T> : Java.Lang.Object
  {
    public abstract void OnSuccess(T result);

    public virtual void OnError(ErrorInfo errorInfo)
    {
    }
  }

  public abstract class StatusListener : Java.Lang.Object
  {
    public abstract void OnSuccess();

    public virtual void OnError(ErrorInfo errorInfo)
    {
    }
  }

  public class ErrorInfo : Java.Lang.Object
  {
    public ErrorInfo(int code, string message) : this(0, code, message)
    {
    }

    public ErrorInfo(int status, int code, string message)
    {
      Status = status;
      Code = code;
      Message = message;
    }

    public int Status { get; }

    public int Code { get; }

    public string Message { get; }

    public override string ToString() => $"Error {Code}: {Message}";
  }
}
