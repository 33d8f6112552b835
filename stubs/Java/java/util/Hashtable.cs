// Stand-in for java.util.Hashtable (the Java class library, served by IKVM in the product): a synchronized map that
// refuses null keys and values.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace java.util
{
    [Serializable]
    public class Hashtable : Dictionary, Map, ISerializable
    {
        private HashMap _map;

        public Hashtable() { _map = new HashMap(); }
        public Hashtable(int initialCapacity) { _map = new HashMap(initialCapacity); }
        public Hashtable(int initialCapacity, float loadFactor) { _map = new HashMap(initialCapacity, loadFactor); }
        public Hashtable(Map m) : this() { putAll(m); }
        protected Hashtable(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

        [MethodImpl(MethodImplOptions.Synchronized)] public override int size() => _map.size();
        [MethodImpl(MethodImplOptions.Synchronized)] public override bool isEmpty() => _map.isEmpty();
        [MethodImpl(MethodImplOptions.Synchronized)] public virtual bool containsKey(object key) => _map.containsKey(key ?? throw new java.lang.NullPointerException());
        [MethodImpl(MethodImplOptions.Synchronized)] public virtual bool containsValue(object value) => _map.containsValue(value ?? throw new java.lang.NullPointerException());
        public virtual bool contains(object value) => containsValue(value);
        [MethodImpl(MethodImplOptions.Synchronized)] public override object get(object key) => _map.get(key ?? throw new java.lang.NullPointerException());

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override object put(object key, object value)
        {
            if (key == null || value == null) throw new java.lang.NullPointerException();
            return _map.put(key, value);
        }

        [MethodImpl(MethodImplOptions.Synchronized)] public override object remove(object key) => _map.remove(key ?? throw new java.lang.NullPointerException());

        public virtual void putAll(Map m)
        {
            for (var it = m.entrySet().iterator(); it.hasNext();)
            {
                var e = (Map.Entry)it.next();
                put(e.getKey(), e.getValue());
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)] public virtual void clear() => _map.clear();

        public virtual Set keySet() => Collections.synchronizedSet(_map.keySet(), this);
        public virtual Collection values() => Collections.synchronizedCollection(_map.values(), this);
        public virtual Set entrySet() => Collections.synchronizedSet(_map.entrySet(), this);

        [MethodImpl(MethodImplOptions.Synchronized)] public override Enumeration keys() => Collections.enumeration(new ArrayList(_map.keySet()));
        [MethodImpl(MethodImplOptions.Synchronized)] public override Enumeration elements() => Collections.enumeration(new ArrayList(_map.values()));

        public virtual object getOrDefault(object key, object defaultValue) { lock (this) return _map.containsKey(key) ? _map.get(key) : defaultValue; }

        [MethodImpl(MethodImplOptions.Synchronized)] public override bool equals(object o) => o == this || _map.equals(o);
        [MethodImpl(MethodImplOptions.Synchronized)] public override int hashCode() => _map.hashCode();
        [MethodImpl(MethodImplOptions.Synchronized)] public override string toString() => _map.toString();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override object clone()
        {
            var copy = (Hashtable)MemberwiseClone();
            copy._map = (HashMap)_map.clone();
            return copy;
        }
    }
}
