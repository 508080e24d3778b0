/*
 * Builds the chat page in code: message styles and templates, then a six-row grid holding the
 * header, intro or message list, typing bar and input.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using BrideLor.Helpers;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class ChatConversationView : ContentPage
    {
        private void InitializeComponent()
        {
            var stringNullOrEmptyToBool = new StringNullOrEmptyToBoolConverter();
            var inverseBoolConverter = new InverseBoolConverter();
            var chatResources = new ResourceDictionary();

            var messageImageStyle = new Style(typeof(Image));
            messageImageStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 24d });
            messageImageStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 24d });
            messageImageStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
            chatResources.Add("MessageImageStyle", messageImageStyle);

            var incomingFrameStyle = new Style(typeof(CustomFrame));
            incomingFrameStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppConstants.ColorGray6 });
            incomingFrameStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(5, 0, 70, 0) });
            incomingFrameStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            incomingFrameStyle.Setters.Add(new Setter { Property = Frame.HasShadowProperty, Value = false });
            chatResources.Add("IncomingFrameStyle", incomingFrameStyle);

            var outgoingFrameStyle = new Style(typeof(CustomFrame));
            outgoingFrameStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppConstants.ColorBlue2 });
            outgoingFrameStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(100, 0, 15, 0) });
            outgoingFrameStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            outgoingFrameStyle.Setters.Add(new Setter { Property = Frame.HasShadowProperty, Value = false });
            chatResources.Add("OutgoingFrameStyle", outgoingFrameStyle);

            var incomingLabelStyle = new Style(typeof(Label));
            incomingLabelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(-5, -10, -5, -10) });
            incomingLabelStyle.Setters.Add(new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.WordWrap });
            incomingLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            incomingLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            incomingLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 });
            incomingLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = AppConstants.Font15 });
            chatResources.Add("IncomingLabelStyle", incomingLabelStyle);

            var outgoingLabelStyle = new Style(typeof(Label)) { BasedOn = incomingLabelStyle };
            outgoingLabelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(-5, -10, 0, -10) });
            outgoingLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            outgoingLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.White });
            chatResources.Add("OutgoingLabelStyle", outgoingLabelStyle);

            var loadMoreTemplate = new DataTemplate();
            var loadMoreLoader = new LoadMoreTemplateLoader { parentValues = new object[] { loadMoreTemplate, chatResources, this }, root = this };
            ((Xamarin.Forms.Internals.IDataTemplate)loadMoreTemplate).LoadTemplate = loadMoreLoader.LoadDataTemplate;
            chatResources.Add("LoadMoreTemplate", loadMoreTemplate);

            var breakTemplate = new DataTemplate();
            var breakLoader = new BreakTemplateLoader { parentValues = new object[] { breakTemplate, chatResources, this }, root = this };
            ((Xamarin.Forms.Internals.IDataTemplate)breakTemplate).LoadTemplate = breakLoader.LoadDataTemplate;
            chatResources.Add("BreakTemplate", breakTemplate);

            var outgoingTemplate = new DataTemplate();
            var outgoingLoader = new OutgoingTemplateLoader { parentValues = new object[] { outgoingTemplate, chatResources, this }, root = this };
            ((Xamarin.Forms.Internals.IDataTemplate)outgoingTemplate).LoadTemplate = outgoingLoader.LoadDataTemplate;
            chatResources.Add("OutgoingTemplate", outgoingTemplate);

            var incomingTemplate = new DataTemplate();
            var incomingLoader = new IncomingTemplateLoader { parentValues = new object[] { incomingTemplate, chatResources, this }, root = this };
            ((Xamarin.Forms.Internals.IDataTemplate)incomingTemplate).LoadTemplate = incomingLoader.LoadDataTemplate;
            chatResources.Add("IncomingTemplate", incomingTemplate);

            var chatItemTemplateSelector = new CustomChatItemTemplateSelector
            {
                LoadPreviousTemplate = loadMoreTemplate,
                IncomingTemplate = incomingTemplate,
                OutgoingTemplate = outgoingTemplate,
                BreakTemplate = breakTemplate
            };
            chatResources.Add("ChatItemTemplateSelector", chatItemTemplateSelector);

            StyleId = "ChatConversationView";
            AutomationId = "ChatConversationView";
            NavigationPage.SetHasNavigationBar(this, false);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            Resources.Add("StringNullOrEmptyToBool", stringNullOrEmptyToBool);
            Resources.Add("InverseBoolConverter", inverseBoolConverter);
            Resources.Add(chatResources);

            var mainLayout = new Grid
            {
                AutomationId = "mainLayout",
                Padding = new Thickness(0, 0, 0, 15),
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            mainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Header: back button and contact name
            var headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 20, 0),
                Spacing = 0
            };
            Grid.SetRow(headerLayout, 0);

            var backButtonLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Padding = Device.RuntimePlatform == Device.Android ? new Thickness(20, 20, 25, 20)
                    : Device.RuntimePlatform == Device.iOS ? new Thickness(20, 15, 25, 15)
                    : new Thickness(0),
                Spacing = 0
            };
            var closePageTap = new TapGestureRecognizer();
            closePageTap.Tapped += ClosePage;
            backButtonLayout.GestureRecognizers.Add(closePageTap);

            var closePageImage = new SvgCachedImage
            {
                AutomationId = "closepage",
                WidthRequest = 10,
                HeightRequest = 16,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFit,
                Source = (ImageSource)((Xamarin.Forms.Xaml.IMarkupExtension)new ImageResourceExtension { Source = "chevron_left.svg" }).ProvideValue(null)
            };
            backButtonLayout.Children.Add(closePageImage);
            headerLayout.Children.Add(backButtonLayout);

            var headerNameLabel = new Label
            {
                AutomationId = "contactName",
                VerticalOptions = LayoutOptions.Center,
                Style = GetAppResource<Style>("Gray2_Font16_Default")
            };
            headerNameLabel.SetBinding(Label.TextProperty, new Binding("Contact.Name"));
            headerLayout.Children.Add(headerNameLabel);
            mainLayout.Children.Add(headerLayout);

            var headerSeparator = new BoxView { Style = GetAppResource<Style>("Gray5_Separator") };
            Grid.SetRow(headerSeparator, 1);
            mainLayout.Children.Add(headerSeparator);

            // First-time chat introduction
            var firstChatLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Padding = new Thickness(0)
            };
            Grid.SetRow(firstChatLayout, 2);
            firstChatLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.FirsttimeChat", source: this));

            var sendMessageToLabel = new Label
            {
                AutomationId = "sendMessageTo",
                Text = (string)((Xamarin.Forms.Xaml.IMarkupExtension)new StringResourceExtension { Text = "SendMessageTo" }).ProvideValue(null),
                Style = GetAppResource<Style>("Gray2_Font16_Light"),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            firstChatLayout.Children.Add(sendMessageToLabel);

            var startMessageWithLabel = new Label
            {
                AutomationId = "startMessageWith",
                Text = (string)((Xamarin.Forms.Xaml.IMarkupExtension)new StringResourceExtension { Text = "StartChatWith" }).ProvideValue(null),
                Style = GetAppResource<Style>("Gray2_Font16_Light"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 0, 0, 10)
            };
            firstChatLayout.Children.Add(startMessageWithLabel);

            var profileImage = new CachedImage
            {
                AutomationId = "profileImage",
                WidthRequest = 48,
                HeightRequest = 48,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit,
                BitmapOptimizations = true,
                DownsampleHeight = 48,
                DownsampleToViewSize = true,
                DownsampleWidth = 48,
                RetryCount = 0
            };
            profileImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.Contact.IsPhotoUrlAvailable", source: this));
            profileImage.Error += Image_Not_Loaded;
            profileImage.SetBinding(CachedImage.SourceProperty, new Binding("BindingContext.Contact.PhotoUrl", source: this));
            profileImage.Transformations.Add(new CircleTransformation { BorderHexColor = "#DFE1E5", BorderSize = 15 });
            firstChatLayout.Children.Add(profileImage);

            var initialsFrame = new Frame
            {
                AutomationId = "initialsImage",
                HeightRequest = 68,
                WidthRequest = 68,
                CornerRadius = 34f,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HasShadow = false
            };
            initialsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.Contact.IsPhotoUrlAvailable", converter: inverseBoolConverter, source: this));
            initialsFrame.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BindingContext.Contact.NameInitialsColor", source: this));

            var initialsLabel = new Label
            {
                AutomationId = "initials",
                Style = GetAppResource<Style>("White_Font24_Default"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            initialsLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.Contact.NameInitials", source: this));
            initialsFrame.Content = initialsLabel;
            firstChatLayout.Children.Add(initialsFrame);

            var contactNameLabel = new Label
            {
                AutomationId = "contactName",
                Style = GetAppResource<Style>("Gray2_Font24_Book"),
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 10, 0, 5)
            };
            contactNameLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.Contact.Name", source: this));
            firstChatLayout.Children.Add(contactNameLabel);

            var jobTitleLabel = new Label
            {
                AutomationId = "jobTitle",
                Style = GetAppResource<Style>("Gray2_Font16_Light"),
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            jobTitleLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.Contact.JobTitle", source: this));
            firstChatLayout.Children.Add(jobTitleLabel);
            mainLayout.Children.Add(firstChatLayout);

            // Conversation messages
            var conversationLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(conversationLayout, 2);
            var listTap = new TapGestureRecognizer();
            listTap.Tapped += List_Tapped;
            conversationLayout.GestureRecognizers.Add(listTap);

            var conversationsList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                AutomationId = "ConversationsList",
                ItemTemplate = chatItemTemplateSelector,
                Margin = new Thickness(0),
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                SeparatorColor = Color.Transparent
            };
            conversationsList.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.FirsttimeChat", converter: inverseBoolConverter, source: this));
            conversationsList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("Items"));
            conversationsList.ItemSelected += Message_Tapped;
            conversationsList.ItemTapped += Message_Tapped;
            conversationLayout.Children.Add(conversationsList);
            mainLayout.Children.Add(conversationLayout);

            // Typing indicator
            var typingLayout = new StackLayout
            {
                Padding = new Thickness(10, 5, 10, 5),
                Margin = new Thickness(0, 5, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.LightGray
            };
            Grid.SetRow(typingLayout, 3);
            typingLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("UsersAreTyping"));

            var typingLabel = new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Fill,
                Style = GetAppResource<Style>("Gray2_Font13_LightItalic")
            };
            typingLabel.SetBinding(Label.TextProperty, new Binding("UsersTyping"));
            typingLayout.Children.Add(typingLabel);
            mainLayout.Children.Add(typingLayout);

            var inputSeparator = new BoxView
            {
                Style = GetAppResource<Style>("Gray5_Separator"),
                Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 0, 0, 20)
                    : Device.RuntimePlatform == Device.Android ? new Thickness(0, 0, 0, 5)
                    : new Thickness(0)
            };
            Grid.SetRow(inputSeparator, 4);
            mainLayout.Children.Add(inputSeparator);

            var chatEntryView = new ChatInputView
            {
                AutomationId = "ChatEntryView",
                Margin = new Thickness(0, 0, 0, 10)
            };
            Grid.SetRow(chatEntryView, 5);
            mainLayout.Children.Add(chatEntryView);

            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("vwChatConversation", this);
            nameScope.RegisterName("closepage", closePageImage);
            if (closePageImage.StyleId == null)
            {
                closePageImage.StyleId = "closepage";
            }
            nameScope.RegisterName("ConversationsList", conversationsList);
            if (conversationsList.StyleId == null)
            {
                conversationsList.StyleId = "ConversationsList";
            }
            nameScope.RegisterName("ChatEntryView", chatEntryView);
            if (chatEntryView.StyleId == null)
            {
                chatEntryView.StyleId = "ChatEntryView";
            }

            vwChatConversation = this;
            closepage = closePageImage;
            ConversationsList = conversationsList;
            ChatEntryView = chatEntryView;

            Content = mainLayout;
        }

        /// <summary>
        /// Fetches shared styles from the application's resources; the cast fails if the entry is
        /// not a T.
        /// </summary>
        private static T GetAppResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }
    }
}
