// Stand-in for java.util.concurrent.TimeUnit (the Java class library, served by IKVM in the product).
using System;

namespace java.util.concurrent
{
    [Serializable]
    public sealed class TimeUnit : java.lang.Enum
    {
        public static readonly TimeUnit NANOSECONDS = new TimeUnit("NANOSECONDS", 0, 1L);
        public static readonly TimeUnit MICROSECONDS = new TimeUnit("MICROSECONDS", 1, 1000L);
        public static readonly TimeUnit MILLISECONDS = new TimeUnit("MILLISECONDS", 2, 1000000L);
        public static readonly TimeUnit SECONDS = new TimeUnit("SECONDS", 3, 1000000000L);
        public static readonly TimeUnit MINUTES = new TimeUnit("MINUTES", 4, 60000000000L);
        public static readonly TimeUnit HOURS = new TimeUnit("HOURS", 5, 3600000000000L);
        public static readonly TimeUnit DAYS = new TimeUnit("DAYS", 6, 86400000000000L);

        private readonly long _nanos;

        private TimeUnit(string name, int ordinal, long nanos) : base(name, ordinal) { _nanos = nanos; }

        public static TimeUnit[] values() => new[] { NANOSECONDS, MICROSECONDS, MILLISECONDS, SECONDS, MINUTES, HOURS, DAYS };

        public long toMillis(long d) => (long)(d * (decimal)_nanos / 1000000L);
        public void sleep(long timeout) => java.lang.Thread.sleep(toMillis(timeout));

        internal TimeSpan toTimeSpan(long d) => TimeSpan.FromMilliseconds(Math.Max(0, Math.Min(int.MaxValue, toMillis(d))));
    }
}
