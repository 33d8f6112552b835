// Stand-in for java.util.HashSet (the Java class library, served by IKVM in the product), kept over a HashMap.
using System;
using System.Runtime.Serialization;

namespace java.util
{
    [Serializable]
    public class HashSet : AbstractSet, ISerializable
    {
        private static readonly object Present = new object();
        private HashMap _map;

        public HashSet() { _map = new HashMap(); }
        public HashSet(int initialCapacity) { _map = new HashMap(initialCapacity); }
        public HashSet(int initialCapacity, float loadFactor) { _map = new HashMap(initialCapacity, loadFactor); }
        public HashSet(Collection c) : this() { addAll(c); }
        protected HashSet(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

        public override Iterator iterator() => _map.keySet().iterator();
        public override int size() => _map.size();
        public override bool isEmpty() => _map.isEmpty();
        public override bool contains(object o) => _map.containsKey(o);
        public override bool add(object e) => _map.put(e, Present) == null;
        public override bool remove(object o) => _map.remove(o) == Present;
        public override void clear() => _map.clear();

        public override object clone()
        {
            var copy = (HashSet)base.clone();
            copy._map = (HashMap)_map.clone();
            return copy;
        }
    }
}
