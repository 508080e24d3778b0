/*
 * Builds the visual row for one incoming chat message in code, as a ViewCell whose bindings
 * resolve against each message item. A two-column grid puts an avatar on the left and the sender
 * name plus the message bubble on the right. The avatar shows either the author's cached photo or
 * a coloured circle with their initials. Styles and the inverse converter come from FindResource,
 * which checks the page's resources before the application's. The page's event handler and the
 * named conversation element are reached through root.
 */
namespace BrideLor
{
    using FFImageLoading.Forms;
    using FFImageLoading.Transformations;
    using Xamarin.Forms;

    public partial class ChatConversationView : ContentPage
    {
        private sealed partial class IncomingMessageTemplate
        {
            // Row template for an incoming chat message
            internal object LoadDataTemplate()
            {
                // The cell is the unit the list recycles, and the grid built below becomes its
                // only view.
                var cell = new ViewCell();

                var grid = new Grid
                {
                    Padding = new Thickness(0, 2, 0, 2),
                    Margin = new Thickness(0, 0, 0, 5),
                    RowSpacing = 0,
                    ColumnSpacing = 0
                };
                // Column 0 is fixed at 50 to hold the 36-wide avatar plus its 10 left padding, and
                // column 1 sizes to the message content.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var avatarLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.End,
                    Spacing = 0,
                    Padding = new Thickness(10, 4, 0, 0)
                };
                Grid.SetRow(avatarLayout, 0);
                Grid.SetColumn(avatarLayout, 0);
                // Hiding the whole avatar stack leaves column 0 at its fixed 50 width, so the
                // bubbles of consecutive messages stay aligned.
                avatarLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowImage");

                var profileImage = new CachedImage
                {
                    AutomationId = "profileImage",
                    WidthRequest = 36,
                    HeightRequest = 36,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.End,
                    Aspect = Aspect.AspectFit,
                    BitmapOptimizations = true,
                    DownsampleHeight = 36,
                    DownsampleToViewSize = true,
                    DownsampleWidth = 36,
                    RetryCount = 2,
                    LoadingPlaceholder = "profile_loading_placeholder"
                };
                // This pairs with the inverse binding on initialsFrame below, so the photo and the
                // initials circle take turns in the same slot.
                profileImage.SetBinding(VisualElement.IsVisibleProperty, "Author.IsPhotoUrlAvailable");
                // Image load failures are passed to the page's Image_Not_Loaded handler.
                profileImage.Error += root.Image_Not_Loaded;
                profileImage.SetBinding(CachedImage.SourceProperty, "Author.PhotoUrl");
                // The 36x36 downsampled image is cropped to a circle with a 1-pixel grey border.
                profileImage.Transformations.Add(new CircleTransformation
                {
                    BorderHexColor = "#DFE1E5",
                    BorderSize = 1
                });
                avatarLayout.Children.Add(profileImage);

                // A corner radius of 18, half of 36, turns the square frame into a circle to match
                // the cropped photo.
                var initialsFrame = new Frame
                {
                    HeightRequest = 36,
                    WidthRequest = 36,
                    CornerRadius = 18,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.End,
                    Padding = new Thickness(0)
                };
                // If the converter key is missing, FindResource returns null and the binding runs
                // without a converter.
                initialsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("Author.IsPhotoUrlAvailable", converter: (IValueConverter)FindResource("InverseBoolConverter")));
                initialsFrame.SetBinding(VisualElement.BackgroundColorProperty, "Author.NameInitialsColor");
                initialsFrame.HasShadow = false;

                var initialsLabel = new Label();
                initialsLabel.SetBinding(Label.TextProperty, "Author.NameInitials");
                initialsLabel.Style = (Style)FindResource("White_Font16_Default");
                initialsLabel.HorizontalOptions = LayoutOptions.Center;
                initialsLabel.VerticalOptions = LayoutOptions.Center;
                initialsLabel.HorizontalTextAlignment = TextAlignment.Center;
                initialsLabel.VerticalTextAlignment = TextAlignment.Center;
                initialsFrame.Content = initialsLabel;
                avatarLayout.Children.Add(initialsFrame);
                grid.Children.Add(avatarLayout);

                var messageLayout = new StackLayout
                {
                    Padding = new Thickness(0),
                    Spacing = 0,
                    Orientation = StackOrientation.Vertical
                };
                Grid.SetRow(messageLayout, 0);
                Grid.SetColumn(messageLayout, 1);

                var senderName = new Label
                {
                    AutomationId = "SenderName",
                    IsVisible = false
                };
                senderName.SetBinding(Label.TextProperty, "Author.FirstName");
                senderName.Margin = new Thickness(20, 0, 0, 3);
                senderName.Style = (Style)FindResource("Gray2_Font12_Light");

                // Both conditions must hold at once, so a name shows only in group chats and only
                // on messages flagged ShowSenderName.
                var senderNameTrigger = new MultiTrigger(typeof(Label));
                senderNameTrigger.Conditions.Add(new BindingCondition
                {
                    Binding = new Binding("BindingContext.IsGroupChat", source: root.FindByName<object>("vwChatConversation")),
                    Value = "true"
                });
                senderNameTrigger.Conditions.Add(new BindingCondition
                {
                    Binding = new Binding("ShowSenderName"),
                    Value = "true"
                });
                senderNameTrigger.Setters.Add(new Setter
                {
                    Property = VisualElement.IsVisibleProperty,
                    Value = true
                });
                senderName.Triggers.Add(senderNameTrigger);
                messageLayout.Children.Add(senderName);

                var messageFrame = new CustomFrame
                {
                    AutomationId = "FrameIncomingFirst"
                };
                messageFrame.Style = (Style)FindResource("IncomingFrameStyle");
                // The corner order is top-left, top-right, bottom-left, bottom-right, so only the
                // bottom-left corner is square, pointing toward the avatar, which is aligned to
                // the bottom.
                messageFrame.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(16, 16, 0, 16));

                var messageLabel = new Label();
                // The id is built from the message text, so "Hi" becomes "IncomingMessage Hi".
                messageLabel.SetBinding(Element.AutomationIdProperty, new Binding("Text", stringFormat: "IncomingMessage {0}"));
                messageLabel.SetBinding(Label.TextProperty, "Text");
                messageLabel.Style = (Style)FindResource("IncomingLabelStyle");
                messageFrame.Content = messageLabel;
                messageLayout.Children.Add(messageFrame);
                grid.Children.Add(messageLayout);

                cell.View = grid;
                return cell;
            }

            /// <summary>
            /// Page resources take precedence over application resources with the same key, and a
            /// key found in neither gives null, which leaves a style or converter unset.
            /// </summary>
            private object FindResource(string key)
            {
                object value;
                if (root.Resources != null && root.Resources.TryGetValue(key, out value))
                {
                    return value;
                }

                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                {
                    return value;
                }

                return null;
            }
        }
    }
}
