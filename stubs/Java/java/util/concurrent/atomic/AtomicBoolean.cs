// Stand-in for java.util.concurrent.atomic.AtomicBoolean (the Java class library, served by IKVM in the product).
using System;
using System.Threading;

namespace java.util.concurrent.atomic
{
    [Serializable]
    public class AtomicBoolean : java.lang.Object
    {
        private int _value;

        public AtomicBoolean() { }
        public AtomicBoolean(bool initialValue) { _value = initialValue ? 1 : 0; }

        public bool get() => Volatile.Read(ref _value) != 0;
        public void set(bool newValue) => Volatile.Write(ref _value, newValue ? 1 : 0);
        public bool getAndSet(bool newValue) => Interlocked.Exchange(ref _value, newValue ? 1 : 0) != 0;
        public bool compareAndSet(bool expect, bool update) =>
            Interlocked.CompareExchange(ref _value, update ? 1 : 0, expect ? 1 : 0) == (expect ? 1 : 0);

        public override string toString() => get() ? "true" : "false";
    }
}
