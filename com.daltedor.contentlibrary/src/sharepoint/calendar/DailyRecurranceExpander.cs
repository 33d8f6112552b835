/*
 * Expands daily recurrences, either every N days counted from the master's SharePoint-local start
 * or on every weekday. The search time is snapped to the event's time of day, moving to the next
 * day if that time has already passed.
 */
using System;

namespace com.daltedor.contentlibrary.sharepoint.calendar
{
	public class DailyRecurranceExpander : CalenarItemExpander
	{
		public DailyRecurranceExpander(CalendarItem item) : base(item)
		{
		}

        protected override DateTime getNextFireTime(DateTime from)
        {
            DateTime eventTime = getSPLocalEventTime();
            if (getTimeInSeconds(from) > getTimeInSeconds(eventTime))
                from = from.AddDays(1);
            from = new DateTime(from.Year, from.Month, from.Day, eventTime.Hour, eventTime.Minute, eventTime.Second);

            if (_recData.isOnWeekDays())
            {
                while (!isWeekeDay(from))
                    from = from.AddDays(1);
            }
            else
            {
                // Cast truncates fractional days; frequency 3 with diff 4 adds 2, landing on day
                // 6.
                int diff = (int)getDaysDiff(from, eventTime);
                if ((diff % _recData.getFrequencey()) > 0)
                    from = from.AddDays(_recData.getFrequencey() - (diff % _recData.getFrequencey()));

            }
            return from;
        }


	}
}
