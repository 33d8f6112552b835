// Stand-in for java.util.Vector (the Java class library, served by IKVM in the product): a synchronized list.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace java.util
{
    [Serializable]
    public class Vector : AbstractList, RandomAccess
    {
        private readonly List<object> _items = new List<object>();

        public Vector() { }
        public Vector(int initialCapacity) { _items.Capacity = initialCapacity; }
        public Vector(Collection c) { _items.AddRange(c.toArray()); }

        [MethodImpl(MethodImplOptions.Synchronized)] public override int size() => _items.Count;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override object get(int index) { checkIndex(index, _items.Count); return _items[index]; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override object set(int index, object element)
        {
            checkIndex(index, _items.Count);
            object old = _items[index];
            _items[index] = element;
            return old;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void add(int index, object element)
        {
            if (index < 0 || index > _items.Count) throw new java.lang.ArrayIndexOutOfBoundsException(index);
            modCount++;
            _items.Insert(index, element);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override object remove(int index)
        {
            checkIndex(index, _items.Count);
            modCount++;
            object old = _items[index];
            _items.RemoveAt(index);
            return old;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual object firstElement() => _items.Count == 0 ? throw new NoSuchElementException() : _items[0];

        public virtual Enumeration elements() => Collections.enumeration(this);
    }
}
