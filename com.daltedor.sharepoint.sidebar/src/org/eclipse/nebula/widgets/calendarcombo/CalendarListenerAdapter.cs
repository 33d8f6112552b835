// Stand-in for org.eclipse.nebula.widgets.calendarcombo.CalendarListenerAdapter (Eclipse Nebula calendar combo): an
// ICalendarListener whose callbacks do nothing, for listeners that want only some of them.
namespace org.eclipse.nebula.widgets.calendarcombo
{
	public class CalendarListenerAdapter : java.lang.Object, ICalendarListener
	{
		public virtual void popupClosed()
		{
		}

		public virtual void dateChanged(java.util.Calendar date)
		{
		}

		public virtual void dateError()
		{
		}

		public virtual void dateRangeChanged(java.util.Calendar startDate, java.util.Calendar endDate)
		{
		}
	}
}
