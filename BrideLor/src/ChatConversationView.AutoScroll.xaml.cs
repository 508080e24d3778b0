using System;
using System.ComponentModel;
using System.Threading.Tasks;
using FormsToolkit;
using BrideLor.DataStore.Models;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TaskStatus = BrideLor.DataStore.Models.TaskStatus;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatConversationView : ContentPage
    {
        /// <summary>
        /// A flag to track whether the user has manually scrolled up in the chat view. If true then
        /// we don't need to snap back to the bottom when a new message comes in.
        /// </summary>
        private bool _hasUserScrolled;
        
        /// <summary>
        /// We can update the model at times (like for resizing the text field for long messages). The model change notification, however,
        /// causes a scroll reset, even though the model had not actually changed. Toggling this value makes it so that we only scroll
        /// when we want to - like when we first load the messages and when a new one comes in. Default to true so that we scroll
        /// the first time.
        /// </summary>
        private bool _shouldScrollOnModelChange = true;

        public ChatConversationView()
        {
            InitializeComponent();
            BindingContextChanged += OnContextChanged;

            // The time label starts empty until a scroll reports a visible message.
            if (ConversationListView != null)
            {
                TimeLabel.Text = String.Empty;
            }
        }

        /// <summary>
        /// Template for an outgoing message: a rounded bubble with the message text and an optional status line.
        /// </summary>
        internal DataTemplate OutgoingMessageTemplate => new DataTemplate(CreateOutgoingMessageCell);

        private ViewCell CreateOutgoingMessageCell()
        {
            var stack = new StackLayout
            {
                Padding = new Thickness(0, 2, 0, 2),
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0, 5, 0, 5)
            };

            var frame = new CustomFrame
            {
                Style = FindStyle("OutgoingFrameStyle")
            };
            // Corner order is top-left, top-right, bottom-left, bottom-right, so the bottom-left
            // corner is square.
            frame.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(16, 16, 16, 0));

            var messageLabel = new Label
            {
                Style = FindStyle("OutgoingLabelStyle")
            };
            messageLabel.SetBinding(Label.TextProperty, new Binding("Text"));
            // Gives each bubble an automation id such as "OutMessage Hello".
            messageLabel.SetBinding(Element.AutomationIdProperty, new Binding("Text", stringFormat: "OutMessage {0}"));
            frame.Content = messageLabel;
            stack.Children.Add(frame);

            var subTextLabel = new Label
            {
                Margin = new Thickness(0, 3, 15, 0),
                Style = FindStyle("Gray2_Font13_LightItalic"),
                HorizontalOptions = LayoutOptions.End
            };
            subTextLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowSubText"));
            subTextLabel.SetBinding(Label.TextProperty, new Binding("SubText"));
            // Red while IsErrorText matches "true", gray for "false". Otherwise the style's colour
            // stays.
            subTextLabel.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsErrorText"),
                Value = "true",
                Setters = { new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorRed2 } }
            });
            subTextLabel.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsErrorText"),
                Value = "false",
                Setters = { new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 } }
            });
            stack.Children.Add(subTextLabel);

            return new ViewCell { View = stack };
        }

        /// <summary>
        /// Page resources win over application resources. Returns null when the key is missing or
        /// the value isn't a Style.
        /// </summary>
        private Style FindStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            return null;
        }

        /// <summary>
        /// When the context changes, update the chat view's list binding.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private async void OnContextChanged(object sender, EventArgs e)
        {
            var viewModel = BindingContext as ChatConversationViewModel;
            if (viewModel == null)
            {
                return;
            }

            // These are the page's own PropertyChanging and PropertyChanged events. Between the
            // two, snap-back on collection changes is held off.
            PropertyChanging += OnModelChanging;
            PropertyChanged += OnModelChanged;
            MessagingCenter.Subscribe<string>(
                this,
                AppMessengerKeys.Orientation,
                message => { NudgeScroll(); });
            viewModel.MessageList.CollectionChanged += OnCollectionChanged;
            // The count is set before the source so the list has it when items arrive.
            ConversationListView.MessagesCount = viewModel.MessageList.Count;
            ConversationListView.MessagesSource = viewModel.MessageList;

            // Only the first view model bound gets wired up. Later BindingContext changes keep the
            // earlier subscriptions and add none.
            BindingContextChanged -= OnContextChanged;
        }

        /// <summary>
        /// We don't need to scroll when the model is changing; just when a new item is added.
        /// </summary>
        private void OnModelChanging(object sender, PropertyChangingEventArgs e)
        {
            _shouldScrollOnModelChange = false;
        }

        /// <summary>
        /// If the user hitting return added a duplicate message, scroll to the end of the chat list.
        /// </summary>
        private void OnModelChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reset before the early return so snap-back is restored even for unrelated
            // properties.
            _shouldScrollOnModelChange = true;

            // Only a MessageList change with at least one message jumps to the end.
            if (e.PropertyName != "MessageList" || ConversationListView.MessagesCount == 0)
            {
                return;
            }

            if (ConversationListView.MessagesCount > 0)
            {
                ConversationListView.ScrollTo(ConversationListView.MessagesCount - 1, ScrollToPosition.End, true);
            }
        }

        /// <summary>
        /// On collection change, do a couple things:
        /// 1) Set the number of messages populated in the chat view
        /// 2) Snap back to the bottom if the user hasn't scrolled up.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="changedArgs">Changed args.</param>
        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs changedArgs)
        {
            bool shouldSnapBack;
            if (BindingContext is ChatConversationViewModel viewModel)
            {
                ConversationListView.MessagesCount = viewModel.MessageList.Count;
                // Snap back only once the conversation has loaded, no property change is in
                // progress, and the user is at the bottom.
                shouldSnapBack = viewModel.ConversationLoaded && _shouldScrollOnModelChange && !_hasUserScrolled;
            }
            else
            {
                shouldSnapBack = !_hasUserScrolled;
            }

            // The decision is taken when the event fires, but the message count is read when the
            // dispatched action runs.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!shouldSnapBack)
                {
                    return;
                }
                
                var lastItem = ConversationListView.MessagesCount - 1;
                // An empty list gives -1, so nothing is scrolled.
                if (lastItem > -1)
                {
                    ConversationListView.ScrollTo(lastItem, ScrollToPosition.End, true);
                }
            });
        }

        private void OnListScrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            if (!(BindingContext is ChatConversationViewModel viewModel) || ConversationListView.MessagesCount == 0)
            {
                TimeLabel.Text = string.Empty;
                return;
            }

            // Figure out if the user has scrolled to the bottom:
            var lastScrollableIndex = ConversationListView.MessagesCount - 1;
            // With 20 messages the bottom is reached when the last visible index is 20 - 1 = 19. Any other
            // last visible index counts as scrolled up, which stops new messages from snapping the
            // list back.
            if (e.LastVisibleItemIndex == lastScrollableIndex)
            {
                _hasUserScrolled = false;
            }
            else
            {
                _hasUserScrolled = true;
            }

            // A negative first index is clamped to 0 so the lookup stays in range.
            var earliestVisibleItem = viewModel.MessageList[Math.Max(e.FirstVisibleItemIndex, 0)];
            // Null from the formatter becomes an empty label.
            TimeLabel.Text = earliestVisibleItem.CreatedTimestamp.GetChatDateForTimestamp(
                                 AppSettings.LongDateFormat,
                                 true)
                             ?? String.Empty;
        }
    }
}
