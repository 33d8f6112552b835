// Stand-in for java.sql.Timestamp (the Java class library, served by IKVM in the product).
namespace java.sql
{
    public class Timestamp : java.util.Date
    {
        public Timestamp(long time) : base(time) { }

        // Replaces the fraction of the second; this stand-in keeps milliseconds.
        public virtual void setNanos(int n)
        {
            if (n < 0 || n > 999999999) throw new java.lang.IllegalArgumentException("nanos > 999999999 or < 0");
            long ms = getTime();
            setTime(ms - (((ms % 1000) + 1000) % 1000) + n / 1000000);
        }

        // Local time as JDBC prints it: yyyy-mm-dd hh:mm:ss.f...
        public override string toString()
        {
            string s = toDateTime().ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture).TrimEnd('0');
            return s.EndsWith(".") ? s + "0" : s;
        }

        // Local wall-clock time, the way the database keeps timestamps.
        internal System.DateTime toDateTime() =>
            System.DateTime.SpecifyKind(new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddMilliseconds(getTime()).ToLocalTime(), System.DateTimeKind.Unspecified);

        internal static Timestamp of(System.DateTime d)
        {
            if (d.Kind == System.DateTimeKind.Unspecified) d = System.DateTime.SpecifyKind(d, System.DateTimeKind.Local);
            return new Timestamp((long)(d.ToUniversalTime() - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds);
        }
    }
}
