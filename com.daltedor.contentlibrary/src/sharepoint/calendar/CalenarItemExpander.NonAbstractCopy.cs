/*
 * Turns a recurrent calendar item into SPExpandedCalendarItem occurrences within a time window.
 * The loop in expandInstances relies on getNextFireTime, which subclasses override for each
 * recurrence pattern; the base version throws. The other members are shared helpers for
 * subclasses: the event time and duration under the all-day UTC rule, time of day in seconds, week
 * start, month length, whole-day differences, and an nth-day search within a month.
 */
using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary.sharepoint.calendar;
using com.daltedor.contentlibrary;


namespace com.daltedor.contentlibrary.sharepoint.calendar
{
	/// <summary>
	/// Expand a recurrent item to instance items 
	/// </summary>
	public class CalenarItemExpander
	{
		protected RecurrentData _recData;
		protected CalendarItem _item;
		/// <summary>
		/// Recurrence data is read once here; an item without it cannot be expanded, so the
		/// constructor throws.
		/// </summary>
		public CalenarItemExpander(CalendarItem item)
		{
			_item = item;
			_recData = item.getRecurrentData();
			if (_recData == null) throw new Exception("Expander can only be create for recurrent items");
		}

		/// <summary>
		/// Each occurrence ends at its start plus the item's duration in minutes. The search for
		/// the next occurrence restarts a day later, so at most one occurrence is produced per
		/// calendar day. The loop stops once curr reaches to or isLessThanEndTime fails.
		/// </summary>
		public CalendarItem[] expandInstances(DateTime from, DateTime to)
		{
			List<CalendarItem> instances = new List<CalendarItem>();
			DateTime curr = getNextFireTime(from);

			while (CalendarUtils.isLessThanEndTime(curr, to, _item.isAllDayEvent()) && curr < to)
			{
				instances.Add(new SPExpandedCalendarItem(_item, curr, curr.AddMinutes(getDuration().TotalMinutes)));
				curr = getNextFireTime(curr.AddDays(1));/*add a day because next time should begin tomorrow*/
			}

			return instances.ToArray();
		}

		protected DateTime getSPLocalEventTime()
		{
			DateTime spLocalEventTime = _item.getEventDate();
			if (_item.isAllDayEvent())/*all day event is meassured in UTC time*/
				spLocalEventTime = spLocalEventTime.ToUniversalTime();
			return spLocalEventTime;
		}

		/// <summary>
		/// There are 2 scenarios:
		/// 1. Never stop
		/// 2. Stop after a given time
		/// </summary>
		/// <param name="from"></param>
		/// <returns></returns>
		protected virtual DateTime getNextFireTime(DateTime from)
		{
			throw new Exception("This method should be overridden in sub classes");
		}

		public DateTime getStartTime()
		{
			return _item.getEventDate();
		}



		/// <summary>
		/// For all-day events both ends are converted to UTC before subtracting; for example, 09:00
		/// to 10:30 gives 90 minutes.
		/// </summary>
		protected TimeSpan getDuration()
		{

			DateTime start;
			DateTime end = _item.getEndTime();
			if (_item.isAllDayEvent())
			{
				start = _item.getEventDate().ToUniversalTime();
				end = end.ToUniversalTime();
			}
			else
			{
				start = _item.getEventDate();
			}


			return end.Subtract(start);

		}



		/// <summary>
		/// Seconds since midnight, ignoring the date: 13:05:30 gives 47130.
		/// </summary>
		protected long getTimeInSeconds(DateTime dt)
		{
			return dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
		}

		/// <summary>
		/// Returns the day of week that starts the week
		/// </summary>
		/// <returns></returns>
		protected DayOfWeek getWeekStartDate()
		{
			return _recData.getFirstDayOfWeek();
		}

		protected int getLastDayOfMonth(DateTime firstDateInMonth)
		{
			return DateTime.DaysInMonth(firstDateInMonth.Year, firstDateInMonth.Month);
		}

		/// <summary>
		/// Find the nth day respected to the desired date
		/// </summary>
		/// <param name="dateToLookAt"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		protected DateTime getNthday(DateTime dateToLookAt, DayIndexPattern index)
		{
			// For an every-day pattern, the result is the month's last day for last, or else the
			// start date plus index times seven days. Otherwise the search starts from the month's
			// last day when the index is last, and that date is stepped back first; for example, a
			// Wednesday (DayOfWeek 3) that is neither the week start nor the 1st goes back 1+3 = 4
			// days. The date then advances week by week, with each inner pass stopping at the next
			// week-start day or after seven days. Selected weekdays are counted in last until that
			// count equals the number of selected days or index weeks have been scanned.
			bool lastMonthIndex = (index == DayIndexPattern.last);
			if (_recData.isOnEveryDay())
			{
				if (lastMonthIndex)
				{
					int dayOfMonth = getLastDayOfMonth(dateToLookAt);
					return new DateTime(dateToLookAt.Year, dateToLookAt.Month, dayOfMonth);
				}

				return dateToLookAt.AddDays((int)index * 7);
			}

			if (lastMonthIndex)
				dateToLookAt = new DateTime(dateToLookAt.Year, dateToLookAt.Month, getLastDayOfMonth(dateToLookAt));

			if (dateToLookAt.DayOfWeek == getBeginingWeekDate()) dateToLookAt = dateToLookAt.AddDays(-1);
			else if (dateToLookAt.Day == 1) dateToLookAt = dateToLookAt.AddDays(-2);
			else dateToLookAt = dateToLookAt.AddDays(-1 - ((int)dateToLookAt.DayOfWeek));

			bool[] daysInWeek = _recData.getDaysInWeek();
			int expectedDays = 0;
			for (int i = 0; i < daysInWeek.Length; i++)
				if (daysInWeek[i]) expectedDays++;

			int foundIndex = 0;
			int last = 1;
			if (lastMonthIndex)
				last = 0;
			do
			{
				bool weekDayFound;
				int weekSize = 7, counter = 0;
				do
				{
					counter++;
					dateToLookAt = dateToLookAt.AddDays(1);
					if (dateToLookAt.DayOfWeek == getBeginingWeekDate()) counter = weekSize;
					weekDayFound = _recData.isOnWeekDayOf(dateToLookAt.DayOfWeek);
					if (weekDayFound) last++;
				}
				while (counter < weekSize);

				foundIndex++;
			} while (last != expectedDays && foundIndex < (int)index);

			return dateToLookAt;
		}

		protected DayOfWeek getBeginingWeekDate()
		{
			return _recData.getFirstDayOfWeek();
		}

		/// <summary>
		/// Whole days between the two calendar dates, with the time of day ignored: 23:00 one day
		/// to 01:00 the next gives 1.
		/// </summary>
		protected long getDaysDiff(DateTime current, DateTime eventSP)
		{
			return current.Date.Subtract(eventSP.Date).Days;
		}
	}
}
