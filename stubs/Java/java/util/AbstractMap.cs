// Stand-in for java.util.AbstractMap (the Java class library, served by IKVM in the product).
namespace java.util
{
    public abstract class AbstractMap : java.lang.Object, Map
    {
        public abstract Set entrySet();

        public virtual int size() => entrySet().size();
        public virtual bool isEmpty() => size() == 0;

        public virtual bool containsKey(object key) => findEntry(key) != null;

        public virtual bool containsValue(object value)
        {
            for (var it = entrySet().iterator(); it.hasNext();)
                if (AbstractCollection.eq(value, ((Map.Entry)it.next()).getValue())) return true;
            return false;
        }

        public virtual object get(object key) => findEntry(key)?.getValue();

        public virtual object put(object key, object value) => throw new java.lang.UnsupportedOperationException();

        public virtual object remove(object key)
        {
            for (var it = entrySet().iterator(); it.hasNext();)
            {
                var e = (Map.Entry)it.next();
                if (AbstractCollection.eq(key, e.getKey())) { it.remove(); return e.getValue(); }
            }
            return null;
        }

        public virtual void putAll(Map m)
        {
            for (var it = m.entrySet().iterator(); it.hasNext();)
            {
                var e = (Map.Entry)it.next();
                put(e.getKey(), e.getValue());
            }
        }

        public virtual void clear() => entrySet().clear();

        public virtual Set keySet() => new KeyView(this);
        public virtual Collection values() => new ValueView(this);

        public virtual object getOrDefault(object key, object defaultValue) => containsKey(key) ? get(key) : defaultValue;

        public virtual object putIfAbsent(object key, object value)
        {
            object v = get(key);
            return v ?? put(key, value);
        }

        private Map.Entry findEntry(object key)
        {
            for (var it = entrySet().iterator(); it.hasNext();)
            {
                var e = (Map.Entry)it.next();
                if (AbstractCollection.eq(key, e.getKey())) return e;
            }
            return null;
        }

        public override bool equals(object o)
        {
            if (o == this) return true;
            if (!(o is Map m) || m.size() != size()) return false;
            for (var it = entrySet().iterator(); it.hasNext();)
            {
                var e = (Map.Entry)it.next();
                if (!m.containsKey(e.getKey()) || !AbstractCollection.eq(e.getValue(), m.get(e.getKey()))) return false;
            }
            return true;
        }

        public override int hashCode()
        {
            int h = 0;
            for (var it = entrySet().iterator(); it.hasNext();) h = unchecked(h + it.next().GetHashCode());
            return h;
        }

        public override string toString()
        {
            var sb = new System.Text.StringBuilder("{");
            for (var it = entrySet().iterator(); it.hasNext();)
            {
                var e = (Map.Entry)it.next();
                sb.Append(e.getKey() == this ? "(this Map)" : java.lang.String.valueOf(e.getKey())).Append('=')
                  .Append(e.getValue() == this ? "(this Map)" : java.lang.String.valueOf(e.getValue()));
                if (it.hasNext()) sb.Append(", ");
            }
            return sb.Append('}').ToString();
        }

        /// <summary>A key/value pair, as AbstractMap.SimpleEntry.</summary>
        public class SimpleEntry : java.lang.Object, Map.Entry
        {
            private readonly object _key;
            private object _value;

            public SimpleEntry(object key, object value) { _key = key; _value = value; }

            public virtual object getKey() => _key;
            public virtual object getValue() => _value;
            public virtual object setValue(object value) { object old = _value; _value = value; return old; }

            public override bool equals(object o) =>
                o is Map.Entry e && AbstractCollection.eq(getKey(), e.getKey()) && AbstractCollection.eq(getValue(), e.getValue());
            public override int hashCode() =>
                (getKey() == null ? 0 : java.lang.Object.instancehelper_hashCode(getKey())) ^ (getValue() == null ? 0 : java.lang.Object.instancehelper_hashCode(getValue()));
            public override string toString() => java.lang.String.valueOf(getKey()) + "=" + java.lang.String.valueOf(getValue());
        }

        private sealed class KeyView : AbstractSet
        {
            private readonly Map _map;
            internal KeyView(Map map) { _map = map; }
            public override int size() => _map.size();
            public override bool contains(object o) => _map.containsKey(o);
            public override bool remove(object o)
            {
                if (!_map.containsKey(o)) return false;
                _map.remove(o);
                return true;
            }
            public override void clear() => _map.clear();
            public override Iterator iterator() => new Projecting(_map.entrySet().iterator(), true);
        }

        private sealed class ValueView : AbstractCollection
        {
            private readonly Map _map;
            internal ValueView(Map map) { _map = map; }
            public override int size() => _map.size();
            public override bool contains(object o) => _map.containsValue(o);
            public override void clear() => _map.clear();
            public override Iterator iterator() => new Projecting(_map.entrySet().iterator(), false);
        }

        private sealed class Projecting : java.lang.Object, Iterator
        {
            private readonly Iterator _entries;
            private readonly bool _keys;
            internal Projecting(Iterator entries, bool keys) { _entries = entries; _keys = keys; }
            public bool hasNext() => _entries.hasNext();
            public object next()
            {
                var e = (Map.Entry)_entries.next();
                return _keys ? e.getKey() : e.getValue();
            }
            public void remove() => _entries.remove();
            public void forEachRemaining(function.Consumer action) => Iterator.__DefaultMethods.forEachRemaining(this, action);
        }
    }
}
