/*
 * Renders the shared CustomRadioButton as a native Android RadioButton and keeps Checked in sync
 * both ways. Native check changes are written to the element, and element Checked or Text changes
 * are written to the control. Text, Checked and tint colour are copied when an element is
 * attached, and other property changes are ignored.
 */
using System.ComponentModel;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AColor = Android.Graphics.Color;
using AfTextView = Android.Support.V7.Widget.AppCompatTextView;
using RadioButton = BrideLor.CustomRadioButton;
using ARadioButton = Android.Widget.RadioButton;
using Android.Content.Res;

[assembly: ExportRenderer(typeof(BrideLor.CustomRadioButton), typeof(BrideLor.Droid.RadioButtonRenderer))]
namespace BrideLor.Droid
{
	public class RadioButtonRenderer : ViewRenderer<RadioButton, ARadioButton>
	{
		public RadioButtonRenderer(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<RadioButton> e)
		{
			base.OnElementChanged(e);
			if (e.OldElement != null)
			{
				// Unhooking stops the old element from driving a control that is now bound to a
				// different element.
				e.OldElement.PropertyChanged -= ElementOnPropertyChanged;
			}

			if (e.NewElement == null) return;

			// The native control is created only once and is reused when the element changes.
			if (Control == null)
			{
				var radioButton = new ARadioButton(Context);
				radioButton.CheckedChange += radButton_CheckedChange;
				SetNativeControl(radioButton);
			}

			Control.Text = e.NewElement.Text;
			Control.Checked = e.NewElement.Checked;
			// A single empty state set matches every state, so the tint applies whether the button
			// is checked or not.
			Control.ButtonTintList = new ColorStateList(new [] { new int[0] }, new int[] { e.NewElement.TintColor.ToAndroid() });
			Element.PropertyChanged += ElementOnPropertyChanged;
		}


		void radButton_CheckedChange(object sender, ARadioButton.CheckedChangeEventArgs e)
		{
			// Writing Element.Checked raises PropertyChanged, which sets Control.Checked to the
			// same value; this does not loop because setting an unchanged checked state raises no
			// new change event.
			Element.Checked = e.IsChecked;
		}

		void ElementOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(Element.Checked):
					Control.Checked = Element.Checked;
					break;
				case nameof(Element.Text):
					Control.Text = Element.Text;
					break;
				default:
					break;
			}
		}
	}
}
