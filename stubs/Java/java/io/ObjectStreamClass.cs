// Stand-in for java.io.ObjectStreamClass (the Java class library, served by IKVM in the product).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace java.io
{
    public class ObjectStreamClass : java.lang.Object
    {
        private readonly string _name;
        internal readonly Type type;

        internal ObjectStreamClass(string assemblyQualifiedName)
        {
            type = Type.GetType(assemblyQualifiedName, false);
            int comma = assemblyQualifiedName.IndexOf(',');
            _name = comma < 0 ? assemblyQualifiedName : assemblyQualifiedName.Substring(0, comma);
            _name = _name.Replace('+', '$');
        }

        // The Java name of the class (nested classes joined with '$').
        public virtual string getName() => _name;

        internal static string javaName(Type t) => t.FullName.Replace('+', '$');

        // The class levels whose fields are written, base first: serializable classes below the root classes.
        internal static List<Type> levels(Type t)
        {
            var list = new List<Type>();
            for (; t != null && t != typeof(object) && t != typeof(java.lang.Object) && t != typeof(System.Exception); t = t.BaseType)
                if (ObjectOutputStream.isSerializable(t)) list.Insert(0, t);
            return list;
        }

        // Instance fields the class declares, less transient ([NonSerialized]) ones.
        internal static List<FieldInfo> fields(Type level)
        {
            var list = new List<FieldInfo>();
            foreach (FieldInfo f in level.GetFields(ObjectOutputStream.Declared))
                if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
            return list;
        }
    }
}
