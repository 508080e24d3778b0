namespace BrideLor
{
    /// <summary>
    /// A relationship an emergency contact can have to the employee; the code only keeps the list.
    /// </summary>
    public class RelationshipType
    {
    }
}
