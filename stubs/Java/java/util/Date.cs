// Stand-in for java.util.Date (the Java class library, served by IKVM in the product): milliseconds since 1970 UTC.
using System;
using System.Globalization;

namespace java.util
{
    [Serializable]
    public class Date : java.lang.Object, java.lang.Comparable
    {
        private long _time;

        public Date() : this(java.lang.System.currentTimeMillis()) { }
        public Date(long date) { _time = date; }

        public virtual long getTime() => _time;
        public virtual void setTime(long time) { _time = time; }
        public virtual bool before(Date when) => _time < when._time;
        public virtual bool after(Date when) => _time > when._time;

        public virtual int compareTo(object o) => java.lang.Long.compare(_time, ((Date)o)._time);
        int IComparable.CompareTo(object o) => compareTo(o);

        public override bool equals(object obj) => obj is Date d && d.getTime() == getTime();
        public override int hashCode() => (int)_time ^ (int)(_time >> 32);

        /// <summary>Java's form: "EEE MMM dd HH:mm:ss zzz yyyy" in the default time zone.</summary>
        public override string toString()
        {
            var zone = TimeZone.getDefault();
            DateTime local = toDateTime(_time).AddMilliseconds(zone.getOffset(_time));
            return local.ToString("ddd MMM dd HH:mm:ss ", CultureInfo.InvariantCulture) + zone.getShortName(_time) + local.ToString(" yyyy", CultureInfo.InvariantCulture);
        }

        public override object clone() => new Date(_time);

        internal static DateTime toDateTime(long millis) => new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(millis);
        internal static long toMillis(DateTime utc) => (long)(utc.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
    }
}
