/*
 * Builds in code the view for one manager note: a vertical stack holding a label for the note's
 * source and a label for the comment in quote marks. Both labels get their text from the "Source"
 * and "Comment" properties of whatever binding context the returned stack receives.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using BrideLor.Helpers;

namespace BrideLor {
    public partial class BrideLorMainApp : global::Xamarin.Forms.Application {
        
        private sealed partial class ManagerCommentTemplate {
            
            internal object LoadDataTemplate() {
                var layout = new StackLayout();
                var source = new Label();
                var comment = new Label();

                // The names live in a scope attached to this stack, so each instance built by this
                // method finds its own labels by name. StyleId is filled in only when it is still
                // unset.
                var nameScope = new NameScope();
                NameScope.SetNameScope (layout, nameScope);
                ((INameScope)nameScope).RegisterName ("Source", source);
                if (source.StyleId == null) source.StyleId = "Source";
                ((INameScope)nameScope).RegisterName ("Comment", comment);
                if (comment.StyleId == null) comment.StyleId = "Comment";

                layout.AutomationId = "ManagerCommentTemplate";
                layout.Spacing = 0d;
                layout.Orientation = StackOrientation.Vertical;

                source.AutomationId = "Source";
                source.VerticalOptions = LayoutOptions.Start;
                source.Style = (Style)Application.Current.Resources["DarkFontTCDescription"];
                source.FontSize = AppConstants.Font15;
                // The localized text becomes the binding's format string, so the Source value is
                // placed where that string's {0} placeholder sits.
                var notesFrom = (string)((IMarkupExtension)new StringResourceExtension { Text = "NotesFrom" }).ProvideValue(null);
                source.SetBinding (Label.TextProperty, new Binding ("Source", stringFormat: notesFrom));
                // On any other platform the label keeps its default margin.
                if (Device.RuntimePlatform == Device.iOS)
                    source.Margin = new Thickness (0, 5, 0, 12);
                else if (Device.RuntimePlatform == Device.Android)
                    source.Margin = new Thickness (0, 0, 0, 12);
                layout.Children.Add (source);

                comment.AutomationId = "Comment";
                comment.HorizontalOptions = LayoutOptions.FillAndExpand;
                comment.VerticalOptions = LayoutOptions.Center;
                comment.Style = (Style)Application.Current.Resources["Gray2_Font14_Light"];
                if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
                    comment.Margin = new Thickness (10, 0, 0, 10);

                // The quote marks are fixed spans around one bound span, so only the middle text
                // follows Comment. An empty or null comment still shows the two quote marks.
                var formattedComment = new FormattedString();
                formattedComment.Spans.Add (new Span { Text = "\"" });
                var commentSpan = new Span();
                commentSpan.SetBinding (Span.TextProperty, new Binding ("Comment"));
                formattedComment.Spans.Add (commentSpan);
                formattedComment.Spans.Add (new Span { Text = "\"" });
                comment.FormattedText = formattedComment;
                layout.Children.Add (comment);

                // The stack is returned as object, with the labels and scope already attached.
                return layout;
            }
            
        }
        
    }
}
