// Stand-in for java.util.ArrayList (the Java class library, served by IKVM in the product), over a .NET list.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace java.util
{
    [Serializable]
    public class ArrayList : AbstractList, RandomAccess, ISerializable
    {
        private List<object> _items;

        public ArrayList() { _items = new List<object>(); }
        public ArrayList(int initialCapacity)
        {
            if (initialCapacity < 0) throw new java.lang.IllegalArgumentException("Illegal Capacity: " + initialCapacity);
            _items = new List<object>(initialCapacity);
        }
        public ArrayList(Collection c) { _items = new List<object>(c.toArray()); }
        protected ArrayList(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

        public override int size() => _items.Count;
        public override bool isEmpty() => _items.Count == 0;

        public override object get(int index)
        {
            checkIndex(index, _items.Count);
            return _items[index];
        }

        public override object set(int index, object element)
        {
            checkIndex(index, _items.Count);
            object old = _items[index];
            _items[index] = element;
            return old;
        }

        public override bool add(object e)
        {
            modCount++;
            _items.Add(e);
            return true;
        }

        public override void add(int index, object element)
        {
            if (index < 0 || index > _items.Count) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + _items.Count);
            modCount++;
            _items.Insert(index, element);
        }

        public override object remove(int index)
        {
            checkIndex(index, _items.Count);
            modCount++;
            object old = _items[index];
            _items.RemoveAt(index);
            return old;
        }

        public override bool remove(object o)
        {
            int i = indexOf(o);
            if (i < 0) return false;
            remove(i);
            return true;
        }

        public override void clear()
        {
            modCount++;
            _items.Clear();
        }

        public override bool addAll(Collection c)
        {
            object[] a = c.toArray();
            modCount++;
            _items.AddRange(a);
            return a.Length != 0;
        }

        public override bool addAll(int index, Collection c)
        {
            if (index < 0 || index > _items.Count) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + _items.Count);
            object[] a = c.toArray();
            modCount++;
            _items.InsertRange(index, a);
            return a.Length != 0;
        }

        public override int indexOf(object o) => o == null ? _items.IndexOf(null) : _items.FindIndex(x => o.Equals(x));
        public override int lastIndexOf(object o) => o == null ? _items.LastIndexOf(null) : _items.FindLastIndex(x => o.Equals(x));

        public override object[] toArray() => _items.ToArray();

        protected virtual void removeRange(int fromIndex, int toIndex)
        {
            modCount++;
            _items.RemoveRange(fromIndex, toIndex - fromIndex);
        }

        public override object clone()
        {
            var copy = (ArrayList)base.clone();
            copy._items = new List<object>(_items);
            copy.modCount = 0;
            return copy;
        }

        /// <summary>The backing list, for the other stand-ins' bulk operations.</summary>
        internal List<object> items() => _items;
    }
}
