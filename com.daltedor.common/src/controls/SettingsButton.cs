using com.daltedor.settings;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.controls
{
    /// <summary>
    /// Check box or radio button bound to a setting: it shows the setting (inverted when asked) and onApply writes
    /// the choice back ("true"/"false"), the one kept as the user makes it, so a deferred apply writes it once the
    /// button is disposed. A read-only setting, or one that is not allowed here, is shown disabled and never written.
    /// </summary>
    public class SettingsButton : Button, IApplyListener, Listener
    {
        private readonly ISettingsEnum _setting;
        private readonly bool _inverted;
        private bool _allowed = true;
        private bool _selection;

        public SettingsButton(Composite parent, int style, ISettingsEnum setting) : this(parent, style, setting, false)
        {
        }

        public SettingsButton(Composite parent, int style, ISettingsEnum setting, bool inverted) : base(parent, style)
        {
            _setting = setting;
            _inverted = inverted;
            setSelection(JTextUtil.isTrue(setting) != inverted);
            setEnabled(!setting.isReadOnly());
            addListener(org.eclipse.swt.SWT.Selection, this);
        }

        public override void setSelection(bool selected)
        {
            base.setSelection(selected);
            _selection = getSelection();
        }

        public virtual void handleEvent(Event e)
        {
            _selection = getSelection();
        }

        protected internal override void checkSubclass()
        {
        }

        public virtual ISettingsEnum getSettingsEnum() => _setting;

        public virtual bool isAllowed() => _allowed;

        /// <summary>A button not allowed is disabled and unchecked; allowed again it shows the setting.</summary>
        public virtual void setAllowed(bool allowed)
        {
            _allowed = allowed;
            setEnabled(allowed && !_setting.isReadOnly());
            setSelection(allowed && JTextUtil.isTrue(_setting) != _inverted);
        }

        public virtual void onApply()
        {
            if (!_allowed || _setting.isReadOnly()) return;
            bool value = _selection != _inverted;
            if (value != JTextUtil.isTrue(_setting)) _setting.setValue(value ? "true" : "false");
        }
    }
}
