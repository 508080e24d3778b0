/*
 * String constants that key the three kinds of message: a plain alert, a question and an option
 * choice.
 */
namespace BrideLor
{
    public static class MessageKeys
    {
        public const string DisplayAlert = "DisplayAlert";
        public const string DisplayQuestion = "DisplayQuestion";
        public const string DisplayOption = "DisplayOption";
    }
}
