namespace Zallaria.Infrastructure.Permissions.Models
{
    /// <summary>
    /// The immunization record an alternate edit page works on; the code only casts to it.
    /// </summary>
    public class UserImmunizations2
    {
    }
}
