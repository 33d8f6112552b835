/*
 * Expands monthly recurrences every N months counted from the master event's month, on either a
 * fixed day number or an nth-weekday pattern. getNextFireTime snaps to the event's time of day,
 * moves to the next matching month, then picks the day.
 */
using System;

namespace com.daltedor.contentlibrary.sharepoint.calendar
{
	public class MonthlyRecurrenceExpander : CalenarItemExpander
	{
		public MonthlyRecurrenceExpander(CalendarItem item) : base(item)
		{
		}

        protected override DateTime getNextFireTime(DateTime from)
        {
            DateTime eventTime = getSPLocalEventTime();
            if (getTimeInSeconds(from) > getTimeInSeconds(eventTime))
                from = from.AddDays(1);
            from = new DateTime(from.Year, from.Month, from.Day, eventTime.Hour, eventTime.Minute, eventTime.Second);

            // Whole-month distance from the event. With the event in month 3, from in month 7 and
            // frequency 3, diffMonth is 4, so 2 months are added, reaching month 9 and resetting
            // to its 1st.
            int diffMonth = (from.Year - eventTime.Year) * 12 + (from.Month - eventTime.Month);

            if (diffMonth > 0)
            {
                if ((diffMonth % _recData.getFrequencey()) > 0)
                {
                    from = from.AddMonths(_recData.getFrequencey() - (diffMonth % _recData.getFrequencey()));
                    from = new DateTime(from.Year, from.Month, 1, from.Hour, from.Minute, from.Second);
                }
            }
            // A positive fixed day number takes precedence over the weekday pattern.
            if (_recData.getDayInMonth() > 0)
            {
                return getForDateInMonth(from, _recData.getDayInMonth());
            }

            DateTime ret = from;
            // The first day flagged in getDaysInWeek decides the result. If its nth occurrence is
            // already past in from's month, the month moves forward by the frequency.
            bool[] files = _recData.getDaysInWeek();
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i])
                {
                    ret = CalendarUtils.getNthDayOfWeek(from, (DayOfWeek)i, _recData.getNthPattern());
                    if (ret >= from)
                    {
                        return ret;
                    }
                    else
                    {
                        from = from.AddMonths(_recData.getFrequencey());
                        return CalendarUtils.getNthDayOfWeek(from, (DayOfWeek)i, _recData.getNthPattern());
                    }
                }
            }
            // With no day flagged, getNthday applies the every-day and weekday/weekend flags
            // instead.
            ret = getNthday(from, _recData.getNthPattern());
            if (ret >= from)
            {
                return ret;
            }
            else
            {
                from = from.AddMonths(_recData.getFrequencey());
                return getNthday(from, _recData.getNthPattern());
            }

        }

        /// <summary>
        /// If the day has already passed this month, the month moves forward by the frequency. Days
        /// beyond a month's end are clamped, so 31 in a 30-day month gives the 30th.
        /// </summary>
        private DateTime getForDateInMonth(DateTime current, int dayInMonth)
        {
            if (dayInMonth < current.Day)
            {
                current = current.AddMonths(_recData.getFrequencey());
                int day = System.Math.Min(_recData.getDayInMonth(), getLastDayOfMonth(current));
                current = new DateTime(current.Year, current.Month, day, current.Hour, current.Minute, current.Second);
            }
            else
            {
                int d = System.Math.Min(dayInMonth, getLastDayOfMonth(current));
                current = new DateTime(current.Year, current.Month, d, current.Hour, current.Minute, current.Second);
            }

            return current;
        }
	}
}
