/*
 * Chat input bar that raises events to its host when the user sends text or focuses the editor,
 * and unfocuses the editor when a "ClearEditor" message arrives. XAML handlers forward to virtual
 * On methods, which invoke the public delegates.
 */
using System;
using FFImageLoading;
using FFImageLoading.Svg;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatInputView : ContentView
    {
        public EventHandler<string> SendClicked;
        public EventHandler<string> UserTyping;
        public EventHandler EditorFocused;

        public ChatInputView()
        {
            InitializeComponent ();

#pragma warning disable 0162
            // On iOS the view's height is bound two-way to the editor's Height, so the bar follows
            // the editor's size.
            if( Device.RuntimePlatform == "iOS" )
                this.SetBinding (HeightRequestProperty, new Binding ("Height", BindingMode.TwoWay, source: MessageInput));
#pragma warning restore 0162

            // Removing any earlier subscription under this subscriber key first keeps handlers
            // from stacking when the view is built again.
            MessagingCenter.Unsubscribe<string>("ChatInputView", "ClearEditor");

            MessagingCenter.Subscribe<string>("ChatInputView", "ClearEditor", sender =>
            {
                MessageInput.Unfocus();
            });

        }

        protected virtual void OnSendClicked( EventArgs e )
        {
            try
            {
                // Whitespace-only input is cleared and not sent, while other text reaches
                // listeners trimmed, so "  hi " arrives as "hi".
                if( string.IsNullOrWhiteSpace( MessageInput.Text ) )
                {
                    MessageInput.Text = string.Empty;
                    return;
                }

                SendClicked?.Invoke( this, MessageInput.Text.Trim() );
                MessageInput.Text = string.Empty;
                MessageInput.Unfocus();
            }
            catch( Exception ex )
            {
                Logger.ReportException( ex );
            }
        }

        void Send_Clicked( object sender, EventArgs e )
        {
            OnSendClicked( e );
        }

        protected virtual void OnUserTyping( EventArgs e )
        {
            UserTyping?.Invoke (this, MessageInput.Text);
        }

        void User_Typing( object sender, EventArgs e )
        {
        }

        protected virtual void OnEditorFocused( EventArgs e )
        {
            EditorFocused?.Invoke( this, e );
        }

        private void Editor_Focused( object sender, EventArgs e )
        {
            OnEditorFocused( e );
        }
    }
}
