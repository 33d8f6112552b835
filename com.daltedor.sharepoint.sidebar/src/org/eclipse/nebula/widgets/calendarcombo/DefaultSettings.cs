// Stand-in for org.eclipse.nebula.widgets.calendarcombo.DefaultSettings (Eclipse Nebula calendar combo): the combo's
// default settings - the default locale, its short date pattern, Today/None entries - for subclasses to override.
using java.util;
using org.eclipse.swt.graphics;

namespace org.eclipse.nebula.widgets.calendarcombo
{
	public class DefaultSettings : java.lang.Object, ISettings
	{
		private GC _gc;

		// Sizes of the drop-down calendar (pixels).
		public virtual int getCalendarWidth() => 180;
		public virtual int getCalendarHeight() => 185;
		public virtual int getCalendarWidthMacintosh() => 195;
		public virtual int getCalendarHeightMacintosh() => 195;
		public virtual int getHeaderLeftMargin() => 5;
		public virtual int getHeaderRightMargin() => 5;
		public virtual int getHeaderTopMargin() => 5;
		public virtual int getHeaderHeight() => 14;
		public virtual int getArrowLeftSpacing() => 6;
		public virtual int getArrowTopSpacing() => 4;
		public virtual int getDatesLeftMargin() => 5;
		public virtual int getDatesRightMargin() => 0;
		public virtual int getOneDateBoxSize() => 11;
		public virtual int getBoxSpacer() => 6;
		public virtual bool showCalendarInRightCorner() => false;
		public virtual int getButtonHeight() => 20;
		public virtual int getButtonWidth() => 75;
		public virtual int getButtonWidthCarbon() => 90;
		public virtual int getCarbonButtonHeight() => 28;
		public virtual int getButtonsHorizontalSpace() => 3;
		public virtual int getCarbonButtonsHorizontalSpace() => 8;
		public virtual int getWindowsButtonWidth() => 15;
		public virtual int getCarbonButtonWidth() => 28;
		public virtual int getGTKButtonWidth() => 25;

		/// <summary>The locale's short date pattern, e.g. "M/d/yy" for en-US.</summary>
		public virtual string getDateFormat()
		{
			return ((java.text.SimpleDateFormat)java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, getLocale())).toPattern();
		}

		public virtual string getTodayText() => "Today";
		public virtual string getNoneText() => "None";
		public virtual bool showTodayNoneButtons() => true;
		public virtual string getNoDateSetText() => "";
		public virtual bool showMonthPickerOnMonthNameMousePress() => true;
		public virtual Locale getLocale() => Locale.getDefault();

		// Null: the combo draws with its own font.
		public virtual Font getCarbonDrawFont() => null;
		public virtual Font getWindowsMonthPopupDrawFont() => null;

		/// <summary>Further patterns tried, in order, when typed text does not match getDateFormat.</summary>
		public virtual List getAdditionalDateFormats() => new ArrayList();

		public virtual bool keyboardNavigatesCalendar() => true;

		public virtual void setGraphicsContext(GC gc)
		{
			_gc = gc;
		}
	}
}
