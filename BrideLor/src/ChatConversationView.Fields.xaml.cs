/*
 * Named elements of the chat conversation page: the close icon, the message list and the message
 * entry box.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class ChatConversationView
    {
        private ContentPage vwChatConversation;
        private SvgCachedImage closepage;
        private ListView ConversationsList;
        private ChatInputView ChatEntryView;
    }
}
