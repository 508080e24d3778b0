/*
 * Turns MFA response details into a flat list of MFASelectionOption values and exposes that list
 * together with a change-notifying SelectedIndex. The constructor builds the list once through
 * LoadData, which adds Google auth first, then text and voice entries for each usable phone
 * number, then email. The list is not rebuilt after construction. SelectedIndex raises
 * PropertyChanged only when its value actually changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BrideLor
{
    public class MfaViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Marks options that are not tied to a phone number.
        /// </summary>
        private const int InvalidPhoneNumberId = -1;
        private MFAResponseDetails _mfaResponseDetails;
        private List<MFASelectionOption> _mfaSelections;

        private int _selectedIndex;

        public MfaViewModel(MFAResponseDetails mfaResponseDetails)
        {
            _mfaResponseDetails = mfaResponseDetails;
            _mfaSelections = new List<MFASelectionOption>();
            LoadData();
        }

        /// <summary>
        /// Stamps the current index on the option and then advances it, so indexes run from zero in
        /// melrarixn order and equal list positions.
        /// </summary>
        private void AddSelectionOption(ref int index, string displayData, bool isEmail = false, bool isVoice= false, bool isText= false, bool isGoogleAuth= false, int phoneNumberId = InvalidPhoneNumberId )
        {
            var option = new MFASelectionOption
            {
                Index = index,
                IsGoogleAuth = isGoogleAuth,
                IsEmail = isEmail,
                IsVoice = isVoice,
                IsText = isText,
                DisplayData = displayData,
                PhoneNumberId = phoneNumberId
            };

            _mfaSelections.Add(option);
            index++;
        }


        private bool IsValidPhoneNumber(string phoneNumber)
        {
            return !string.IsNullOrWhiteSpace(phoneNumber);
        }

        private void LoadData()
        {
            // With no details there are no options. The method returns before the reset below, so
            // _selectedIndex keeps its default of 0.
            if (_mfaResponseDetails == null)
            {
                return;
            }

            // Worked order: with Google auth enabled, one phone with text and voice enabled, and
            // an email address, the indexes are 0 for Google auth, 1 for text, 2 for voice and 3
            // for email.
            var index = 0;
            if (_mfaResponseDetails.HasGoogleAuthEnabled )
            {
                AddSelectionOption(ref index, ResourceHandler.GetControlValue( "lblGoogleAuthRadioButton"), false, false, false, true, InvalidPhoneNumberId);
            }

            if (_mfaResponseDetails.PhoneNumbers != null )
            {
                foreach (var phoneNumber in _mfaResponseDetails.PhoneNumbers)
                {
                    // A null, empty or whitespace number skips both its text and voice entries,
                    // even when they are enabled.
                    if (IsValidPhoneNumber(phoneNumber.PhoneNumber))
                    {

                        if (phoneNumber.EnableText)
                        {
                            AddSelectionOption(ref index, phoneNumber.PhoneNumber, false, false, true, false, phoneNumber.PhoneNumberId);
                        }
                        if (phoneNumber.EnableVoice)
                        {
                            AddSelectionOption(ref index, phoneNumber.PhoneNumber, false, true, false, false, phoneNumber.PhoneNumberId);
                        }

                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(_mfaResponseDetails.EmailAddress ))
            {
                AddSelectionOption(ref index, _mfaResponseDetails.EmailAddress, true, false, false, false, InvalidPhoneNumberId);
            }

            // -1 signals that nothing is chosen yet. It is assigned directly to the field, so no
            // PropertyChanged is raised.
            _selectedIndex = -1;
        }

        public IEnumerable<MFASelectionOption> MfaSelectionOptionss => _mfaSelections;

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                // An equal value returns early, so assigning the current index again raises
                // nothing.
                if (value == _selectedIndex)
                {
                    return;
                }
                _selectedIndex = value;
                NotifyPropertyChanged(nameof(SelectedIndex));
            }
        }

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
