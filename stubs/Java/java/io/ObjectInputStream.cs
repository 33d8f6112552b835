// Stand-in for java.io.ObjectInputStream (the Java class library, served by IKVM in the product).
// Reads what the ObjectOutputStream stand-in writes; classes are looked up through resolveClass.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace java.io
{
    public class ObjectInputStream : InputStream
    {
        private readonly InputStream _in;
        private readonly System.IO.BinaryReader _r;
        private readonly List<object> _handles;
        private readonly Stack<KeyValuePair<object, Type>> _current = new Stack<KeyValuePair<object, Type>>();
        private ObjectInputStream _parent;

        public ObjectInputStream(InputStream input)
        {
            _in = input;
            _handles = new List<object>();
            _r = new System.IO.BinaryReader(input.AsStream(), System.Text.Encoding.UTF8, true);
            if (read32() != ObjectOutputStream.Magic) throw new IOException("java.io.StreamCorruptedException: invalid stream header");
        }

        private int read32()
        {
            try { return _r.ReadInt32(); }
            catch (System.IO.EndOfStreamException) { throw new IOException("java.io.EOFException"); }
        }

        public virtual object readObject()
        {
            try
            {
                return readValue();
            }
            catch (System.IO.EndOfStreamException)
            {
                throw new IOException("java.io.EOFException");
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                throw e.InnerException;
            }
        }

        // Reads the fields of the class whose readObject hook is running.
        public virtual void defaultReadObject()
        {
            if (_current.Count == 0) throw new IOException("not in call to readObject");
            var top = _current.Peek();
            readFields(top.Key, top.Value);
        }

        // Maps a stream class description to a class; subclasses may map old names onto new classes.
        protected virtual java.lang.Class resolveClass(ObjectStreamClass desc)
        {
            if (desc.type == null) throw new java.lang.ClassNotFoundException(desc.getName());
            return java.lang.Class.forType(desc.type);
        }

        public override int read() => _r.BaseStream.ReadByte();

        public override void close() => _in.close();

        private Type resolve(string assemblyQualifiedName)
        {
            var desc = new ObjectStreamClass(assemblyQualifiedName);
            if (_parent != null) return _parent.resolve(assemblyQualifiedName);
            return resolveClass(desc).type();
        }

        private object readValue()
        {
            byte tag = _r.ReadByte();
            switch (tag)
            {
                case ObjectOutputStream.TNull: return null;
                case ObjectOutputStream.TRef: return _handles[_r.ReadInt32()];
                case ObjectOutputStream.TString: { string s = _r.ReadString(); _handles.Add(s); return s; }
                case ObjectOutputStream.TPrim: return readPrimitive();
                case ObjectOutputStream.TEnum: { Type t = resolve(_r.ReadString()); return Enum.ToObject(t, _r.ReadInt64()); }
                case ObjectOutputStream.TJavaEnum: { Type t = resolve(_r.ReadString()); return java.lang.Enum.valueOf(java.lang.Class.forType(t), _r.ReadString()); }
                case ObjectOutputStream.TArray:
                {
                    Type et = resolve(_r.ReadString());
                    Array a = Array.CreateInstance(et, _r.ReadInt32());
                    _handles.Add(a);
                    for (int i = 0; i < a.Length; i++) a.SetValue(readValue(), i);
                    return a;
                }
                case ObjectOutputStream.TMap:
                {
                    var map = (java.util.Map)Activator.CreateInstance(resolve(_r.ReadString()), true);
                    _handles.Add(map);
                    for (int n = _r.ReadInt32(); n > 0; n--) map.put(readValue(), readValue());
                    return map;
                }
                case ObjectOutputStream.TDictionary:
                {
                    var dict = (System.Collections.IDictionary)Activator.CreateInstance(resolve(_r.ReadString()), true);
                    _handles.Add(dict);
                    for (int n = _r.ReadInt32(); n > 0; n--) dict.Add(readValue(), readValue());
                    return dict;
                }
                case ObjectOutputStream.TCollection:
                {
                    var coll = (java.util.Collection)Activator.CreateInstance(resolve(_r.ReadString()), true);
                    _handles.Add(coll);
                    for (int n = _r.ReadInt32(); n > 0; n--) coll.add(readValue());
                    return coll;
                }
                case ObjectOutputStream.TObject:
                {
                    Type t = resolve(_r.ReadString());
                    object obj = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
                    _handles.Add(obj);
                    foreach (Type level in ObjectStreamClass.levels(t)) readLevel(obj, level);
                    return obj;
                }
                default: throw new IOException("java.io.StreamCorruptedException: invalid type code " + tag);
            }
        }

        private void readLevel(object obj, Type level)
        {
            int count = _r.ReadInt32();
            if (count >= 0)
            {
                readFields(obj, level, count);
                return;
            }
            byte[] data = _r.ReadBytes(_r.ReadInt32());
            MethodInfo hook = level.GetMethod("readObject", ObjectOutputStream.Declared, null, new[] { typeof(ObjectInputStream) }, null);
            if (hook == null) return;
            var inner = new ObjectInputStream(new ByteArrayInputStream(data), this);
            inner._current.Push(new KeyValuePair<object, Type>(obj, level));
            hook.Invoke(obj, new object[] { inner });
        }

        // A stream over one hook's data that shares the handle table and class lookup of its parent.
        private ObjectInputStream(InputStream input, ObjectInputStream parent)
        {
            _in = input;
            _parent = parent;
            _handles = parent._handles;
            _r = new System.IO.BinaryReader(input.AsStream(), System.Text.Encoding.UTF8, true);
        }

        private void readFields(object obj, Type level) => readFields(obj, level, _r.ReadInt32());

        private void readFields(object obj, Type level, int count)
        {
            var byName = new Dictionary<string, FieldInfo>();
            foreach (FieldInfo f in ObjectStreamClass.fields(level)) byName[f.Name] = f;
            for (int i = 0; i < count; i++)
            {
                string name = _r.ReadString();
                object value = readValue();
                if (byName.TryGetValue(name, out FieldInfo f) && (value == null ? !f.FieldType.IsValueType : f.FieldType.IsInstanceOfType(value)))
                    f.SetValue(obj, value);
            }
        }

        private object readPrimitive()
        {
            var code = (TypeCode)_r.ReadByte();
            switch (code)
            {
                case TypeCode.Boolean: return _r.ReadBoolean();
                case TypeCode.Char: return (char)_r.ReadUInt16();
                case TypeCode.Single: return _r.ReadSingle();
                case TypeCode.Double: return _r.ReadDouble();
                case TypeCode.UInt64: return _r.ReadUInt64();
                default: return Convert.ChangeType(_r.ReadInt64(), code);
            }
        }
    }
}
