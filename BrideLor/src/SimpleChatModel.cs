/*
 * TokenModel pairs an identity with a token string, and SimpleChatItem is one row of the chat
 * list. Only the display flags and SubText raise PropertyChanged, so changes to the other
 * properties are not announced to bindings.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrideLor
{
	public class TokenModel
	{
		public string Identity { get; set; }
		public string Token { get; set; }
	}

    public class SimpleChatItem : INotifyPropertyChanged
    {
		private bool _showSubText;
		private bool _showImage;
		private bool _showSenderName;
		private bool _isErrorText;
		private string _subText;

		public Author Author { get; set; }
        
        public string Text { get; set; }

        public string Sid { get; set; }

        public string SenderIdentity { get; set; }

        /// <summary>
        /// A message index for real messages; the view model uses -1 and -2 for rows that are not
        /// messages.
        /// </summary>
        public int Index { get; set; }

        public AppConstants.ChatTemplateType TemplateType { get; set; }

        public string DisplayDate { get; set; }

        public string DisplayTime { get; set; }
        
        public DateTime MessageDate { get; set; }

		public bool ShowSubText 
		{ 
			get => _showSubText;
			set
			{
				_showSubText = value;
				OnPropertyChanged("ShowSubText");
			}
		}

		public bool ShowImage
		{
			get => _showImage;
			set
			{
				_showImage = value;
				OnPropertyChanged("ShowImage");
			}
		}

		public bool ShowSenderName
		{
			get => _showSenderName;
			set
			{
				_showSenderName = value;
				OnPropertyChanged("ShowSenderName");
			}
		}

		public bool IsErrorText 
		{ 
			get => _isErrorText;
			set
			{
				_isErrorText = value;
				OnPropertyChanged("IsErrorText");
			}
		}

		public string SubText 
		{
			get => _subText;
			set
			{
				_subText = value;
				// A non-empty note turns ShowSubText on and a null or empty one turns it off, so
				// callers set only SubText.
				ShowSubText = !string.IsNullOrEmpty(_subText);
				OnPropertyChanged("SubText");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
