// Stand-in for ikvm.internal.Serialization (IKVM's runtime): .NET serialization of Java serializable objects, by
// writing and reading their non-transient instance fields.
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace ikvm.@internal
{
    public static class Serialization
    {
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void writeObject(object obj, SerializationInfo info)
        {
            for (Type t = obj.GetType(); t != null && t != typeof(object) && t != typeof(java.lang.Object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (!f.IsNotSerialized) info.AddValue(t.FullName + ":" + f.Name, f.GetValue(obj), f.FieldType);
        }

        public static void readObject(object obj, SerializationInfo info)
        {
            for (Type t = obj.GetType(); t != null && t != typeof(object) && t != typeof(java.lang.Object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsNotSerialized) continue;
                    try { f.SetValue(obj, info.GetValue(t.FullName + ":" + f.Name, f.FieldType)); }
                    catch (SerializationException) { }
                }
        }
    }
}
