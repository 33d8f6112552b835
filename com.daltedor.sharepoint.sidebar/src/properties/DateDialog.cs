/*
 * Edits a date property through a calendar drop-down and keeps the value as text in the regional
 * short date format. The initial text is parsed into the combo when the panel is rendered. On OK
 * the chosen date is formatted back into _value, which getValue returns. The combo's locale and
 * display pattern come from RegionalSettings, which uses the same formatter, so shown and stored
 * dates share one pattern. Subclasses can change that pattern by overriding GetFormatter.
 */
using System;
using java.text;
using java.util;
using java.util.logging;

using com.daltedor.common;
using com.daltedor.utils.validation;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.window;
using org.eclipse.nebula.widgets.calendarcombo;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

using ikvm.extensions;



namespace com.daltedor.sharepoint.sidebar.properties
{
    public class DateDialog : PropertyDialog
    {
        private static Logger Log = Logger.getLogger((typeof(DateDialog)).FullName);

        protected internal String _value;
        private CalendarCombo _dateCombo;

        protected internal virtual DateFormat GetFormatter()
        {
            return JTextUtil.getRegionalDateFormat(DateFormat.SHORT);
        }

        private void SetDate(String val)
        {
            try
            {
                // Text that does not parse leaves the combo without a date instead of failing the
                // dialog.
                DateFormat formatter = GetFormatter();
                Date date = formatter.parse(val);
                _dateCombo.setDate(date);
            }
            catch (ParseException) { }
        }

        protected internal virtual void SetResultValue(Date dt)
        {
            if (dt == null)
            {
                // No selected date is stored as an empty string, not null.
                _value = "";
            }
            else
            {
                _value = GetFormatter().format(dt);
            }
        }

        private String getFormatPattern(DateFormat format)
        {
            // Only SimpleDateFormat exposes a pattern; null makes RegionalSettings fall back to
            // the combo's default format.
            if (format is SimpleDateFormat)
            {
                return ((SimpleDateFormat)format).toPattern();
            }
            return null;
        }
        
        public DateDialog(Shell parent, String value, String name, IValidator validator): base(parent, name, true, validator)
	    {
            _value = value;
        }

        protected internal override void renderPanelContents(Composite panel)
        {
            RegionalSettings settings = new RegionalSettings(this);
            ThemedColorManager themedColorManager = new ThemedColorManager();
            _dateCombo = new CalendarCombo(panel, SWT.BORDER | SWT.DROP_DOWN, settings, themedColorManager);
            _dateCombo.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            _dateCombo.setForeground(themedColorManager.getTextColor());
            // Must run after the combo exists, since SetDate writes into it; a null value leaves
            // the combo empty.
            if (_value != null) SetDate(_value);
            _dateCombo.addCalendarListener(new DateErrorListener(this));
        }

        protected internal override void buttonPressed(int buttonId)
        {
            if (buttonId == IDialogConstants.OK_ID)
            {
                // Convert date to string and save it to the result
                Calendar calendar = _dateCombo.getDate(false);
                // Runs before base handling, so _value holds the new text by the time the dialog
                // closes; Cancel keeps the original text.
                SetResultValue(calendar != null ? calendar.getTime() : null);
            }
            base.buttonPressed(buttonId);
        }

        protected internal override Object getValue()
        {
            return _value;
        }

        /* 
         * Inner classes
         */

        internal class RegionalSettings : DefaultSettings
        {
            internal DateDialog _dialog;

            internal RegionalSettings(DateDialog dd)
            {
                _dialog = dd;
            }

            public override java.util.Locale getLocale()
            {
                return JTextUtil.getRegionalLocale();
            }

            public override String getDateFormat()
            {
                String pattern = _dialog.getFormatPattern(_dialog.GetFormatter());
                if (pattern == null)
                {
                    return base.getDateFormat();
                }
                return pattern;
            }
        }

        internal class DateErrorListener : CalendarListenerAdapter
        {
            internal DateDialog _dialog;

            public override void dateError()
            {
                // The message formats today's date with the expected pattern as an example of
                // valid input.
                JUIUtil.openErrorMessageBox(_dialog.groupName, JTextUtil.format(PropertyMessages.DateTimeWrongFormat, _dialog.GetFormatter().format(new Date())), _dialog.getShell());
            }

            internal DateErrorListener(DateDialog dd)
            {
                _dialog = dd;
            }
        }
    }
}
