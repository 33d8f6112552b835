using java.util;
using org.eclipse.swt.graphics;

namespace org.eclipse.nebula.widgets.calendarcombo
{

	/// <summary>
	/// The goal of this class is to give maximum flexibility to the user.
	/// The user will be able to change at runtime the localization/append any date formatter/change some sizes/fonts etc.
	/// This class is there so the CalendarCombo is highly customizable, and yet
	/// speak to the user in the language(locale) he chose.
	/// </summary>
	public interface ISettings
	{
		/// <summary>
		/// Returns the hard coded width of the calendar if the CalendarComo cannot detect its size </summary>
		/// <returns> width hard-coded </returns>
		int getCalendarWidth();

		/// <summary>
		/// Returns the hard coded height of the calendar if the CalendarComo cannot detect its size </summary>
		/// <returns> height hard-coded </returns>
		int getCalendarHeight();

		/// <summary>
		/// Returns the hard coded width of the calendar in Macintosh GTK if the CalendarComo cannot detect
		/// its size
		/// </summary>
		/// <returns> width hard-coded </returns>
		int getCalendarWidthMacintosh();

		/// <summary>
		/// Returns the hard coded height of the calendar in Macintosh GTK if the CalendarComo cannot
		/// detect its size
		/// </summary>
		/// <returns> height hard-coded </returns>
		int getCalendarHeightMacintosh();

		/// <summary>
		/// Number of pixel between the far left of the header and the left border of the month name
		/// </summary>
		/// <returns> the number of pixel between the far left of the header and the left border of the
		///         month name </returns>
		int getHeaderLeftMargin();

		/// <summary>
		/// returns the number of pixels between the far right of the header and the first pixel to switch
		/// of couleur for an even month
		/// </summary>
		/// <returns> the number of pixel between the far right of the header and the first pixel to
		///         switch </returns>
		int getHeaderRightMargin();

		/// <summary>
		/// returns the number of pixels between the top of the header and the top border of the text
		/// </summary>
		/// <returns> the number of pixels between the top of the header and the left border of the text </returns>
		int getHeaderTopMargin();

		/// <summary>
		/// returns the number of pixel between the header of the calendar and the first line of dates
		/// </summary>
		/// <returns> the number of pixel between the header of the calendar and the first line of dates </returns>
		int getHeaderHeight();

		/// <summary>
		/// returns the index of the width/height of the Previous/Next arrow. If it is 20, then the
		/// arrow's width/heigh is 50% the width/height of the header
		/// </summary>
		/// <returns> the percentage width of the arrow (in integer format, 0-100) </returns>
		int getArrowLeftSpacing();

		/// <summary>
		/// returns the index of the margin to leave above the Previous/Next arrow
		/// </summary>
		/// <returns> the index of the margin to leave above the Previous/Next arrow </returns>
		int getArrowTopSpacing();

		/// <summary>
		/// returns the margin to put between the left (or right if side of month is depended on
		/// showCalendarInRightCorner) of a column of date and the first box(Left if showCalendarInRightCorner=false,
		/// right otherwise. This margin is expressed in number of pixel and this is the margin for EACH
		/// columns of boxes.
		/// </summary>
		/// <returns> number of pixel between the left border(right) of the column of dates and the left
		/// border(right) </returns>
		int getDatesLeftMargin();

		/// <summary>
		/// returns the margin to put between the right (or right if side of month is depended on
		/// showCalendarInRightCorner) of a column of date and the first box(Left if showCalendarInRightCorner=false,
		/// right otherwise. This margin is expressed in number of pixel and this is the margin for EACH
		/// columns of boxes.
		/// </summary>
		/// <returns> number of pixel between the right border(right) of the column of dates and the left
		/// border(right) </returns>
		int getDatesRightMargin();

		/// <summary>
		/// returns the size of each box (width=height) containing a date
		/// </summary>
		/// <returns> size of each box (width=height) containing a date </returns>
		int getOneDateBoxSize();

		/// <summary>
		/// returns the number of pixel separating each boxes horizontally and vertically
		/// </summary>
		/// <returns> returns the number of pixel separating each boxes horizontally and vertically </returns>
		int getBoxSpacer();

		/// <summary>
		/// Indicates if side that the month is on is depended on the location the CalendarCombo is
		/// displayed on he page. This is how Internet Explorer displays its calendar control.
		/// </summary>
		bool showCalendarInRightCorner();

