/*
 * Shows alerts, yes/no questions, option lists and toasts without touching any page directly. Each
 * dialog method packs its text and callback into a FormsToolkit message object and sends it
 * through MessagingService under a key ("DisplayAlert", "DisplayQuestion" or "DisplayOption").
 * Whatever subscribes to that key must display the dialog and invoke OnCompleted. The
 * WithDictionaryData variants first replace each key argument with its resource text through
 * ResourceHandler. Toasts skip messaging and go straight to an IToast implementation.
 */
#region

using System;
using FormsToolkit;
using Xamarin.Forms;

#endregion

namespace BrideLor
{
    internal static class AlertsHelper
    {
        /// <summary>
        /// Resolved once, when the class is first used, and shared by every ShowToast call.
        /// </summary>
        private static readonly IToast _toastInterface = DependencyService.Get<IToast>();

        /// <summary>
        /// Shows the same generic error for any exception, built from the resource keys "Error",
        /// "UnknownError" and "AlertOk".
        /// </summary>
        public static void DisplayExceptionMessage(Exception exception)
        {
            DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
        }

        /// <summary>
        /// Each argument is a resource key resolved with GetPropertyValue, while the question
        /// variants use GetControlValue instead; type is the key for the button text.
        /// </summary>
        public static void DisplayAlertWithDictionaryData(string title, string message, string type, Action action = null)
        {
            DisplayAlert(ResourceHandler.GetPropertyValue(title),
                ResourceHandler.GetPropertyValue(message), ResourceHandler.GetPropertyValue(type), action);
        }

        /// <summary>
        /// The button text goes into Cancel, so the alert has that single button; action may be
        /// null.
        /// </summary>
        public static void DisplayAlert(string title, string message, string buttonText, Action action = null)
        {
            MessagingService.Current.SendMessage("DisplayAlert",
                new MessagingServiceAlert
                {
                    Title = title,
                    Message = message,
                    Cancel = buttonText,
                    OnCompleted = action
                });
        }

        /// <summary>
        /// Negative is left unset, so any second button is up to the subscriber of
        /// "DisplayQuestion".
        /// </summary>
        public static void DisplayQuestion(string title, string message, string accept, Action<bool> action)
        {
            MessagingService.Current.SendMessage("DisplayQuestion",
                new MessagingServiceQuestion
                {
                    Title = title,
                    Question = message,
                    Positive = accept,
                    OnCompleted = action
                });
        }

        /// <summary>
        /// Looks up all three keys before sending, so the message carries display text rather than
        /// keys.
        /// </summary>
        public static void DisplayQuestionWithDictionaryData(string title, string message, string accept,
            Action<bool> action)
        {
            var titleValue = ResourceHandler.GetControlValue(title);
            var messageValue = ResourceHandler.GetControlValue(message);
            var acceptValue = ResourceHandler.GetControlValue(accept);
            MessagingService.Current.SendMessage("DisplayQuestion",
                new MessagingServiceQuestion
                {
                    Title = titleValue,
                    Question = messageValue,
                    Positive = acceptValue,
                    OnCompleted = action
                });
        }

        /// <summary>
        /// Same as the three-text overload, but also sets Negative for an explicit second button.
        /// </summary>
        public static void DisplayQuestion(string title, string message, string accept, string cancel,
            Action<bool> action)
        {
            MessagingService.Current.SendMessage("DisplayQuestion",
                new MessagingServiceQuestion
                {
                    Title = title,
                    Question = message,
                    Positive = accept,
                    Negative = cancel,
                    OnCompleted = action
                });
        }

        public static void DisplayQuestionWithDictionaryData(string title, string message, string accept,
            string cancel, Action<bool> action)
        {
            var titleValue = ResourceHandler.GetControlValue(title);
            var messageValue = ResourceHandler.GetControlValue(message);
            var acceptValue = ResourceHandler.GetControlValue(accept);
            var cancelValue = ResourceHandler.GetControlValue(cancel);
            MessagingService.Current.SendMessage("DisplayQuestion",
                new MessagingServiceQuestion
                {
                    Title = titleValue,
                    Question = messageValue,
                    Positive = acceptValue,
                    Negative = cancelValue,
                    OnCompleted = action
                });
        }

        /// <summary>
        /// Destruction is set to null, so the choice list carries no destructive entry.
        /// </summary>
        public static void DisplayChoice(string title, string cancel, string[] items, Action<string> action)
        {
            MessagingService.Current.SendMessage("DisplayOption",
                new MessagingServiceChoice
                {
                    Title = title,
                    Cancel = cancel,
                    Items = items,
                    Destruction = null,
                    OnCompleted = action
                });
        }

        /// <summary>
        /// By default the toast is shown as a success on a single line.
        /// </summary>
        public static void ShowToast(string toastMessage, bool isSuccess = true, bool isSingleLine = true)
        {
            _toastInterface.ShowToast(toastMessage, isSuccess, isSingleLine);
        }
    }
}
