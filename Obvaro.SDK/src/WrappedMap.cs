using System;
using System.Collections;

namespace Obvaro.SDK
{
    /// <summary>
    /// An IDictionary whose entries live in a java.util.HashMap, so both sides see every change.
    /// As in the Java map, Add replaces the value of a key that is already there, and reading a
    /// missing key gives null.
    /// </summary>
    public class WrappedMap : IWrappedMap
    {
        private readonly java.util.Map _map = new java.util.HashMap();

        public java.util.Map GetJavaWrappedMap()
        {
            return _map;
        }

        public object this[object key]
        {
            get { return _map.get(key); }
            set { _map.put(key, value); }
        }

        public void Add(object key, object value)
        {
            _map.put(key, value);
        }

        public bool Contains(object key)
        {
            return _map.containsKey(key);
        }

        public void Remove(object key)
        {
            _map.remove(key);
        }

        public void Clear()
        {
            _map.clear();
        }

        public int Count { get { return _map.size(); } }

        public ICollection Keys { get { return new ArrayList(_map.keySet().toArray()); } }

        public ICollection Values { get { return new ArrayList(_map.values().toArray()); } }

        public IDictionaryEnumerator GetEnumerator()
        {
            Hashtable entries = new Hashtable();
            for (java.util.Iterator it = _map.entrySet().iterator(); it.hasNext(); )
            {
                java.util.Map.Entry entry = (java.util.Map.Entry)it.next();
                entries[entry.getKey()] = entry.getValue();
            }
            return entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void CopyTo(Array array, int index)
        {
            foreach (DictionaryEntry entry in this)
                array.SetValue(entry, index++);
        }

        public bool IsFixedSize { get { return false; } }

        public bool IsReadOnly { get { return false; } }

        public bool IsSynchronized { get { return false; } }

        public object SyncRoot { get { return _map; } }
    }
}
