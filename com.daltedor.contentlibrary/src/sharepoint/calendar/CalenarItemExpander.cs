/*
 * Base class that expands a recurring calendar item into concrete occurrences within a time
 * window. Subclasses supply getNextFireTime, which returns the first occurrence at or after a
 * given SharePoint-local time. expandInstancesInternal converts the window to SharePoint-local
 * time and calls it over and over, each time starting one day past the last hit. It stops past the
 * window end or past getLastOccuranceDate, and converts each hit back to client-local. Shared
 * helpers for weekday tests, month length and nth-day-of-month lookups read the pattern settings
 * from _recData.
 */
using System;

namespace com.daltedor.contentlibrary.sharepoint.calendar
{
	public abstract class CalenarItemExpander
	{
		protected RecurrentData _recData;
		protected CalendarItem _masterItem;

		public CalenarItemExpander(CalendarItem item)
		{
			_masterItem = item;
			_recData = item.getRecurrentData();
		}

		/// <summary>
		/// For timed events the window start is pulled back by the event duration, which is in
		/// seconds, so an occurrence that started earlier but still runs into the window is kept.
		/// For example, a 3600-second event with from at 10:00 is searched from 09:00.
		/// </summary>
		public virtual CalendarItem[] expandInstances(DateTime from , DateTime to)
		{
            if (!_masterItem.isAllDayEvent())
                from = from.Subtract(new TimeSpan(_masterItem.getDuration() * TimeSpan.TicksPerSecond));
            return expandInstancesInternal(from, to);
		}

        public CalendarItem[] expandInstancesInternal(DateTime from, DateTime to)
        {
            System.Collections.ArrayList fireTimes = new System.Collections.ArrayList();
            DateTime eventStart = _masterItem.getEventDate();
            // Occurrences never come before the master event's start.
            if (from < eventStart)
                from = eventStart;
            DateTime lastOccurance = getLastOccuranceDate();
            from = CalendarUtils.clientLocalToSpLocal(from, _masterItem);
            to = CalendarUtils.clientLocalToSpLocal(to, _masterItem);
            // Each step restarts the search one day after the last hit, so at most one occurrence
            // is produced per day.
            for (DateTime t = getNextFireTime(from); t <= to && t <= lastOccurance; t = getNextFireTime(t.AddDays(1)))
            {
                DateTime at = t;
                at = CalendarUtils.spLocalToClientLocal(t, _masterItem);
                // All-day occurrences are tagged Utc and timed ones Local, with the kind applied
                // to the already converted ticks.
                DateTimeKind kind = _masterItem.isAllDayEvent() ? DateTimeKind.Utc : DateTimeKind.Local;
                DateTime fireDate = new DateTime(at.Ticks, kind);
                // The end is the SharePoint-local start plus the duration in seconds, converted to
                // client-local separately from the start.
                DateTime endTime = CalendarUtils.spLocalToClientLocal(t.AddSeconds(_masterItem.getDuration()), _masterItem);
                SPExpandedCalendarItem c = new SPExpandedCalendarItem(_masterItem, fireDate, new DateTime(endTime.Ticks, kind));
                fireTimes.Add(c);
            }
            return (CalendarItem[])fireTimes.ToArray(typeof(CalendarItem));
        }

        /// <summary>
        /// Signed, fractional day difference first − second; a negative result means first is
        /// earlier.
        /// </summary>
        protected double getDaysDiff(DateTime first, DateTime second)
        {
            return new TimeSpan(first.Ticks - second.Ticks).TotalDays;
        }

        /// <summary>
        /// Seconds since midnight, ignoring the date; for example, 09:30:15 gives 34215.
        /// </summary>
        protected int getTimeInSeconds(DateTime dt)
        {
            return dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
        }

        protected abstract DateTime getNextFireTime(DateTime from);

		protected DayOfWeek getWeekStartDate()
		{
			return _recData.getFirstDayOfWeek();
		}

		protected DayOfWeek getFirstWeekendDay()
		{
			return DayOfWeek.Saturday;
		}

		protected DayOfWeek getSecondWeekendDay()
		{
			return DayOfWeek.Sunday;
		}

		protected bool isWeekeDay(DateTime dt)
		{
            return dt.DayOfWeek != getFirstWeekendDay() && dt.DayOfWeek != getSecondWeekendDay();
		}

