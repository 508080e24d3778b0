/*
 * Loader classes that each return one cell for the conversation list: a load-more row, incoming
 * and outgoing message bubbles, and a date and time break. Each loader holds the page as root and
 * a parentValues array. The load-more and incoming loaders hand the work to the page or to
 * IncomingMessageTemplate. The break and outgoing loaders build their views in code and bind them
 * to properties of the message item. The outgoing loader finds its styles by walking parentValues
 * for a resource dictionary that has the key, and otherwise falls back to the application's
 * resources.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public partial class ChatConversationView
    {
        private sealed partial class IncomingMessageTemplate
        {
            internal object[] parentValues;
            internal ChatConversationView root;
        }

        /// <summary>
        /// The "load older messages" row: the cell of CreateLoadMoreTemplate.
        /// </summary>
        private sealed class LoadMoreTemplateLoader
        {
            internal object[] parentValues;
            internal ChatConversationView root;

            internal object LoadDataTemplate()
            {
                // CreateLoadMoreTemplate is called again for each cell, so every cell comes from a
                // new DataTemplate.
                return root.CreateLoadMoreTemplate().CreateContent();
            }
        }

        /// <summary>
        /// An incoming message: the cell built by IncomingMessageTemplate.
        /// </summary>
        private sealed class IncomingTemplateLoader
        {
            internal object[] parentValues;
            internal ChatConversationView root;

            internal object LoadDataTemplate()
            {
                // Each cell gets a fresh IncomingMessageTemplate that carries the same page and
                // parent values.
                return new IncomingMessageTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
            }
        }

        /// <summary>
        /// The date and time break between messages (DisplayDate, DisplayTime). Written after
        /// CreateDateTimeTemplate in ChatConversationView.DateTimeTemplate, which is not built.
        /// </summary>
        private sealed class BreakTemplateLoader
        {
            internal object[] parentValues;
            internal ChatConversationView root;

            internal object LoadDataTemplate()
            {
                // The date is placed at the end of its expanding half and the time at the start of
                // the other, so the two meet at the "·" separator between them.
                var dateLabel = new Label { Margin = new Thickness(0, 2, 0, 0), HorizontalOptions = LayoutOptions.EndAndExpand, TextColor = AppConstants.ColorGray2, FontSize = AppConstants.Font13 };
                dateLabel.SetBinding(Label.TextProperty, "DisplayDate");
                var timeLabel = new Label { Margin = new Thickness(0, 2, 0, 0), HorizontalOptions = LayoutOptions.StartAndExpand, TextColor = AppConstants.ColorGray2, FontSize = AppConstants.Font13 };
                timeLabel.SetBinding(Label.TextProperty, "DisplayTime");
                var row = new StackLayout
                {
                    Padding = new Thickness(0, 5, 0, 10),
                    Orientation = StackOrientation.Horizontal,
                    Children = { dateLabel, new Label { Text = "·", TextColor = AppConstants.ColorGray2 }, timeLabel }
                };
                // The Grid wrapper adds 2 units of top and bottom padding around the row inside
                // the ViewCell.
                return new ViewCell { View = new Grid { Padding = new Thickness(0, 2, 0, 2), Children = { row } } };
            }
        }

        /// <summary>
        /// An outgoing message: the text in a bubble and, under it, SubText (red when IsErrorText).
        /// Written after CreateOutgoingMessageCell in ChatConversationView.AutoScroll, which is not built.
        /// </summary>
        private sealed class OutgoingTemplateLoader
        {
            internal object[] parentValues;
            internal ChatConversationView root;

            internal object LoadDataTemplate()
            {
                var messageLabel = new Label { Style = FindStyle("OutgoingLabelStyle") };
                messageLabel.SetBinding(Label.TextProperty, "Text");
                // The AutomationId becomes "OutMessage " plus the message text; for example, the
                // text "Hi" gives "OutMessage Hi", so UI automation can find a bubble by its
                // content.
                messageLabel.SetBinding(Element.AutomationIdProperty, new Binding("Text", stringFormat: "OutMessage {0}"));
                // CornerRadius takes top-left, top-right, bottom-left and bottom-right in that
                // order, so the bubble is rounded on three corners and square at the bottom right.
                var frame = new CustomFrame { Style = FindStyle("OutgoingFrameStyle"), CornerRadius = new CornerRadius(16, 16, 16, 0), Content = messageLabel };

                var subTextLabel = new Label { Margin = new Thickness(0, 3, 15, 0), HorizontalOptions = LayoutOptions.End, TextColor = AppConstants.ColorGray2, FontSize = AppConstants.Font13 };
                // The sub-text is shown only while ShowSubText is true, and it is gray unless the
                // trigger below applies.
                subTextLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowSubText");
                subTextLabel.SetBinding(Label.TextProperty, "SubText");
                // When IsErrorText turns back to false, the trigger undoes its setter and the
                // label returns to gray.
                subTextLabel.Triggers.Add(new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsErrorText"),
                    Value = true,
                    Setters = { new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorRed2 } }
                });

                var stack = new StackLayout { Padding = new Thickness(0, 2, 0, 2), Spacing = 0, Margin = new Thickness(0, 5, 0, 5) };
                stack.Children.Add(frame);
                stack.Children.Add(subTextLabel);
                return new ViewCell { View = stack };
            }

            private Style FindStyle(string key)
            {
                // A null parentValues counts as empty, so the search goes straight to the
                // application. The first parent that has the key wins; if its value is not a
                // Style, the result is null and no further parents are searched.
                foreach (var parent in parentValues ?? new object[0])
                {
                    var resources = parent as ResourceDictionary ?? (parent as VisualElement)?.Resources;
                    if (resources != null && resources.TryGetValue(key, out var value))
                    {
                        return value as Style;
                    }
                }
                // With no application, no resource dictionary or no key, the result is null and
                // the element keeps its default style.
                return Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue) ? appValue as Style : null;
            }
        }
    }
}
