/*
 * Shows a date dialog with added hour and minute combos, and reads and writes its value as
 * regional date-time text. The constructor parses the incoming text into a shared calendar.
 * Rendering seeds the combos from that calendar's hour and minute. SetResultValue merges the
 * picked date with the combo values and formats the result back into the value string.
 */
using System;
using com.daltedor.common;
using com.daltedor.utils.validation;
using java.text;
using java.util;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using Exception = java.lang.Exception;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class DateTimeDialog : DateDialog
	{
		internal Calendar _calendar;

		internal TimePartCombo _minCombo;

		internal TimePartCombo _hourCombo;

		public DateTimeDialog(Shell parent, String value, String name, IValidator validator) : base(parent, value, name, validator)
		{
			SetTime();
		}

		private void SetTime()
		{
			try
			{
				// The calendar is created before parsing. If the text is empty or unparsable, the
				// exception is swallowed and the calendar keeps the current date and time, which
				// then seeds the combos.
				_calendar = Calendar.getInstance(new Locale(""));
				java.util.Date date = GetFormatter().parse(_value);
				_calendar.setTime(date);
			}
			catch (Exception)
			{
			}
		}

		protected internal override DateFormat GetFormatter()
		{
			return JTextUtil.getRegionalDateTimeFormat(3, 3);
		}

		/// <summary>
		/// Treats the locale as 24-hour when the regional date-time pattern uses a 24-hour hour field.
		/// </summary>
		private bool is24hours()
		{
			DateFormat regionalDateFormat = GetFormatter();
			// Only a SimpleDateFormat pattern can be inspected, so any other formatter leads to
			// the 12-hour combo.
			if (regionalDateFormat is SimpleDateFormat && (((SimpleDateFormat)regionalDateFormat).toPattern().IndexOf('H') >= 0 || ((SimpleDateFormat)regionalDateFormat).toPattern().IndexOf('k') >= 0))
			{
				return true;
			}
			return false;
		}

		protected internal override void renderPanelContents(Composite panel)
		{
			Composite composite = new Composite(panel, SWT.NONE);
			GridLayout layout = new GridLayout(3, false);
			composite.setLayout(layout);
			composite.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));
			// The base date controls go into the same three-column grid first, so the hour and
			// minute combos follow them in grid order.
			base.renderPanelContents(composite);
			if (is24hours())
			{
				_hourCombo = new Hour24Combo(composite, SWT.BORDER, _calendar.get(Calendar.HOUR_OF_DAY));
			}
			else
			{
				_hourCombo = new Hour12Combo(composite, SWT.BORDER, _calendar.get(Calendar.HOUR_OF_DAY));
			}
			_minCombo = new MinuteCombo(composite, SWT.BORDER, _calendar.get(Calendar.MINUTE));
		}

		protected internal override void SetResultValue(java.util.Date dt)
		{
			// A null date yields an empty value string and leaves the calendar untouched.
			if (dt == null)
			{
				_value = "";
				return;
			}
			// Setting dt first keeps its date and seconds; only the hour and minute fields are
			// then overwritten from the combos.
			_calendar.setTime(dt);
			// The combo was seeded from HOUR_OF_DAY, so the combo value is applied to HOUR_OF_DAY.
			_calendar.set(Calendar.HOUR_OF_DAY, _hourCombo.getValue().intValue());
			_calendar.set(Calendar.MINUTE, _minCombo.getValue().intValue());
			_value = GetFormatter().format(_calendar.getTime());
		}
	}
}
