/*
 * Callbacks for calendar popup closing, single date changes, date errors and date range changes.
 */
using java.util;

namespace org.eclipse.nebula.widgets.calendarcombo
{

	public interface ICalendarListener
	{
		void popupClosed();

		void dateChanged(Calendar date);

		void dateError();

		void dateRangeChanged(Calendar startDate, Calendar endDate);
	}
}
