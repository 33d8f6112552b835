using java.util;

namespace com.daltedor.common.collections.multimap
{
    /// <summary>
    /// MultiMap over a HashMap from each key to the list of its values (in the order they were put; a value may repeat).
    /// A key with no values left is removed.
    /// </summary>
    public class MultiHashMap : java.lang.Object, MultiMap
    {
        private readonly HashMap _map = new HashMap();

        public MultiHashMap()
        {
        }

        private Collection list(object key, bool create)
        {
            Collection values = (Collection)_map.get(key);
            if (values == null && create)
            {
                values = new ArrayList();
                _map.put(key, values);
            }
            return values;
        }

        /// <summary>Adds value under key and returns it.</summary>
        public virtual object put(object key, object value)
        {
            list(key, true).add(value);
            return value;
        }

        /// <summary>Removes one occurrence of value under key; returns it, or null when it was not there.</summary>
        public virtual object remove(object key, object value)
        {
            Collection values = list(key, false);
            if (values == null || !values.remove(value)) return null;
            if (values.isEmpty()) _map.remove(key);
            return value;
        }

        public virtual Collection remove(object key)
        {
            return (Collection)_map.remove(key);
        }

        public virtual int size(object key)
        {
            Collection values = list(key, false);
            return values == null ? 0 : values.size();
        }

        /// <summary>The number of keys.</summary>
        public virtual int size()
        {
            return _map.size();
        }

        public virtual Collection get(object key)
        {
            return list(key, false);
        }

        public virtual bool containsValue(object value)
        {
            for (Iterator it = _map.values().iterator(); it.hasNext();)
                if (((Collection)it.next()).contains(value)) return true;
            return false;
        }

        public virtual bool containsValue(object key, object value)
        {
            Collection values = list(key, false);
            return values != null && values.contains(value);
        }

        /// <summary>All values of all keys.</summary>
        public virtual Collection values()
        {
            ArrayList all = new ArrayList();
            for (Iterator it = _map.values().iterator(); it.hasNext();)
                all.addAll((Collection)it.next());
            return all;
        }

        public virtual bool isEmpty()
        {
            return _map.isEmpty();
        }

        public virtual bool containsKey(object key)
        {
            return _map.containsKey(key);
        }

        public virtual void putAll(Map m)
        {
            for (Iterator it = m.entrySet().iterator(); it.hasNext();)
            {
                Map.Entry entry = (Map.Entry)it.next();
                put(entry.getKey(), entry.getValue());
            }
        }

        public virtual void putAll(MultiMap mm)
        {
            for (Iterator it = mm.keySet().iterator(); it.hasNext();)
            {
                object key = it.next();
                putAll(key, mm.get(key));
            }
        }

        public virtual bool putAll(object key, Collection values)
        {
            if (values == null || values.isEmpty()) return false;
            return list(key, true).addAll(values);
        }

        public virtual Iterator iterator(object key)
        {
            Collection values = list(key, false);
            return (values ?? new ArrayList()).iterator();
        }

        public virtual void clear()
        {
            _map.clear();
        }

        public virtual Set keySet()
        {
            return _map.keySet();
        }

        /// <summary>Entries of key and its value collection.</summary>
        public virtual Set entrySet()
        {
            return _map.entrySet();
        }

        public virtual Map map()
        {
            return _map;
        }

        public override bool equals(object obj)
        {
            return obj is MultiMap other && _map.equals(other.map());
        }

        public override int hashCode()
        {
            return _map.hashCode();
        }
    }
}