		/// <summary>
		/// END_TIME returns the configured end date, made UTC for all-day events, in
		/// SharePoint-local time. REPEAT_FOREVER returns DateTime.MaxValue. Any other stop method
		/// counts occurrences from the event start, so 3 instances means the first fire time plus
		/// two more steps. A count of 0 or 1 returns the first occurrence.
		/// </summary>
		public DateTime getLastOccuranceDate()
		{
			switch(_recData.getStopMethod())
			{
				case StopRecurrentMethod.END_TIME :
					DateTime clientTime = _recData.getEndDate();
                    if (_masterItem.isAllDayEvent())
                        clientTime = clientTime.ToUniversalTime();
                    return CalendarUtils.clientLocalToSpLocal(clientTime, _masterItem);
				case StopRecurrentMethod.REPEAT_FOREVER :
					return DateTime.MaxValue;
			}
			DateTime lastOccurance = getNextFireTime(getSPLocalEventTime());
			for(int occ = 1; occ < _recData.getNumberOfInstances(); occ++)
				lastOccurance = getNextFireTime(lastOccurance.AddDays(1));
			return lastOccurance;
		}

		/// <summary>
		/// Finds the nth qualifying day in specificMonth's month and keeps its time of day. A day
		/// qualifies if every day is allowed, or by the weekday/weekend flags, or otherwise by
		/// getDaysInWeek indexed by DayOfWeek, where Sunday is 0.
		/// </summary>
		protected DateTime getNthday(DateTime specificMonth, DayIndexPattern pattern)
		{
			bool onWeekend = _recData.isOnWeekend();
			bool onWeekdays = _recData.isOnWeekDays();		

			DateTime current = new DateTime(specificMonth.Year, specificMonth.Month, 1, specificMonth.Hour, specificMonth.Minute, specificMonth.Second);
			bool[] validDays = _recData.getDaysInWeek();

            if (pattern == DayIndexPattern.last)
			{
				// Starts on the month's last day and walks backward to the last qualifying day.
				DateTime lastDay = current.AddDays(getLastDayOfMonth(current) - current.Day);
				if (_recData.isOnEveryDay())
				{
					return lastDay;
				}
				else
				{
					if (onWeekend  || onWeekdays)
					{
						// Walks back over weekend days when weekdays are wanted, and over weekdays
						// when weekend days are wanted.
						while (!isWeekeDay(lastDay) && onWeekdays || isWeekeDay(lastDay) && onWeekend)
							lastDay = lastDay.AddDays(-1);
					}
					else
					{
						while (!validDays[(int)lastDay.DayOfWeek])
							lastDay = lastDay.AddDays(-1);
					}
					return lastDay;
				}
			}
			// A pattern outside first..fourth leaves n at 0; the loop then never runs, and the day
			// before the month's 1st is returned.
			int n = 0;
			switch (pattern)
			{
				case DayIndexPattern.first :
					n = 1;
					break;
				case DayIndexPattern.second :
					n = 2;
					break;
				case DayIndexPattern.third :
					n = 3;
					break;
				case DayIndexPattern.fourth :
					n = 4;
					break;
			}

			// Starting one day before the 1st lets each pass step forward and then skip to the
			// next qualifying day. For the second weekday of a month whose 1st is a Saturday, pass
			// one lands on Monday the 3rd and pass two on Tuesday the 4th.
			current = current.AddDays(-1);
			for (int i = 0; i < n; i++)
			{
				current = current.AddDays(1);
                if (!_recData.isOnEveryDay())
                {
                    if (!onWeekdays && !onWeekend)
                    {
                        while (validDays[(int)current.DayOfWeek] == false)
                            current = current.AddDays(1);
                    }
                    else
                    {
                        while (isWeekeDay(current) && onWeekend || !isWeekeDay(current) && !onWeekend)
                            current = current.AddDays(1);
                    }
                }
            }
			return current;
		}

		/// <summary>
		/// Month length: go to the 1st, add a month, step back one day; February in a leap year
		/// gives 29.
		/// </summary>
		protected int getLastDayOfMonth(DateTime dt)
		{
			DateTime dt2 = new DateTime(dt.Year, dt.Month, 1, dt.Hour, dt.Minute, dt.Second);
			dt2 = dt2.AddMonths(1);
			dt2 = dt2.AddDays(-1);
			return dt2.Day;
		}

        /// <summary>
        /// Master start in SharePoint-local time, the anchor that subclasses use for frequency
        /// arithmetic.
        /// </summary>
        protected DateTime getSPLocalEventTime()
        {
            return CalendarUtils.clientLocalToSpLocal(_masterItem.getEventDate(), _masterItem);
        }
	}
}
