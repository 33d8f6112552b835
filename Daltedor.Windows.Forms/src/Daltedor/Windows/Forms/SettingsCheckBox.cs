using System.ComponentModel;
using System.Windows.Forms;
using com.daltedor.settings;
using com.daltedor.utils;

namespace Daltedor.Windows.Forms
{
    /// <summary>
    /// Check box showing a true/false setting and writing it back on OnApply. It is disabled while
    /// the setting is read-only or the owning dialog disallows it.
    /// </summary>
    public class SettingsCheckBox : CheckBox
    {
        private ISettingsEnum _setting;
        private bool _isAllowed = true;

        [Browsable(false)]
        public ISettingsEnum Setting
        {
            get { return _setting; }
            set
            {
                _setting = value;
                ResetValue();
            }
        }

        [DefaultValue(true)]
        public bool IsAllowed
        {
            get { return _isAllowed; }
            set
            {
                _isAllowed = value;
                ResetValue();
            }
        }

        private void ResetValue()
        {
            Enabled = _isAllowed && (_setting == null || !_setting.isReadOnly());
            if (_setting != null)
                Checked = _setting.getValue().IsTrue();
        }

        /// <summary>
        /// Writes the check state when it differs from the stored value; returns true if written.
        /// </summary>
        public bool OnApply()
        {
            if (!_isAllowed || _setting == null || _setting.isReadOnly() || _setting.getValue().IsTrue() == Checked)
                return false;
            _setting.setValue(Checked.ToString());
            return true;
        }
    }
}
