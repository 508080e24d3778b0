/*
 * Walks the public channel list page by page. For each descriptor on a page it fetches the full
 * channel. If more pages remain, it requests the next page with a new paginator listener that
 * carries the same client, so every page is visited in turn.
 */
using Com.Twilio.Chat;

namespace BrideLor.Droid
{
    public class PublicChannelPaginatorCallbackListener : CallbackListener<Paginator<ChannelDescriptor>>
    {
        private ChatClient chatClient;

        public PublicChannelPaginatorCallbackListener(ChatClient result)
        {
            chatClient = result;
        }

        public override void OnError(ErrorInfo errorInfo)
        {
            // The client is included only to identify the failing request in the log.
            Logger.ReportError($"{nameof(PublicChannelPaginatorCallbackListener)}: {chatClient} {errorInfo}");
        }

        public override void OnSuccess(Paginator<ChannelDescriptor> result)
        {
            foreach (var item in result.Items)
            {
                item.GetChannel(new PublicChannelCallbackListener());
            }

            if (result.HasNextPage)
            {
                result.RequestNextPage(new PublicChannelPaginatorCallbackListener(chatClient));
            }
        }
    }
    
    /// <summary>
    /// Listener for single public channel fetches. Nothing is done with the returned channel.
    /// </summary>
    class PublicChannelCallbackListener : CallbackListener<Channel>
    {
        public override void OnSuccess(Channel result) 
        {
        }
    }
}
