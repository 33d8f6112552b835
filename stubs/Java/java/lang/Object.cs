// Stand-in for java.lang.Object (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace java.lang
{
    /// <summary>Root of the Java-world classes. As in IKVM, equals/hashCode/toString and the .NET
    /// Equals/GetHashCode/ToString are one method each: a class may override either name and both callers
    /// see the override.</summary>
    [global::System.Serializable]
    public class Object
    {
        private const int EqualsFlag = 1, EqualsJ = 2, HashFlag = 4, HashJ = 8, TextFlag = 16, TextJ = 32;
        private static readonly global::System.Collections.Concurrent.ConcurrentDictionary<Type, int> _overrides =
            new global::System.Collections.Concurrent.ConcurrentDictionary<Type, int>();

        private int overrides() => _overrides.GetOrAdd(GetType(), t =>
            (declared(t, "Equals", typeof(object)) ? EqualsFlag : 0) | (declared(t, "equals", typeof(object)) ? EqualsJ : 0) |
            (declared(t, "GetHashCode") ? HashFlag : 0) | (declared(t, "hashCode") ? HashJ : 0) |
            (declared(t, "ToString") ? TextFlag : 0) | (declared(t, "toString") ? TextJ : 0));

        private static bool declared(Type t, string name, params Type[] args) =>
            t.GetMethod(name, global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, null, args, null)?.DeclaringType != typeof(Object);

        /// <summary>True when only the other name of the method (flag) is overridden.</summary>
        private bool only(int flag, int other) { int o = overrides(); return (o & flag) != 0 && (o & other) == 0; }

        public virtual bool equals(object obj) => only(EqualsFlag, EqualsJ) ? Equals(obj) : ReferenceEquals(this, obj);
        public virtual int hashCode() => only(HashFlag, HashJ) ? GetHashCode() : RuntimeHelpers.GetHashCode(this);
        public virtual string toString() => only(TextFlag, TextJ) ? ToString() : getClass().getName() + "@" + Integer.toHexString(hashCode());
        public Class getClass() => Class.forType(GetType());
        public virtual object clone() => MemberwiseClone();
        protected internal virtual void finalize() { }
        public void wait() => instancehelper_wait(this);
        public void wait(long timeout) => instancehelper_wait(this, timeout);
        public void notify() => Monitor.Pulse(this);
        public void notifyAll() => Monitor.PulseAll(this);

        public override bool Equals(object obj) => only(EqualsJ, EqualsFlag) ? equals(obj) : ReferenceEquals(this, obj);
        public override int GetHashCode() => only(HashJ, HashFlag) ? hashCode() : RuntimeHelpers.GetHashCode(this);
        public override string ToString() => only(TextJ, TextFlag) ? toString() : getClass().getName() + "@" + Integer.toHexString(hashCode());

        // Helpers the compiled code calls for any object (strings, boxed values, .NET objects).
        public static bool instancehelper_equals(object o, object other) => o.Equals(other);

        public static int instancehelper_hashCode(object o)
        {
            switch (o)
            {
                case string s: return String.instancehelper_hashCode(s);
                case bool b: return b ? 1231 : 1237;
                case Object jo: return jo.hashCode();
                default: return o.GetHashCode();
            }
        }

        public static string instancehelper_toString(object o)
        {
            switch (o)
            {
                case string s: return s;
                case Object jo: return jo.toString();
                case global::System.Exception e: return Throwable.instancehelper_toString(e);
                default: return String.valueOf(o);
            }
        }

        public static Class instancehelper_getClass(object o) => Class.forType(o.GetType());

        public static void instancehelper_wait(object o) => instancehelper_wait(o, 0L);

        public static void instancehelper_wait(object o, long timeout)
        {
            try
            {
                if (timeout == 0) Monitor.Wait(o);
                else Monitor.Wait(o, TimeSpan.FromMilliseconds(timeout));
            }
            catch (ThreadInterruptedException)
            {
                throw new InterruptedException();
            }
        }

        public static void instancehelper_notify(object o) => Monitor.Pulse(o);
    }
}
