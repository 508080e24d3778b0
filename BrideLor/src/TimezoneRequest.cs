namespace BrideLor
{
    /// <summary>
    /// Asks for a company's time settings by its company code.
    /// </summary>
    public class TimezoneRequest
    {
        public string CompanyCode { get; set; }
    }
}
