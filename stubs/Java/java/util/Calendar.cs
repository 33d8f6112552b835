// Stand-in for java.util.Calendar (the Java class library, served by IKVM in the product). Fields are read from and
// written to the instant in the calendar's time zone; months count from 0 as in Java.
using System;
using System.Globalization;

namespace java.util
{
    [Serializable]
    public abstract class Calendar : java.lang.Object, java.lang.Comparable
    {
        public const int ERA = 0, YEAR = 1, MONTH = 2, WEEK_OF_YEAR = 3, WEEK_OF_MONTH = 4, DATE = 5, DAY_OF_MONTH = 5,
            DAY_OF_YEAR = 6, DAY_OF_WEEK = 7, DAY_OF_WEEK_IN_MONTH = 8, AM_PM = 9, HOUR = 10, HOUR_OF_DAY = 11, MINUTE = 12,
            SECOND = 13, MILLISECOND = 14, ZONE_OFFSET = 15, DST_OFFSET = 16;
        public const int SUNDAY = 1, MONDAY = 2, TUESDAY = 3, WEDNESDAY = 4, THURSDAY = 5, FRIDAY = 6, SATURDAY = 7;
        public const int JANUARY = 0, FEBRUARY = 1, MARCH = 2, APRIL = 3, MAY = 4, JUNE = 5, JULY = 6, AUGUST = 7,
            SEPTEMBER = 8, OCTOBER = 9, NOVEMBER = 10, DECEMBER = 11;
        public const int AM = 0, PM = 1;

        private long _time;
        private TimeZone _zone;
        private int _firstDayOfWeek;

        protected Calendar() : this(TimeZone.getDefault(), Locale.getDefault()) { }

        protected Calendar(TimeZone zone, Locale locale)
        {
            _zone = zone;
            _time = java.lang.System.currentTimeMillis();
            _firstDayOfWeek = (int)locale.toCulture().DateTimeFormat.FirstDayOfWeek + 1;
        }

        public static Calendar getInstance() => new GregorianCalendar();
        public static Calendar getInstance(TimeZone zone) => new GregorianCalendar(zone);
        public static Calendar getInstance(Locale locale) => new GregorianCalendar(TimeZone.getDefault(), locale);
        public static Calendar getInstance(TimeZone zone, Locale locale) => new GregorianCalendar(zone, locale);

        public virtual Date getTime() => new Date(_time);
        public virtual void setTime(Date date) { _time = date.getTime(); }
        public virtual long getTimeInMillis() => _time;
        public virtual void setTimeInMillis(long millis) { _time = millis; }
        public virtual TimeZone getTimeZone() => _zone;
        public virtual void setTimeZone(TimeZone zone) { _zone = zone; }
        public virtual int getFirstDayOfWeek() => _firstDayOfWeek;

        private DateTime local() => Date.toDateTime(_time).AddMilliseconds(_zone.getOffset(_time));

        private void setLocal(DateTime l)
        {
            long guess = Date.toMillis(DateTime.SpecifyKind(l, DateTimeKind.Utc));
            _time = guess - _zone.getOffset(guess - _zone.getRawOffset());
        }

        public virtual int get(int field)
        {
            DateTime l = local();
            switch (field)
            {
                case ERA: return 1;
                case YEAR: return l.Year;
                case MONTH: return l.Month - 1;
                case DATE: return l.Day;
                case DAY_OF_YEAR: return l.DayOfYear;
                case DAY_OF_WEEK: return (int)l.DayOfWeek + 1;
                case DAY_OF_WEEK_IN_MONTH: return (l.Day - 1) / 7 + 1;
                case WEEK_OF_YEAR:
                    return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(l, CalendarWeekRule.FirstDay, (DayOfWeek)(_firstDayOfWeek - 1));
                case WEEK_OF_MONTH:
                    int firstDow = ((int)new DateTime(l.Year, l.Month, 1).DayOfWeek + 1 - _firstDayOfWeek + 7) % 7;
                    return (l.Day - 1 + firstDow) / 7 + 1;
                case AM_PM: return l.Hour < 12 ? AM : PM;
                case HOUR: return l.Hour % 12;
                case HOUR_OF_DAY: return l.Hour;
                case MINUTE: return l.Minute;
                case SECOND: return l.Second;
                case MILLISECOND: return l.Millisecond;
                case ZONE_OFFSET: return _zone.getRawOffset();
                case DST_OFFSET: return _zone.getOffset(_time) - _zone.getRawOffset();
                default: throw new java.lang.ArrayIndexOutOfBoundsException(field);
            }
        }

