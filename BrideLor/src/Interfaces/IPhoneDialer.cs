namespace BrideLor.Interfaces
{
    /// <summary>
    /// Open phone dialer with phone number present (but not pressed yet)
    /// </summary>
    public interface IPhoneDialer
    {
        /// <summary>
        /// Open phone dialer with phone number entered.
        /// </summary>
        /// <param name="phoneNumber">Phone number to be called. Dialer will display phone number, but not call.</param>
        void DialPhone(string phoneNumber);
    }
}