		/// <summary>
		/// returns the format to display of the date. For instance, if YYYY-MM-DD is returned, the output
		/// should look like: 2005-06-13
		/// </summary>
		/// <returns> the format to display of the date. </returns>
		string getDateFormat();

		/// <summary>
		/// returns the height in pixels of todasy/none buttons
		/// </summary>
		/// <returns> height in pixels of todasy/none buttons </returns>
		int getButtonHeight();

		/// <summary>
		/// returns the width in pixels of todasy/none buttons
		/// </summary>
		/// <returns> width in pixels of todasy/none buttons </returns>
		int getButtonWidth();

		/// <summary>
		/// Return buttons width for Carbon Carbon OS. This switch is introduced because the buttons text
		/// size differs among OSes. Calendar widget of the exact width in Carbon OS does not fit because
		/// buttons overlap.
		/// </summary>
		int getButtonWidthCarbon();

		/// <summary>
		/// returns the height in pixels of todasy/none buttons in Carbon
		/// </summary>
		/// <returns> height in pixels of todasy/none buttons </returns>
		int getCarbonButtonHeight();

		/// <summary>
		/// returns the amount of pixels separating the Today/None buttons
		/// </summary>
		/// <returns> amount of pixels separating the Today/None buttons </returns>
		int getButtonsHorizontalSpace();

		/// <summary>
		/// returns the amount of pixels separating the Today/None buttons for Carbon OS.
		/// </summary>
		int getCarbonButtonsHorizontalSpace();

		/// <summary>
		/// returns the text to display in the Today button
		/// </summary>
		/// <returns> text to display in the Today button </returns>
		string getTodayText();

		/// <summary>
		/// returns the text to display in the None button
		/// </summary>
		/// <returns> text to display in the None button </returns>
		string getNoneText();

		/// <summary>
		/// Indicates if the "Today" and "None" buttons should be shown on the calendar pop-up
		/// </summary>
		/// <returns> buttons should be shown </returns>
		bool showTodayNoneButtons();

		/// <summary>
		/// No date set text to display in the label
		/// </summary>
		/// <returns> No date set text to display in the label </returns>
		string getNoDateSetText();

		/// <summary>
		/// If true, when the user presses the mouse when hoovering on the month... a month chooser window
		/// will popup
		/// </summary>
		/// <returns> show month popup </returns>
		bool showMonthPickerOnMonthNameMousePress();

		/// <summary>
		/// returns the width of each buttons in windows
		/// </summary>
		/// <returns> button width </returns>
		int getWindowsButtonWidth();

		/// <summary>
		/// returns the width of each buttons in Carbon
		/// </summary>
		/// <returns> button width </returns>
		int getCarbonButtonWidth();

		/// <summary>
		/// returns the witdh of each buttons in GTK + Macintosh
		/// </summary>
		/// <returns> button width </returns>
		int getGTKButtonWidth();

		/// <summary>
		/// returns the locale used for date formatting
		/// </summary>
		/// <returns> locale used for date formatting </returns>
		Locale getLocale();

		/// <summary>
		/// Returns the font for the Carbon drawing. If getting the font from the device make sure it is freed.
		/// </summary>
		/// <returns> font for the Carbon drawing </returns>
		Font getCarbonDrawFont();

		/// <summary>
		/// Returns the font for the month popup drawing. If getting the
		/// font from the device make sure it is freed.
		/// </summary>
		/// <returns> font for the month's drawing </returns>
		Font getWindowsMonthPopupDrawFont();

		/// <summary>
		/// Returns a list of SDateFormatterWrapper set by the user to be inserted into the date formatter.
		/// </summary>
		/// <returns> the list of SDateFormatterWrapper </returns>
		List getAdditionalDateFormats();

		/// <summary>
		/// this function indicates if the control navigates around the month/year when you use the
		/// keyboard arrow keys TRUE indicates the control navigates FALSE indicates the control changes
		/// day by day
		/// </summary>
		/// <returns> do keyboard keys navigate through the calendar </returns>
		bool keyboardNavigatesCalendar();

		/// <summary>
		/// Supplies the graphics context that implementations can use when working out sizes or
		/// fonts.
		/// </summary>
		void setGraphicsContext(GC gc);

	}
}
