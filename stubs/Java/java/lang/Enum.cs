// Stand-in for java.lang.Enum (the Java class library, served by IKVM in the product): base of the compiled Java
// enum classes, whose constants are static fields of the enum type.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace java.lang
{
    [Serializable]
    public abstract class Enum : Object, Comparable
    {
        private static readonly ConcurrentDictionary<Type, object[]> _constants = new ConcurrentDictionary<Type, object[]>();

        private readonly string _name;
        private readonly int _ordinal;

        protected Enum(string name, int ordinal)
        {
            _name = name;
            _ordinal = ordinal;
        }

        public string name() => _name;
        public int ordinal() => _ordinal;
        public override string toString() => _name;
        public sealed override bool equals(object other) => ReferenceEquals(this, other);
        public sealed override int hashCode() => base.hashCode();
        public sealed override object clone() => throw new CloneNotSupportedException();

        public Class getDeclaringClass()
        {
            Type t = GetType();
            while (t.BaseType != typeof(Enum)) t = t.BaseType;
            return Class.forType(t);
        }

        public int compareTo(object o)
        {
            var other = (Enum)o;
            if (other.getDeclaringClass() != getDeclaringClass()) throw new ClassCastException();
            return _ordinal - other._ordinal;
        }

        int IComparable.CompareTo(object o) => compareTo(o);

        public static Enum valueOf(Class enumType, string name)
        {
            if (name == null) throw new NullPointerException("Name is null");
            foreach (Enum e in constants(enumType.type()))
                if (e._name == name) return e;
            throw new IllegalArgumentException("No enum constant " + enumType.getName().Replace('$', '.') + "." + name);
        }

        /// <summary>The constants of an enum type: the values() method when there is one, else its static fields
        /// of the enum type, in ordinal order.</summary>
        internal static object[] constants(Type type) => _constants.GetOrAdd(type, t =>
        {
            var values = t.GetMethod("values", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
            if (values != null && values.ReturnType.IsArray)
                return ((Array)values.Invoke(null, null)).Cast<object>().ToArray();
            return t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                .Where(f => t.IsAssignableFrom(f.FieldType) && f.FieldType != typeof(object))
                .Select(f => f.GetValue(null)).OfType<Enum>().Distinct().OrderBy(e => e._ordinal).Cast<object>().ToArray();
        });
    }
}
