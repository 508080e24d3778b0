namespace BrideLor.Interfaces
{
    /// <summary>
    /// The provider interface for an alert adapter.
    /// </summary>
    public interface IAlertAdapter
    {
        /// <summary>
        /// Display a simple alert with an acknowledge button.
        /// </summary>
        /// <param name="title">Alert title</param>
        /// <param name="message">Alert message</param>
        /// <param name="cancel">Acknowledge button</param>
        /// <returns></returns>
        System.Threading.Tasks.Task DisplayAlert(string title, string message, string cancel);

        /// <summary>
        /// Display an alert allowing the user to make a choice.
        /// </summary>
        /// <param name="title">Alert title</param>
        /// <param name="message">Alert message</param>
        /// <param name="accept">Accept button</param>
        /// <param name="cancel">Cancel button</param>
        /// <returns></returns>
        System.Threading.Tasks.Task<bool> DisplayAlert(string title, string message, string accept, string cancel);
    }
}
