// Stand-in for java.io.ObjectOutputStream (the Java class library, served by IKVM in the product).
// Writes an object graph in this stand-in's own tagged format (read back by ObjectInputStream): fields by name per
// class level, private writeObject(ObjectOutputStream) hooks honoured, java.util collections and maps by content.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace java.io
{
    public class ObjectOutputStream : OutputStream
    {
        internal const int Magic = unchecked((int)0xACED7E01);
        internal const byte TNull = 0, TRef = 1, TString = 2, TPrim = 3, TArray = 4, TObject = 5, TEnum = 6, TCollection = 7, TMap = 8, TJavaEnum = 9, TDictionary = 10;
        internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private readonly OutputStream _out;
        private readonly System.IO.BinaryWriter _w;
        private readonly Dictionary<object, int> _handles = new Dictionary<object, int>(new ReferenceComparer());
        private readonly Stack<KeyValuePair<object, Type>> _current = new Stack<KeyValuePair<object, Type>>();

        public ObjectOutputStream(OutputStream output)
        {
            _out = output;
            _w = new System.IO.BinaryWriter(output.AsStream(), System.Text.Encoding.UTF8, true);
            _w.Write(Magic);
        }

        public virtual void writeObject(object obj)
        {
            try
            {
                writeValue(obj);
            }
            catch (TargetInvocationException e) when (e.InnerException is IOException)
            {
                throw e.InnerException;
            }
        }

        // Writes the serializable fields of the class whose writeObject hook is running.
        public virtual void defaultWriteObject()
        {
            if (_current.Count == 0) throw new IOException("not in call to writeObject");
            var top = _current.Peek();
            writeFields(top.Key, top.Value);
        }

        public override void write(int b) => _w.Write((byte)b);

        public override void write(byte[] b, int off, int len) => _w.Write(b, off, len);

        public override void flush() { _w.Flush(); _out.flush(); }

        public override void close() { flush(); _out.close(); }

        private void writeValue(object obj)
        {
            if (obj is Serializable ghost) obj = ghost.__ref;
            if (obj == null) { _w.Write(TNull); return; }
            if (_handles.TryGetValue(obj, out int handle)) { _w.Write(TRef); _w.Write(handle); return; }
            Type t = obj.GetType();
            if (obj is string s) { _handles[obj] = _handles.Count; _w.Write(TString); _w.Write(s); return; }
            if (t.IsPrimitive) { _w.Write(TPrim); writePrimitive(obj); return; }
            if (t.IsEnum) { _w.Write(TEnum); _w.Write(t.AssemblyQualifiedName); _w.Write(Convert.ToInt64(obj)); return; }
            if (obj is java.lang.Enum je)
            {
                _w.Write(TJavaEnum); _w.Write(je.getDeclaringClass().type().AssemblyQualifiedName); _w.Write(je.name());
                return;
            }
            _handles[obj] = _handles.Count;
            if (obj is Array a)
            {
                _w.Write(TArray); _w.Write(t.GetElementType().AssemblyQualifiedName); _w.Write(a.Length);
                foreach (object e in a) writeValue(e);
                return;
            }
            if (!isSerializable(t)) throw new IOException("java.io.NotSerializableException: " + ObjectStreamClass.javaName(t));
            if (obj is java.util.Map map)
            {
                _w.Write(TMap); _w.Write(t.AssemblyQualifiedName); _w.Write(map.size());
                for (java.util.Iterator it = map.entrySet().iterator(); it.hasNext();)
                {
                    var entry = (java.util.Map.Entry)it.next();
                    writeValue(entry.getKey());
                    writeValue(entry.getValue());
                }
                return;
            }
            if (obj is System.Collections.IDictionary dict)
            {
                _w.Write(TDictionary); _w.Write(t.AssemblyQualifiedName); _w.Write(dict.Count);
                foreach (System.Collections.DictionaryEntry entry in dict) { writeValue(entry.Key); writeValue(entry.Value); }
                return;
            }
            if (obj is java.util.Collection coll)
            {
                _w.Write(TCollection); _w.Write(t.AssemblyQualifiedName); _w.Write(coll.size());
                for (java.util.Iterator it = coll.iterator(); it.hasNext();) writeValue(it.next());
                return;
            }
            _w.Write(TObject); _w.Write(t.AssemblyQualifiedName);
            foreach (Type level in ObjectStreamClass.levels(t))
            {
                MethodInfo hook = level.GetMethod("writeObject", Declared, null, new[] { typeof(ObjectOutputStream) }, null);
                if (hook == null || !hook.IsPrivate) { writeFields(obj, level); continue; }
                var buffer = new ByteArrayOutputStream();
                var inner = new ObjectOutputStream(buffer, this);
                inner._current.Push(new KeyValuePair<object, Type>(obj, level));
                hook.Invoke(obj, new object[] { inner });
                inner._w.Flush();
                byte[] data = buffer.toByteArray();
                _w.Write(-1); _w.Write(data.Length - 4); _w.Write(data, 4, data.Length - 4);
            }
        }

        // A stream that shares the handle table of its parent, for custom writeObject hooks.
        private ObjectOutputStream(OutputStream output, ObjectOutputStream parent) : this(output)
        {
            _handles = parent._handles;
        }

        private void writeFields(object obj, Type level)
        {
            var fields = ObjectStreamClass.fields(level);
            _w.Write(fields.Count);
            foreach (FieldInfo f in fields)
            {
                _w.Write(f.Name);
                writeValue(f.GetValue(obj));
            }
        }

        private void writePrimitive(object v)
        {
            TypeCode code = Type.GetTypeCode(v.GetType());
            _w.Write((byte)code);
            switch (code)
            {
                case TypeCode.Boolean: _w.Write((bool)v); break;
                case TypeCode.Char: _w.Write((ushort)(char)v); break;
                case TypeCode.Single: _w.Write((float)v); break;
                case TypeCode.Double: _w.Write((double)v); break;
                case TypeCode.UInt64: _w.Write((ulong)v); break;
                default: _w.Write(Convert.ToInt64(v)); break;
            }
        }

        internal static bool isSerializable(Type t) =>
            t.IsSerializable || typeof(Serializable.__Interface).IsAssignableFrom(t) || t.Assembly == typeof(ObjectOutputStream).Assembly;

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object o) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
        }
    }
}
