// Stand-in for java.util.AbstractList (the Java class library, served by IKVM in the product).
namespace java.util
{
    public abstract class AbstractList : AbstractCollection, List
    {
        protected int modCount;

        public abstract object get(int index);
        public virtual object set(int index, object element) => throw new java.lang.UnsupportedOperationException();
        public virtual void add(int index, object element) => throw new java.lang.UnsupportedOperationException();
        public virtual object remove(int index) => throw new java.lang.UnsupportedOperationException();

        public override bool add(object e)
        {
            add(size(), e);
            return true;
        }

        public virtual int indexOf(object o)
        {
            int n = size();
            for (int i = 0; i < n; i++) if (eq(o, get(i))) return i;
            return -1;
        }

        public virtual int lastIndexOf(object o)
        {
            for (int i = size() - 1; i >= 0; i--) if (eq(o, get(i))) return i;
            return -1;
        }

        public override bool contains(object o) => indexOf(o) >= 0;

        public override void clear()
        {
            for (int i = size() - 1; i >= 0; i--) remove(i);
        }

        public virtual bool addAll(int index, Collection c)
        {
            bool changed = false;
            for (var it = c.iterator(); it.hasNext();) { add(index++, it.next()); changed = true; }
            return changed;
        }

        public override Iterator iterator() => new Itr(this, 0);
        public virtual ListIterator listIterator() => new Itr(this, 0);
        public virtual ListIterator listIterator(int index)
        {
            if (index < 0 || index > size()) throw new java.lang.IndexOutOfBoundsException("Index: " + index);
            return new Itr(this, index);
        }

        public virtual List subList(int fromIndex, int toIndex)
        {
            if (fromIndex < 0 || toIndex > size() || fromIndex > toIndex) throw new java.lang.IndexOutOfBoundsException("fromIndex: " + fromIndex + ", toIndex: " + toIndex);
            return new SubList(this, fromIndex, toIndex);
        }

        public virtual void sort(Comparator c) => Collections.sort(this, c);

        public override bool equals(object o)
        {
            if (o == this) return true;
            if (!(o is List other) || other.size() != size()) return false;
            Iterator a = iterator(), b = other.iterator();
            while (a.hasNext()) if (!eq(a.next(), b.next())) return false;
            return true;
        }

        public override int hashCode()
        {
            int h = 1;
            for (var it = iterator(); it.hasNext();)
            {
                object e = it.next();
                h = unchecked(31 * h + (e == null ? 0 : java.lang.Object.instancehelper_hashCode(e)));
            }
            return h;
        }

        internal void checkIndex(int index, int size)
        {
            if (index < 0 || index >= size) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + size);
        }

        /// <summary>Index-based iterator that fails fast when the list changes behind it.</summary>
        private sealed class Itr : java.lang.Object, ListIterator
        {
            private readonly AbstractList _list;
            private int _cursor, _last = -1, _expectedModCount;

            internal Itr(AbstractList list, int index) { _list = list; _cursor = index; _expectedModCount = list.modCount; }

            private void check()
            {
                if (_list.modCount != _expectedModCount) throw new ConcurrentModificationException();
            }

            public bool hasNext() => _cursor < _list.size();
            public object next()
            {
                check();
                if (_cursor >= _list.size()) throw new NoSuchElementException();
                object e = _list.get(_cursor);
                _last = _cursor++;
                return e;
            }
            public bool hasPrevious() => _cursor > 0;
            public object previous()
            {
                check();
                if (_cursor <= 0) throw new NoSuchElementException();
                object e = _list.get(--_cursor);
                _last = _cursor;
                return e;
            }
            public int nextIndex() => _cursor;
            public int previousIndex() => _cursor - 1;
            public void remove()
            {
                if (_last < 0) throw new java.lang.IllegalStateException();
                check();
                _list.remove(_last);
                if (_last < _cursor) _cursor--;
                _last = -1;
                _expectedModCount = _list.modCount;
            }
            public void set(object e)
            {
                if (_last < 0) throw new java.lang.IllegalStateException();
                check();
                _list.set(_last, e);
            }
            public void add(object e)
            {
                check();
                _list.add(_cursor++, e);
                _last = -1;
                _expectedModCount = _list.modCount;
            }
            public void forEachRemaining(function.Consumer action) => Iterator.__DefaultMethods.forEachRemaining(this, action);
        }

        /// <summary>A view of part of a list; changes go through to the list.</summary>
        private sealed class SubList : AbstractList
        {
            private readonly AbstractList _parent;
            private readonly int _offset;
            private int _size;

            internal SubList(AbstractList parent, int from, int to) { _parent = parent; _offset = from; _size = to - from; modCount = parent.modCount; }

            public override int size() => _size;
            public override object get(int index) { checkIndex(index, _size); return _parent.get(_offset + index); }
            public override object set(int index, object e) { checkIndex(index, _size); return _parent.set(_offset + index, e); }
            public override void add(int index, object e)
            {
                if (index < 0 || index > _size) throw new java.lang.IndexOutOfBoundsException("Index: " + index);
                _parent.add(_offset + index, e);
                _size++;
                modCount++;
            }
            public override object remove(int index)
            {
                checkIndex(index, _size);
                object e = _parent.remove(_offset + index);
                _size--;
                modCount++;
                return e;
            }
        }
    }
}
