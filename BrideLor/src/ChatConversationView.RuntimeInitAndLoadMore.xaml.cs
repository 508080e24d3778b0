/*
 * Loads the page's XAML at runtime, copies named elements into fields, and builds a list row
 * holding a button bound to the page's view model for loading older messages. Styles are looked up
 * in page resources first, then in application resources.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor {
    public partial class ChatConversationView : global::Xamarin.Forms.ContentPage {
        
        private void __InitComponentRuntime() {
            // The XAML must be loaded before the FindByName lookups below, since those names only
            // exist once it is parsed.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ChatConversationView));
            vwChatConversation = this.FindByName<global::Xamarin.Forms.ContentPage>("vwChatConversation");
            closepage = this.FindByName<global::FFImageLoading.Svg.Forms.SvgCachedImage>("closepage");
            ConversationsList = this.FindByName<global::Xamarin.Forms.ListView>("ConversationsList");
            ChatEntryView = this.FindByName<global::BrideLor.ChatInputView>("ChatEntryView");
        }

        private DataTemplate CreateLoadMoreTemplate() {
            return new DataTemplate(() => {
                var loadMoreButton = new Button {
                    StyleId = "LoadMoreButton",
                    AutomationId = "LoadMoreButton",
                    Margin = new Thickness(15, 5, 15, 10),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The source is the page, not the cell, so the path reaches the page's view model.
                // vwChatConversation must already be assigned when a row is created.
                loadMoreButton.SetBinding(Button.TextProperty, new Binding("BindingContext.LoadingConversationsMessage", source: vwChatConversation));
                loadMoreButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.LoadOlderMessagesCommand", source: vwChatConversation));
                loadMoreButton.Style = FindStyle("WhiteButton");

                var grid = new Grid { Padding = new Thickness(0, 5, 0, 10) };
                grid.Children.Add(loadMoreButton);

                return new ViewCell { View = grid };
            });
        }

        private Style FindStyle(string key) {
            // Returns null when the key is missing in both dictionaries or the value found is not
            // a Style.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
