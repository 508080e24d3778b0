/*
 * Header view for modal pages that holds title and submit text as bindable properties and reports
 * cancel taps through the CancelClicked event. Setting SubmitText to a non-empty value makes
 * SubmitLabel tappable, running the SubmitCommand found on the binding context. Cancel_Click
 * passes through OnCancelClicked to raise the event.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModalHeaderView : ContentView
    {
		public event EventHandler CancelClicked;

		#region Properties
		// Using a BindableProperty as the backing store for SubmitText. This enables animation, styling, binding, etc...
		public static readonly BindableProperty SubmitTextProperty =
			BindableProperty.Create(nameof(SubmitText), typeof(string), typeof(ModalHeaderView), null, BindingMode.OneWay, null, OnSubmitTextChanged, null, null, null);

		// Using a BindableProperty as the backing store for TitleText. This enables animation, styling, binding, etc...
		public static readonly BindableProperty TitleTextProperty =
			BindableProperty.Create(nameof(TitleText), typeof(string), typeof(ModalHeaderView), null, BindingMode.OneWay, null, null, null, null, null);

		public string SubmitText
		{
			get { return (string)GetValue(SubmitTextProperty); }
			set { SetValue(SubmitTextProperty, value); }
		}

		/// <summary>
		/// Adds a recognizer only when the new text is non-empty and the label has none yet, so
		/// repeated changes never stack duplicates. Clearing the text later does not remove it.
		/// </summary>
		private static void OnSubmitTextChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var view = (ModalHeaderView)bindable;
			var value = (string)newValue;
			if (!string.IsNullOrEmpty(value) && view.SubmitLabel.GestureRecognizers.Count == 0)
			{
				var tapGestureRecognizer = new TapGestureRecognizer();
				// The path "SubmitCommand" is resolved against the recognizer's inherited binding
				// context.
				tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "SubmitCommand");
				view.SubmitLabel.GestureRecognizers.Add(tapGestureRecognizer);
			}
		}

		public string TitleText
		{
			get { return (string)GetValue(TitleTextProperty); }
			set { SetValue(TitleTextProperty, value);}
		}
		#endregion

		#region Constructors
		public ModalHeaderView()
        {
            InitializeComponent();
        }
		#endregion

		#region Methods
		protected virtual void OnCancelClicked(EventArgs e)
		{
			// Does nothing when no handler is subscribed.
			CancelClicked?.Invoke(this, e);
		}

		void Cancel_Click(object sender, EventArgs e)
		{
			OnCancelClicked(e);
		}
		#endregion
	}
}
