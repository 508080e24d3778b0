/*
 * Radio button contract with a checked flag, a position index and a change callback.
 */
using System;

namespace BrideLor {
    public interface ICustomRadioButton {

        bool Checked { get; set; }

        int Index { get; set; }

        EventHandler<bool> CheckedChanged { get; set; }

    }
}
