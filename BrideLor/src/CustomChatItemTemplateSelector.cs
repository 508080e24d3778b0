/*
 * Chooses which of four templates renders a chat list item from its TemplateType, so incoming,
 * outgoing, break and load-previous rows can look different.
 */
using Xamarin.Forms;
using static BrideLor.AppConstants;

namespace BrideLor
{
    public class CustomChatItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate LoadPreviousTemplate { get; set; }

        public DataTemplate IncomingTemplate { get; set; }

        public DataTemplate BreakTemplate { get; set; }

        public DataTemplate OutgoingTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            SimpleChatItem messageVm = item as SimpleChatItem;
            if (messageVm == null)
            {
                // Items that are not SimpleChatItem, including null, get no template.
                return null;
            }

            // IncomingTemplate is the fallback for a TemplateType outside the four cases; a
            // template property left unset yields null for its case.
            var dataTemplate = this.IncomingTemplate;
            switch (messageVm.TemplateType)
            {
                case ChatTemplateType.LoadPrevious:
                    dataTemplate = LoadPreviousTemplate;
                    break;
                case ChatTemplateType.Incoming:
                    dataTemplate = IncomingTemplate;
                    break;
                case ChatTemplateType.Break:
                    dataTemplate = BreakTemplate;
                    break;
                case ChatTemplateType.Outgoing:
                    dataTemplate = OutgoingTemplate;
                    break;
            }
            return dataTemplate;
        }
    }
}