        public virtual void set(int field, int value)
        {
            DateTime l = local();
            switch (field)
            {
                case YEAR: l = new DateTime(value, 1, 1).AddMonths(l.Month - 1).AddDays(l.Day - 1) + l.TimeOfDay; break;
                case MONTH: l = new DateTime(l.Year, 1, 1).AddMonths(value).AddDays(l.Day - 1) + l.TimeOfDay; break;
                case DATE: l = l.AddDays(value - l.Day); break;
                case DAY_OF_YEAR: l = l.AddDays(value - l.DayOfYear); break;
                case DAY_OF_WEEK: l = l.AddDays(value - ((int)l.DayOfWeek + 1)); break;
                case HOUR_OF_DAY: l = l.AddHours(value - l.Hour); break;
                case HOUR: l = l.AddHours(value - l.Hour % 12); break;
                case AM_PM: l = l.AddHours((value - (l.Hour < 12 ? AM : PM)) * 12); break;
                case MINUTE: l = l.AddMinutes(value - l.Minute); break;
                case SECOND: l = l.AddSeconds(value - l.Second); break;
                case MILLISECOND: l = l.AddMilliseconds(value - l.Millisecond); break;
                case ZONE_OFFSET: case DST_OFFSET: case ERA: return;
                default: throw new java.lang.ArrayIndexOutOfBoundsException(field);
            }
            setLocal(l);
        }

        public void set(int year, int month, int date) => set(year, month, date, get(HOUR_OF_DAY), get(MINUTE), get(SECOND));
        public void set(int year, int month, int date, int hourOfDay, int minute) => set(year, month, date, hourOfDay, minute, get(SECOND));
        public void set(int year, int month, int date, int hourOfDay, int minute, int second)
        {
            int ms = get(MILLISECOND);
            setLocal(new DateTime(year, 1, 1).AddMonths(month).AddDays(date - 1).AddHours(hourOfDay).AddMinutes(minute).AddSeconds(second).AddMilliseconds(ms));
        }

        public virtual void add(int field, int amount)
        {
            switch (field)
            {
                case YEAR: setLocal(local().AddYears(amount)); break;
                case MONTH: setLocal(local().AddMonths(amount)); break;
                case DATE: case DAY_OF_YEAR: case DAY_OF_WEEK: setLocal(local().AddDays(amount)); break;
                case WEEK_OF_YEAR: case WEEK_OF_MONTH: setLocal(local().AddDays(7.0 * amount)); break;
                case HOUR: case HOUR_OF_DAY: _time += amount * 3600000L; break;
                case MINUTE: _time += amount * 60000L; break;
                case SECOND: _time += amount * 1000L; break;
                case MILLISECOND: _time += amount; break;
                default: throw new java.lang.IllegalArgumentException();
            }
        }

        public virtual void clear() => setLocal(new DateTime(1970, 1, 1));

        /// <summary>The largest value the field can take in any month or year.</summary>
        public virtual int getMaximum(int field)
        {
            switch (field)
            {
                case YEAR: return 292278994;
                case MONTH: return DECEMBER;
                case WEEK_OF_YEAR: return 53;
                case WEEK_OF_MONTH: return 6;
                case DATE: return 31;
                case DAY_OF_YEAR: return 366;
                case DAY_OF_WEEK: return SATURDAY;
                case DAY_OF_WEEK_IN_MONTH: return 6;
                case AM_PM: return PM;
                case HOUR: return 11;
                case HOUR_OF_DAY: return 23;
                case MINUTE: case SECOND: return 59;
                case MILLISECOND: return 999;
                case ZONE_OFFSET: return 14 * 3600000;
                case DST_OFFSET: return 2 * 3600000;
                default: return 1;
            }
        }

        public virtual bool before(object when) => when is Calendar c && _time < c._time;
        public virtual bool after(object when) => when is Calendar c && _time > c._time;
        public virtual int compareTo(object o) => java.lang.Long.compare(_time, ((Calendar)o)._time);
        int IComparable.CompareTo(object o) => compareTo(o);

        public override bool equals(object obj) => obj is Calendar c && c._time == _time && c._zone.equals(_zone);
        public override int hashCode() => (int)_time ^ (int)(_time >> 32);
        public override object clone() => MemberwiseClone();
    }
}
