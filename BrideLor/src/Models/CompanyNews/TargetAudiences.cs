namespace  BrideLor.Models.CompanyNews
{
    /// <summary>
    /// Available Target Audiences.
    /// </summary>
    public enum TargetAudiences
    {
        /// <summary>
        /// Everyone (including terminated employees).
        /// </summary>
        Everyone,

        /// <summary>
        /// Only current / active employees.
        /// </summary>
        Employees
    }
}
