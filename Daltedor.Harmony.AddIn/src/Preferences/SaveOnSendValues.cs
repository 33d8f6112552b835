/*
 * Pairs a stored setting value with its display text for a save-on-send choice, fixed once
 * constructed and marked serializable.
 */
using System;

namespace Daltedor.Harmony.AddIn.Preferences {
    [Serializable]
    public class SaveOnSendValues {
        public SaveOnSendValues(string regValue, string dispValue) {
            RegValue = regValue;
            DispValue = dispValue;
        }

        public string DispValue { get; private set; }
        public string RegValue { get; private set; }
    }
}
