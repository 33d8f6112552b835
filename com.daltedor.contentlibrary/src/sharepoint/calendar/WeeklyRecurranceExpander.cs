/*
 * Finds the next weekly occurrence at or after a given time, counting weeks in groups of the
 * rule's frequency from the week that contains the first event.
 */
using System;
using com.daltedor.contentlibrary.sharepoint.calendar;

namespace com.daltedor.contentlibrary.sharepoint.calendar
{
	public class WeeklyRecurranceExpander : CalenarItemExpander
	{
		private bool[] _weekDays = null;

		public WeeklyRecurranceExpander(CalendarItem item)
			: base(item)
		{
			this._weekDays = _recData.getDaysInWeek();
		}

		protected override DateTime getNextFireTime(DateTime from)
		{
			DateTime spLocalEventTime = getSPLocalEventTime();/*all day event is measured in SP in UTC time or UTC+0*/		

			// A search time later in the day than the event time moves the search to the next day,
			// so the fixed event time is never before from.
			if (getTimeInSeconds(from) > getTimeInSeconds(spLocalEventTime))
				from = from.AddDays(1);

			from = new DateTime(from.Year, from.Month, from.Day, spLocalEventTime.Hour, spLocalEventTime.Minute, spLocalEventTime.Second);

			// diff counts days from the first event's week start. For example, 12 days gives
			// quotient 1, and with frequency 2, since 1 % 2 = 1, from jumps 7 days ahead and back
			// to that week's start.
			int diff = (int)getDaysDiff(from, getStartOfWeek(spLocalEventTime));

			int quotent = diff / 7;
			if (quotent > 0 && quotent % _recData.getFrequencey() > 0) //bring next fire to start of the next group of weeks
			{
				from = from.AddDays(7 * (_recData.getFrequencey() - (quotent % _recData.getFrequencey())));
				from = getStartOfWeek(from);
			}

			// Steps day by day to a selected weekday; at each new week start it skips frequency-1
			// whole weeks.
			while (!isDayInSchedule(from))
			{
				from = from.AddDays(1);
				if (from.DayOfWeek == getWeekStartDate())
					from = from.AddDays(7 * (_recData.getFrequencey() - 1)); /*go to the next weeks*/
			}

			return from;
		}

		/// <summary>
		/// For example, with Monday as the week start, a Tuesday goes back 1 day and a Sunday goes
		/// back 6.
		/// </summary>
		private DateTime getStartOfWeek(DateTime dt)
		{
			int left = (int)dt.DayOfWeek - (int)getWeekStartDate();
			if (left < 0) left += 7;
			return dt.AddDays(-1 * left);
		}

		private bool isDayInSchedule(DateTime dt)
		{
			bool result = _weekDays[(int)dt.DayOfWeek];
			return result;
		}
	}
}
