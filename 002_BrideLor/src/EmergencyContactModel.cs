namespace BrideLor
{
    /// <summary>
    /// An employee's emergency contact, sent to the add and update calls; the code only passes
    /// it along.
    /// </summary>
    public class EmergencyContactModel
    {
    }
}
