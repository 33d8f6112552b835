// Stand-in for org.eclipse.nebula.widgets.calendarcombo.CalendarCombo (Eclipse Nebula calendar combo): a date field.
// The text is typed in the settings' date format (or one of its additional formats); Enter or leaving the field takes
// it as the date, and the drop-down offers the settings' Today and None entries. Listeners hear dateChanged for a new
// date and dateError for text that is no date. With SWT.FLAT the field is a CCombo, else a Combo.
using java.util;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.nebula.widgets.calendarcombo
{
	public class CalendarCombo : Composite
	{
		private readonly ISettings _settings;
		private readonly Combo _combo;
		private readonly FlatCombo _flatCombo;
		private readonly java.util.ArrayList _listeners = new java.util.ArrayList();
		private Calendar _date;

		public CalendarCombo(Composite parent, int style, ISettings settings, IColorManager colorManager) : base(parent, SWT.NONE)
		{
			_settings = settings ?? new DefaultSettings();
			setLayout(new FillLayout());
			Composite field;
			if ((style & SWT.FLAT) != 0)
				field = _flatCombo = new FlatCombo(this, style & (SWT.BORDER | SWT.FLAT));
			else
				field = _combo = new Combo(this, (style & SWT.BORDER) | SWT.DROP_DOWN);
			if (_settings.showTodayNoneButtons())
				setItems(new string[] { _settings.getTodayText(), _settings.getNoneText() });
			if (colorManager != null && colorManager.getTextColor() != null)
				field.setForeground(colorManager.getTextColor());
			var events = new FieldListener(this);
			field.addListener(SWT.Selection, events);
			field.addListener(SWT.DefaultSelection, events);
			field.addListener(SWT.FocusOut, events);
		}

		public virtual Combo getCombo() => _combo;

		public virtual FlatCombo getCCombo() => _flatCombo;

		public virtual void addCalendarListener(ICalendarListener listener)
		{
			if (!_listeners.contains(listener))
				_listeners.add(listener);
		}

		/// <summary>The text in the field, as typed or as the last date was written.</summary>
		public virtual string getDateAsString() => getFieldText();

		public virtual void setText(string text)
		{
			if (_combo != null) _combo.setText(text ?? "");
			else _flatCombo.setText(text ?? "");
		}

		public virtual void setDate(Date date)
		{
			if (date == null)
			{
				_date = null;
				setText("");
				return;
			}
			_date = Calendar.getInstance(_settings.getLocale());
			_date.setTime(date);
			setText(format(_date));
		}

		/// <summary>
		/// The date the field's text stands for (null when empty or no date). With notifyError, text that is no date
		/// is reported to the listeners' dateError.
		/// </summary>
		public virtual Calendar getDate(bool notifyError)
		{
			string text = getFieldText().Trim();
			if (text.Length == 0) return null;
			Calendar parsed = parse(text);
			if (parsed == null && notifyError) fireDateError();
			return parsed;
		}

		public override void setForeground(Color color)
		{
			base.setForeground(color);
			field().setForeground(color);
		}

		public override void setFont(Font font)
		{
			base.setFont(font);
			field().setFont(font);
		}

		public override bool setFocus() => field().setFocus();

		/// <summary>Focus events come from the field, so the listener hears the field as well.</summary>
		public override void addFocusListener(FocusListener listener)
		{
			base.addFocusListener(listener);
			field().addFocusListener(listener);
		}

		private Control field() => _combo != null ? (Control)_combo : _flatCombo;

		private string getFieldText() => _combo != null ? _combo.getText() : _flatCombo.getText();

		private void setItems(string[] items)
		{
			if (_combo != null) _combo.setItems(items);
			else _flatCombo.setItems(items);
		}

		private int getSelectionIndex() => _combo != null ? _combo.getSelectionIndex() : _flatCombo.getSelectionIndex();

		private string format(Calendar date)
		{
			return new java.text.SimpleDateFormat(_settings.getDateFormat(), _settings.getLocale()).format(date.getTime());
		}

		/// <summary>Tries the date format, then the additional formats in order.</summary>
		private Calendar parse(string text)
		{
			var patterns = new java.util.ArrayList();
			patterns.add(_settings.getDateFormat());
			java.util.List more = _settings.getAdditionalDateFormats();
			if (more != null) patterns.addAll(more);
			for (int i = 0; i < patterns.size(); i++)
			{
				try
				{
					Date date = new java.text.SimpleDateFormat((string)patterns.get(i), _settings.getLocale()).parse(text);
					Calendar result = Calendar.getInstance(_settings.getLocale());
					result.setTime(date);
					return result;
				}
				catch (java.text.ParseException)
				{
				}
			}
			return null;
		}

		/// <summary>Takes the text as the date: a date is rewritten in the date format and sent to dateChanged.</summary>
		private void commitText()
		{
			string text = getFieldText().Trim();
			if (text.Length == 0)
			{
				changeDate(null);
				return;
			}
			Calendar parsed = parse(text);
			if (parsed == null)
			{
				fireDateError();
				return;
			}
			setText(format(parsed));
			changeDate(parsed);
		}

		private void changeDate(Calendar date)
		{
			bool same = date == null ? _date == null : _date != null && date.getTimeInMillis() == _date.getTimeInMillis();
			_date = date;
			if (same) return;
			object[] listeners = _listeners.toArray();
			foreach (ICalendarListener l in listeners) l.dateChanged(date);
		}

		private void fireDateError()
		{
			object[] listeners = _listeners.toArray();
			foreach (ICalendarListener l in listeners) l.dateError();
		}

		/// <summary>Today or None picked from the drop-down; Enter or focus leaving takes the typed text.</summary>
		private void onFieldEvent(Event e)
		{
			if (e.type == SWT.Selection && _settings.showTodayNoneButtons())
			{
				int index = getSelectionIndex();
				if (index == 0)
				{
					Calendar today = Calendar.getInstance(_settings.getLocale());
					setText(format(today));
					changeDate(today);
					return;
				}
				if (index == 1)
				{
					setText("");
					changeDate(null);
					return;
				}
			}
			if (e.type == SWT.DefaultSelection || e.type == SWT.FocusOut) commitText();
		}

		private sealed class FieldListener : java.lang.Object, Listener
		{
			private readonly CalendarCombo _owner;

			internal FieldListener(CalendarCombo owner)
			{
				_owner = owner;
			}

			public void handleEvent(Event e) => _owner.onFieldEvent(e);
		}

		/// <summary>The flat field; its text is edited in the combo itself.</summary>
		public class FlatCombo : org.eclipse.swt.custom.CCombo
		{
			public FlatCombo(Composite parent, int style) : base(parent, style)
			{
			}

			public virtual Control getTextControl() => this;
		}
	}
}
