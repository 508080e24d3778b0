/// <summary>
/// Three task outcomes, numbered 0 to 2 by declaration order.
/// </summary>
public enum TaskAction
{
    Approved,
    Denied,
    Canceled
}
