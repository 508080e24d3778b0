/*
 * A vertical stack that builds one radio row for each MFASelectionOption in ItemsSource and keeps
 * at most one row checked. Assigning ItemsSource clears the old rows and buttons and rebuilds
 * them. Each row holds a CustomRadioButtonUsingImage whose CheckedChanged feeds OnCheckedChanged,
 * which unchecks the others, records SelectedIndex and raises the group's CheckedChanged with the
 * chosen option. Setting SelectedIndex from outside walks the same buttons and checks the one
 * whose Index matches. Buttons are matched to options by Index, not by position, so option indexes
 * need to be unique.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace BrideLor 
{
    public class MfaSelectionRadioGroup : StackLayout
    {
        /// <summary>
        /// Rebuilding happens in propertyChanged, so assigning the same collection instance again
        /// does not rebuild the rows.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
         BindableProperty.Create(
             propertyName: "ItemsSource",
             returnType: typeof(IEnumerable<MFASelectionOption>),
             declaringType: typeof(MfaSelectionRadioGroup),
             defaultValue: null,
             defaultBindingMode: BindingMode.TwoWay,
             validateValue: null,
             propertyChanged: (bindable, oldValue, newValue) =>
                 OnItemsSourceChanged(bindable, (IEnumerable<MFASelectionOption>)oldValue, (IEnumerable<MFASelectionOption>)newValue)
         );

        /// <summary>
        /// -1 means no selection. The callback ignores it, so setting -1 leaves every button as it
        /// is rather than unchecking them.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty =
        BindableProperty.Create(
            propertyName: "SelectedIndex",
            returnType: typeof(int),
            declaringType: typeof(MfaSelectionRadioGroup),
            defaultValue: 0,
            defaultBindingMode: BindingMode.TwoWay,
            validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
                OnSelectedIndexChanged(bindable, (int)oldValue, (int)newValue)
        );

        /// <summary>
        /// Localised headings, read once per instance. Each option's row shows one of these above
        /// its DisplayData.
        /// </summary>
        private readonly string _googleAuthLabelText;
        private readonly string _emailLabelText;
        private readonly string _voiceLabelText;
        private readonly string _textLabelText;

        /// <summary>
        /// Rebuilt on every ItemsSource change, in the same order as the rows added to Children.
        /// </summary>
        private List<ICustomRadioButton> _radioButtons;

        public MfaSelectionRadioGroup()
        {
            _googleAuthLabelText = ResourceHandler.GetPropertyValue("lblGoogleAuth");
            _emailLabelText = ResourceHandler.GetPropertyValue("lblEmail");
            _voiceLabelText = ResourceHandler.GetPropertyValue("lblVoice");
            _textLabelText = ResourceHandler.GetPropertyValue("lblText");

            // Changing from the default 0 to -1 runs OnSelectedIndexChanged, which returns at once
            // for -1. That early return matters here because _radioButtons is still null until
            // ResetRadioGroup runs below.
            SelectedIndex = -1;
            ResetRadioGroup();
        }

        public IEnumerable<MFASelectionOption> ItemsSource
        {
            get { return (IEnumerable<MFASelectionOption>)GetValue(ItemsSourceProperty); }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public event EventHandler<MFASelectionOption> CheckedChanged;

        private void ResetRadioGroup()
        {
            _radioButtons = new List<ICustomRadioButton>();
        }

        private static void OnItemsSourceChanged(BindableObject bindable, IEnumerable<MFASelectionOption> oldvalue, IEnumerable<MFASelectionOption> newvalue)
        {
            var radioGroup = bindable as MfaSelectionRadioGroup;
            radioGroup.ResetRadioGroup();
            // The old rows and the old button list are both discarded before rebuilding.
            radioGroup.Children.Clear();
            if (newvalue != null)
            {
                foreach (MFASelectionOption mfaSelectionOption in newvalue)
                {
                    View view;
                    // Options with none of the four channel flags set get no row and no button, so
                    // they can never be selected.
                    if (mfaSelectionOption.IsGoogleAuth || mfaSelectionOption.IsEmail || mfaSelectionOption.IsVoice || mfaSelectionOption.IsText)
                    {
                        // When several flags are set, the heading follows the order Google auth,
                        // email, voice, text. For example, an option with both IsVoice and IsText
                        // true shows the voice label.
                        var text = mfaSelectionOption.IsGoogleAuth ? radioGroup._googleAuthLabelText :
                            (mfaSelectionOption.IsEmail ? radioGroup._emailLabelText :
                            (mfaSelectionOption.IsVoice ? radioGroup._voiceLabelText : radioGroup._textLabelText));
                        var headerLabel = new Label
                        {
                            Text = text,
                            AutomationId = text,
                            Style = DeviceStyles.GetStyle_MFASelectedOptionLabel(true)
                        };

                        var detailLabel = new Label
                        {
                            Text = mfaSelectionOption.DisplayData,
                            AutomationId = mfaSelectionOption.DisplayData,
                            Style = DeviceStyles.GetStyle_MFASelectedOptionLabel(false)
                        };

                        var radioGroupLabelStackItem = new StackLayout
                        {
                            Orientation = StackOrientation.Vertical,
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            Padding = new Thickness(15, 6, 0, 6)
                        };

                        radioGroupLabelStackItem.Children.Add(headerLabel);
                        radioGroupLabelStackItem.Children.Add(detailLabel);

                        // For Google auth, the label stack is wrapped in a horizontal stack with
                        // the logo to its left. Otherwise the label stack is used as it is.
                        StackLayout radioGroupStackItem = radioGroupLabelStackItem;
                        if (mfaSelectionOption.IsGoogleAuth)
                        {
                            var googleAuthImage = new Image
                            {
                                StyleId = "GoogleAuthImage",
                                Source = ImageSource.FromFile("google_auth_logo")
                            };

                            radioGroupStackItem = new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                HorizontalOptions = LayoutOptions.StartAndExpand,
                                Padding = new Thickness(15, 6, 0, 6)
                            };

                            radioGroupStackItem.Children.Add(googleAuthImage);
                            radioGroupStackItem.Children.Add(radioGroupLabelStackItem);
                        }
                        // StyleId carries the option index, for example RadioButton2 for Index 2.
                        // Index is the value that selection later matches on.
                        var radioButton = new CustomRadioButtonUsingImage
                        {
                            StyleId = "RadioButton"+mfaSelectionOption.Index.ToString(),
                            TintColor = AppConstants.ColorGray2,
                            Index = mfaSelectionOption.Index,
                            MinimumWidthRequest = 22,
                            MinimumHeightRequest = 22,
                            WidthRequest = 22,
                            HeightRequest = 22,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center
                        };
                        // Subscribing with += keeps any handler already set on the button's
                        // CheckedChanged.
                        radioButton.CheckedChanged += radioGroup.OnCheckedChanged;

                        var stackLayout = new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            Spacing = 5
                        };
                        stackLayout.Children.Add(radioButton);
                        stackLayout.Children.Add(mfaSelectionOption.IsGoogleAuth ? radioGroupStackItem : radioGroupLabelStackItem);
                        view = stackLayout;

                        var tapGestureRecognizer = new TapGestureRecognizer();
                        // Tapping the text area checks the button even when it is already checked.
                        // That still calls the button's CheckedChanged, because the setter invokes
                        // it on every assignment.
                        tapGestureRecognizer.Tapped += (s, e) => radioButton.Checked = true;

                        // The tap target is whichever stack sits beside the button, so on a Google
                        // auth row the logo can be tapped too.
                        if (mfaSelectionOption.IsGoogleAuth)
                        {
                            radioGroupStackItem.GestureRecognizers.Add(tapGestureRecognizer);
                        }
                        else
                        {
                            radioGroupLabelStackItem.GestureRecognizers.Add(tapGestureRecognizer);
                        }


                        // The button list and Children are appended together, so both stay in
                        // ItemsSource order.
                        radioGroup._radioButtons.Add(radioButton);
                        radioGroup.Children.Add(view);
                    }
                }
            }
        }

        /// <summary>
        /// Clears every other checked button, records the chosen button's Index as SelectedIndex
        /// and raises the group's CheckedChanged with the matching option. Unchecking the others
        /// calls their CheckedChanged with false, which OnCheckedChanged ignores.
        /// </summary>
        private void UpdateUI(ICustomRadioButton selectedRadioButton)
        {
            if (selectedRadioButton != null && _radioButtons != null)
            {
                foreach (var radioButton in _radioButtons)
                {
                    if (!selectedRadioButton.Index.Equals(radioButton.Index))
                    {
                        if (radioButton.Checked)
                        {
                            radioButton.Checked = false;
                        }
                    }
                    else
                    {
                        SelectedIndex = selectedRadioButton.Index;
                        // SingleOrDefault throws if two options share this Index. If no option has
                        // it, the result is null, and handlers receive null as the event argument.
                        var mfaSelectionOption = ItemsSource.SingleOrDefault(item => item.Index == selectedRadioButton.Index);
                        if (CheckedChanged != null)
                        {
                            CheckedChanged(selectedRadioButton, mfaSelectionOption);
                        }
                    }
                }
            }
        }

        void OnCheckedChanged(object sender, bool e)
        {
            // Only a button turning on drives the group. The false notifications from buttons
            // being cleared stop here.
            if (!e)
            {
                return;
            }

            // A sender of any other type becomes null, and UpdateUI then does nothing.
            var selectedRadioButton = sender as CustomRadioButtonUsingImage;

            UpdateUI(selectedRadioButton);
        }

        private static void OnSelectedIndexChanged(BindableObject bindable, int oldvalue, int newvalue)
        {
            if (newvalue== -1)
            {
                return;
            }
            var radioGroup = bindable as MfaSelectionRadioGroup;
            // Compares against SelectedIndex, which equals newvalue here. If no button has that
            // Index, every button ends up unchecked.
            foreach (ICustomRadioButton radioButton in radioGroup._radioButtons)
            {
                if (radioButton.Index == radioGroup.SelectedIndex)
                {
                    // Checking the matching button calls its CheckedChanged, so OnCheckedChanged
                    // and UpdateUI run and the group's CheckedChanged is raised just as for a tap.
                    radioButton.Checked = true;
                }
                else if (radioButton.Checked)
                {
                    radioButton.Checked = false;
                }
            }
        }
    }
}
