/*
 * Finds the next yearly occurrence by building this year's candidate date and moving to the next
 * year when the candidate is earlier than the search time.
 */
using System;
using com.daltedor.contentlibrary.sharepoint.calendar;

namespace com.daltedor.contentlibrary.sharepoint.calendar
{
	public class YearlyRecurrenceExpander : CalenarItemExpander
	{
		public YearlyRecurrenceExpander(CalendarItem item) : base(item) { }

		protected override DateTime getNextFireTime(DateTime from)
		{
			DateTime spLocalEventTime = getSPLocalEventTime();/*all day event is measured in SP in UTC time or UTC+0*/

			if (getTimeInSeconds(from) > getTimeInSeconds(spLocalEventTime))
				from = from.AddDays(1);

			from = new DateTime(from.Year, from.Month, from.Day, spLocalEventTime.Hour, spLocalEventTime.Minute, spLocalEventTime.Second);

			DateTime next = findSpecificYearDate(from);
			// Restarts at midnight on 1 January of the following year; midnight is never later
			// than the event time, so that day is kept and only the year changes.
			if (next < from)//already passed in this year, so go to the next year
				return getNextFireTime(new DateTime(next.Year + 1, 1, 1, 0, 0, 0));
			else
				return next;

		}

		private DateTime findSpecificYearDate(DateTime date)
		{
			DateTime spLocalEventTime = getSPLocalEventTime();

			// A fixed day is clamped to the month's length; for example, day 31 in a 30-day month
			// gives the 30th.
			if (_recData.getDayInMonth() > 0)
			{
				int lastDayInMonth = getLastDayOfMonth(new DateTime(date.Year, _recData.getMonthInYear(), 1));
				return new DateTime(date.Year, _recData.getMonthInYear(), Math.Min(lastDayInMonth, _recData.getDayInMonth()),
					spLocalEventTime.Hour, spLocalEventTime.Minute, spLocalEventTime.Second);
			}
			else
			{
				return getNthday(new DateTime(date.Year, _recData.getMonthInYear(), 1,
					date.Hour, date.Minute, date.Second), _recData.getNthPattern());
			}
		}
	}
}
