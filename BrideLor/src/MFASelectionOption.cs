/*
 * Plain data for one second-factor choice: its Index, channel flags, shown text and phone number
 * id.
 */
using System;

namespace BrideLor
{
    public class MFASelectionOption
    {
        public int Index { get; set; }
        public bool IsGoogleAuth { get; set; }
        public bool IsEmail { get; set; }
        public bool IsVoice { get; set; }
        public bool IsText { get; set; }
        public string DisplayData { get; set; }
        public int PhoneNumberId { get; set; }
    }
}
