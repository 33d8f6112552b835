/*
 * Provides a cell editor that edits a date, or a date plus a time, as one string. The base
 * constructor builds the container through createControl, then init adds a calendar combo and,
 * unless the editor is date-only, a half-hour time combo. doSetValue fills both controls from a
 * value. The focus listeners check each field against the validator when it loses focus, and
 * revert to the last valid text if the check fails. Gray italic watermark text stands for an empty
 * field. internalGetValue joins the two fields, and doGetValue and tryMarkDirty compare that text
 * with _initialValue to decide whether to mark the editor dirty.
 */
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.utils;
using org.eclipse.jface.viewers;
using org.eclipse.nebula.widgets.calendarcombo;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class DateTimeCellEditor : CellEditor
	{
		private static readonly java.util.logging.Logger Log;

		/// <summary>
		/// Group 1 captures the separator and the two-digit minutes. For "10:30 AM" the group is
		/// ":30". The constructor swaps ':' for the locale's time separator before compiling the
		/// pattern.
		/// </summary>
		private const string MINUTES_PATTERN = "[0-9]+(:[0-5][0-9]).*";

		private readonly java.util.regex.Pattern _minutesPatten;

		private readonly string _dateWatermark;

		private readonly string _timeWatermark;

		private readonly bool _isDateOnly;

		/// <summary>
		/// Holds the text loaded by doSetValue. Dirty checks compare against it without regard to
		/// case, and null counts as empty.
		/// </summary>
		private string _initialValue;

		/// <summary>
		/// These hold the last text that passed the validator, and a field is restored to this text
		/// when a later entry fails. Both start empty.
		/// </summary>
		private string _lastValidValueCalendar;

		private string _lastValidValueHalfHr;

		private CalendarCombo _calendarCombo;

		private TimePartCombo _halfHrCombo;

		private TightContainer _container;

		private Color _initialFGColor;

		private ICellEditorValidator _validator;

		private BasePropertyUIItem _owner;

		public DateTimeCellEditor(BasePropertyUIItem owner, Composite parent, int style, string displayName, bool isDateOnly, ICellEditorValidator validator) : base(parent, style)
		{
			this._isDateOnly = isDateOnly;
			this._owner = owner;
			this._validator = validator;
			this._lastValidValueHalfHr = (this._lastValidValueCalendar = "");
			this._minutesPatten = java.util.regex.Pattern.compile(MINUTES_PATTERN.Replace(":", DateTimeConverter.getTimeSeparator()));
			this._dateWatermark = DateTimeConverter.getDateFormatString(true);
			this._timeWatermark = DateTimeConverter.getTimeFormatString(true);
			this.init();
		}

		/// <summary>
		/// Runs from the constructor after the base CellEditor constructor has called
		/// createControl, so _container already exists here.
		/// </summary>
		private void init()
		{
			// A two-column grid puts the time combo beside the calendar.
			if (!this._isDateOnly)
			{
				((GridLayout)this._container.getLayout()).numColumns = 2;
			}
			ThemedColorManager themedColorManager = new ThemedColorManager();
			this._initialFGColor = themedColorManager.getTextColor();
			this._calendarCombo = new CalendarCombo(this._container, SWT.NONE, this.createSettings(), themedColorManager);

			this._calendarCombo.getCombo().setForeground(this._initialFGColor);
			this._calendarCombo.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			this._calendarCombo.addCalendarListener(new DateTimeCellEditor.CalendarDateListener(this));
			this._calendarCombo.addFocusListener(new DateTimeCellEditor.CalendarFocusAdapter(this, this._calendarCombo));
			if (this._calendarCombo.getCombo() != null)
			{
				this._calendarCombo.getCombo().getAccessible().addAccessibleListener(this._owner.getPropertyDescriptor());
			}
			else
			{

				if (this._calendarCombo.getCCombo() != null)
				{
					this._calendarCombo.getCCombo().getTextControl().getAccessible().addAccessibleListener(this._owner.getPropertyDescriptor());
				}
			}
			// The time combo is built from the locale's format, as either a 24-hour or a 12-hour
			// list.
			if (!this._isDateOnly)
			{
				this._halfHrCombo = (this.is24hours() ? (TimePartCombo)new HalfHour24Combo(this._container, SWT.BORDER, 0) : new HalfHour12Combo(this._container, SWT.BORDER, 0));
				this._halfHrCombo.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
				this._halfHrCombo.setEditable(true);
				this._halfHrCombo.setText("");
				PropertiesForm.showFrameAndFocus(this._halfHrCombo);
				this._halfHrCombo.addSelectionListener(new DateTimeCellEditor.HalfHourSelectionAdapter(this));
				this._halfHrCombo.addFocusListener(new DateTimeCellEditor.HalfHourFocusAdapter(this, this._halfHrCombo));
				// The listener clears text selections that a resize
				// can leave behind.
				this._container.addListener(SWT.Resize, new DateTimeCellEditor.ContainerResizeListener(this));
			}
			// Foregrounds are read before the layout pass and set again after it, so the layout
			// does not change the colors already applied.
			Color color = null;
			Color color2 = null;
			if (this._calendarCombo != null && this._calendarCombo.getCombo() != null)
			{
				color = this._calendarCombo.getCombo().getForeground();
			}
			if (this._halfHrCombo != null && this._halfHrCombo.getTextControl() != null)
			{
				color2 = this._halfHrCombo.getTextControl().getForeground();
			}
			this._container.layout(true, true);
			if (this._calendarCombo != null && this._calendarCombo.getCombo() != null)
			{
				this._calendarCombo.getCombo().setForeground(color);
			}
			if (this._halfHrCombo != null && this._halfHrCombo.getTextControl() != null)
			{
				this._halfHrCombo.getTextControl().setForeground(color2);
			}
		}

		/// <summary>
		/// Returns "" when the calendar shows its watermark. Otherwise it returns the date text,
		/// with " " and the trimmed time added when the editor has a time field and that field is
		/// not its watermark, for example "date 10:30". Watermarks are compared without regard to
		/// case.
		/// </summary>
		private string internalGetValue()
		{
			string text = JTextUtil.nullToEmpty(this._calendarCombo.getDateAsString());
			if (java.lang.String.instancehelper_equalsIgnoreCase(text, this._dateWatermark))
			{
				text = "";
			}
			else
			{
				if (JTextUtil.notEmpty(text) && !this._isDateOnly)
				{
					string timeText = java.lang.String.instancehelper_trim(this._halfHrCombo.getText());
					if (!java.lang.String.instancehelper_equalsIgnoreCase(timeText, this._timeWatermark))
					{
						text = text + " " + timeText;
					}
				}
			}
			return text;
		}

		private void setHalfHrWatermark()
		{
			this._halfHrCombo.setForeground(JUIUtil.getGrayTextColor());
			((TimePartCombo)JUIUtil.setItalicFont(this._halfHrCombo)).setText(this._timeWatermark);
		}

		/// <summary>
		/// The graphics context is handed to the settings and then disposed before the settings are
		/// returned.
		/// </summary>
		private ISettings createSettings()
		{
			DateTimeCellEditor.CalendarSettings settings = new DateTimeCellEditor.CalendarSettings(this);
			GC gc = new GC(this._container, 0);
			ISettings result;
			try
			{
				settings.setGraphicsContext(gc);
				result = settings;
			}
			finally
			{
				gc.dispose();
			}
			return result;
		}

		/// <summary>
		/// Checks for an upper-case "H" directly followed by the time separator. "HH:mm" contains
		/// "H:" and counts as 24-hour, while "h:mm a" does not.
		/// </summary>
		private bool is24hours()
		{
			string timeFormatString = DateTimeConverter.getTimeFormatString(true);
			string charSequence = "H" + DateTimeConverter.getTimeSeparator();
			return timeFormatString.Contains(charSequence);
		}

		private void setCalendarWatermark()
		{
			this._calendarCombo.getCombo().setForeground(JUIUtil.getGrayTextColor());
			((CalendarCombo)JUIUtil.setItalicFont(this._calendarCombo)).setText(this._dateWatermark);
		}

		/// <summary>
		/// Picks one of 48 half-hour slots from indices 3 and 4 of the date values, used as hour
		/// and minutes. For 14:45 that gives slot 14*2+1 = 29. Because the slot text only shows :00
		/// or :30, the pattern puts the real minutes back, so a slot text such as "2:30 PM" becomes
		/// "2:45 PM".
		/// </summary>
		private void setHalfHrComboTime(object dateTime)
		{
			int[] dateValues = DateTimeConverter.getDateValues(dateTime, false);
			int minutes = dateValues[4];
			int slot = dateValues[3] * 2 + ((minutes >= 30) ? 1 : 0);
			this._lastValidValueHalfHr = java.lang.String.instancehelper_trim(this._halfHrCombo.getPresentation(java.lang.Integer.valueOf(slot)));
			if (JTextUtil.notEmpty(this._lastValidValueHalfHr))
			{
				java.util.regex.Matcher matcher = this._minutesPatten.matcher(java.lang.CharSequence.Cast(this._lastValidValueHalfHr));
				if (matcher.matches())
				{
					string text = java.lang.String.format("%s%02d", new object[]
					{
						DateTimeConverter.getTimeSeparator(),
						java.lang.Integer.valueOf(minutes)
					});
					this._lastValidValueHalfHr = this._lastValidValueHalfHr.Replace(matcher.group(1), text);
				}
				// A blank slot text sets the watermark instead. In either case the caret is then
				// moved to the start with no text selected.
				this._halfHrCombo.setText(this._lastValidValueHalfHr);
				this._halfHrCombo.setFont(JUIUtil.createRegularFont(this._halfHrCombo.getFont()));
			}
			else
			{
				this.setHalfHrWatermark();
			}
			this._halfHrCombo.getTextControl().setSelection(0, 0);
		}

		private void tryMarkDirty()
		{
			if (!java.lang.String.instancehelper_equalsIgnoreCase(this.internalGetValue(), JTextUtil.nullToEmpty(this._initialValue)))
			{
				this.markDirty();
			}
		}

		/// <summary>
		/// Returns null for any formatter that is not a SimpleDateFormat, and CalendarSettings then
		/// uses the default date format.
		/// </summary>
		private string getFormatPattern(java.text.DateFormat format)
		{
			if (format is java.text.SimpleDateFormat)
			{
				return ((java.text.SimpleDateFormat)format).toPattern();
			}
			return null;
		}

		static DateTimeCellEditor()
		{
			DateTimeCellEditor.Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<DialogCellEditor>.Value.getName());
		}

		/// <summary>
		/// The base CellEditor constructor calls this before the fields are assigned, and init
		/// depends on the container it stores.
		/// </summary>
		protected internal override Control createControl(Composite parent)
		{
			this._container = new TightContainer(parent, SWT.NONE);
			return this._container;
		}

		/// <summary>
		/// Reading the value also marks the editor dirty when it differs from _initialValue,
		/// ignoring case.
		/// </summary>
		protected internal override object doGetValue()
		{
			string text = this.internalGetValue();
			if (!java.lang.String.instancehelper_equalsIgnoreCase(text, JTextUtil.nullToEmpty(this._initialValue)))
			{
				this.markDirty();
			}
			return text;
		}

		protected internal override void doSetFocus()
		{
			this._calendarCombo.setFocus();
		}

		/// <summary>
		/// Text already in the editor wins over the passed value when it sets _initialValue. The
		/// chosen text is parsed and formatted again, and an empty result shows the date watermark.
		/// A null or empty value puts watermarks in both fields.
		/// </summary>
		protected internal override void doSetValue(object value)
		{
			if (value != null && !JTextUtil.IsNullOrEmpty(java.lang.Object.instancehelper_toString(value)))
			{
				string text = this.internalGetValue();
				this._initialValue = (java.lang.String.instancehelper_isEmpty(text) ? java.lang.Object.instancehelper_toString(value) : text);
				object dateTime = DateTimeConverter.parseDate(this._initialValue, this._isDateOnly);
				this._lastValidValueCalendar = DateTimeConverter.formatDate(dateTime, true);
				if (JTextUtil.notEmpty(this._lastValidValueCalendar))
				{
					this._calendarCombo.setText(this._lastValidValueCalendar);
				}
				else
				{
					this.setCalendarWatermark();
				}
				if (!this._isDateOnly)
				{
					this.setHalfHrComboTime(dateTime);
				}
			}
			else
			{
				this.setCalendarWatermark();
				if (!this._isDateOnly)
				{
					this.setHalfHrWatermark();
				}
			}
		}

		/// <summary>
		/// When a date is picked while the time still shows its watermark, the time is filled from
		/// the current moment and the editor is marked dirty.
		/// </summary>
		internal class CalendarDateListener : CalendarListenerAdapter
		{
			private readonly DateTimeCellEditor _editor;

			internal CalendarDateListener(DateTimeCellEditor dtce)
			{
				this._editor = dtce;
			}

			public override void dateChanged(java.util.Calendar date)
			{
				if (!this._editor._isDateOnly && java.lang.String.instancehelper_equalsIgnoreCase(this._editor._halfHrCombo.getText(), this._editor._timeWatermark))
				{
					this._editor.setHalfHrComboTime(Utils.getNow(false));
					this._editor.markDirty();
				}
			}
		}

		internal class CalendarFocusAdapter : EmbeddedFocusAdapter
		{
			private readonly DateTimeCellEditor _editor;

			internal CalendarFocusAdapter(DateTimeCellEditor dtce, Control control) : base(control)
			{
				this._editor = dtce;
			}

			protected internal override bool useAsyncInvoke()
			{
				return true;
			}

			/// <summary>
			/// The event widget may be a child of the combo, so the check walks its parents. Focus
			/// clears the date watermark and brings back the normal color and font.
			/// </summary>
			public override void focusGained(FocusEvent e)
			{
				if (JUIUtil.isWidgetParent(this._editor._calendarCombo, e.widget))
				{
					if (java.lang.String.instancehelper_equalsIgnoreCase(this._editor._calendarCombo.getDateAsString(), this._editor._dateWatermark))
					{
						this._editor._calendarCombo.setText("");
					}
					this._editor._calendarCombo.getCombo().setForeground(this._editor._initialFGColor);
					this._editor._calendarCombo.setFont(JUIUtil.createRegularFont(this._editor._calendarCombo.getFont()));
				}
			}

			/// <summary>
			/// A non-null result from the validator is an error message, and the calendar then
			/// falls back to _lastValidValueCalendar. Valid text is stored, an empty time is filled
			/// with the current time, and the value is applied. Empty or watermark text shows the
			/// watermark again. A dirty check runs in every case.
			/// </summary>
			protected internal override void handleFocusLost(FocusEvent e)
			{
				if (JUIUtil.isWidgetParent(this._editor._calendarCombo, e.widget))
				{
					string dateAsString = this._editor._calendarCombo.getDateAsString();
					if (JTextUtil.notEmpty(dateAsString) && !java.lang.String.instancehelper_equalsIgnoreCase(dateAsString, this._editor._dateWatermark))
					{
						if (this._editor._validator.isValid(dateAsString) != null)
						{
							this._editor._calendarCombo.setText(this._editor._lastValidValueCalendar);
							this._editor._calendarCombo.setFont(JUIUtil.createRegularFont(this._editor._calendarCombo.getFont()));
						}
						else
						{
							this._editor._lastValidValueCalendar = this._editor._calendarCombo.getDateAsString();
							if (!this._editor._isDateOnly && java.lang.String.instancehelper_equalsIgnoreCase(this._editor._halfHrCombo.getText(), this._editor._timeWatermark))
							{
								this._editor.setHalfHrComboTime(Utils.getNow(false));
							}
							this._editor.fireApplyEditorValue();
						}
					}
					else
					{
						this._editor.setCalendarWatermark();
					}
					this._editor.tryMarkDirty();
				}
			}
		}

		internal class HalfHourSelectionAdapter : SelectionAdapter
		{
			private readonly DateTimeCellEditor _editor;

			internal HalfHourSelectionAdapter(DateTimeCellEditor dtce)
			{
				this._editor = dtce;
			}

			/// <summary>
			/// Replaces the chosen list item's text with its trimmed presentation text.
			/// </summary>
			public override void widgetSelected(SelectionEvent e)
			{
				if (e.widget == this._editor._halfHrCombo)
				{
					int selectionIndex = this._editor._halfHrCombo.getSelectionIndex();
					string text = java.lang.String.instancehelper_trim(this._editor._halfHrCombo.getPresentation(java.lang.Integer.valueOf(selectionIndex)));
					this._editor._halfHrCombo.setText(text);
				}
			}
		}

		internal class HalfHourFocusAdapter : EmbeddedFocusAdapter
		{
			private readonly DateTimeCellEditor _editor;

			internal HalfHourFocusAdapter(DateTimeCellEditor dtce, Control control) : base(control)
			{
				this._editor = dtce;
			}

			protected internal override bool useAsyncInvoke()
			{
				return true;
			}

			/// <summary>
			/// Clears the time watermark on focus and brings back the normal color and font.
			/// </summary>
			public override void focusGained(FocusEvent e)
			{
				if (e.widget == this._editor._halfHrCombo)
				{
					if (java.lang.String.instancehelper_equalsIgnoreCase(this._editor._halfHrCombo.getText(), this._editor._timeWatermark))
					{
						this._editor._halfHrCombo.setText("");
					}
					this._editor._halfHrCombo.setForeground(this._editor._initialFGColor);
					this._editor._halfHrCombo.setFont(JUIUtil.createRegularFont(this._editor._halfHrCombo.getFont()));
				}
			}

			/// <summary>
			/// Invalid time text reverts to _lastValidValueHalfHr, and valid text is stored. An
			/// empty time beside a real date is filled from getDateOnly of the current time. Any
			/// other empty or watermark text shows the watermark again.
			/// </summary>
			protected internal override void handleFocusLost(FocusEvent e)
			{
				if (e.widget == this._editor._halfHrCombo)
				{
					string text = this._editor._halfHrCombo.getText();
					if (JTextUtil.notEmpty(text) && !java.lang.String.instancehelper_equalsIgnoreCase(text, this._editor._timeWatermark))
					{
						if (this._editor._validator.isValid(text) != null)
						{
							this._editor._halfHrCombo.setText(this._editor._lastValidValueHalfHr);
							this._editor._halfHrCombo.setFont(JUIUtil.createRegularFont(this._editor._halfHrCombo.getFont()));
						}
						else
						{
							this._editor._lastValidValueHalfHr = text;
						}
					}
					else
					{
						if (JTextUtil.IsNullOrEmpty(text) && !java.lang.String.instancehelper_equalsIgnoreCase(this._editor._calendarCombo.getDateAsString(), this._editor._dateWatermark))
						{
							this._editor.setHalfHrComboTime(DateTimeConverter.getDateOnly(Utils.getNow(false), false));
						}
						else
						{
							this._editor.setHalfHrWatermark();
						}
					}
					this._editor.tryMarkDirty();
					this._editor._halfHrCombo.getTextControl().setSelection(0, 0);
				}
			}
		}

		/// <summary>
		/// Registered only when the editor has a time field, so both combos exist when the handler
		/// runs. It clears both text selections and redraws the container.
		/// </summary>
		internal class ContainerResizeListener : java.lang.Object, Listener
		{
			private readonly DateTimeCellEditor _editor;

			internal ContainerResizeListener(DateTimeCellEditor dtce)
			{
				this._editor = dtce;
			}

			public virtual void handleEvent(Event @event)
			{
				this._editor._calendarCombo.getCombo().setSelection(new Point(0, 0));
				this._editor._halfHrCombo.getTextControl().setSelection(0, 0);
				this._editor._container.redraw();
			}
		}

		/// <summary>
		/// Gives the calendar the regional locale and, when one can be read, the converter's date
		/// pattern.
		/// </summary>
		internal class CalendarSettings : DefaultSettings
		{
			private readonly DateTimeCellEditor _editor;

			internal CalendarSettings(DateTimeCellEditor dtce)
			{
				this._editor = dtce;
			}

			public override java.util.Locale getLocale()
			{
				return JTextUtil.getRegionalLocale();
			}

			public override string getDateFormat()
			{
				string text = this._editor.getFormatPattern(DateTimeConverter.getFormatter(true));
				if (text == null)
				{
					return base.getDateFormat();
				}
				return text;
			}
		}
	}
}
