// Stand-in for java.util.concurrent.atomic.AtomicLong (the Java class library, served by IKVM in the product).
using System;
using System.Threading;

namespace java.util.concurrent.atomic
{
    [Serializable]
    public class AtomicLong : java.lang.Number
    {
        private long _value;

        public AtomicLong() { }
        public AtomicLong(long initialValue) { _value = initialValue; }

        public long get() => Interlocked.Read(ref _value);
        public void set(long newValue) => Interlocked.Exchange(ref _value, newValue);
        public long getAndSet(long newValue) => Interlocked.Exchange(ref _value, newValue);
        public bool compareAndSet(long expect, long update) => Interlocked.CompareExchange(ref _value, update, expect) == expect;
        public long incrementAndGet() => Interlocked.Increment(ref _value);

        public override int intValue() => (int)get();
        public override long longValue() => get();
        public override float floatValue() => get();
        public override double doubleValue() => get();
        public override string toString() => java.lang.Long.toString(get());
    }
}
