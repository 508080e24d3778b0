namespace BrideLor
{
    /// <summary>
    /// A name prefix or suffix value; the code only passes the lists along.
    /// </summary>
    public class SystemLookup
    {
    }
}
