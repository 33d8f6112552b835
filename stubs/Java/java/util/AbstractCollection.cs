// Stand-in for java.util.AbstractCollection (the Java class library, served by IKVM in the product).
using System.Collections;

namespace java.util
{
    public abstract class AbstractCollection : java.lang.Object, Collection
    {
        public abstract Iterator iterator();
        public abstract int size();

        public virtual bool isEmpty() => size() == 0;

        public virtual bool contains(object o)
        {
            for (var it = iterator(); it.hasNext();)
                if (eq(o, it.next())) return true;
            return false;
        }

        public virtual object[] toArray()
        {
            var result = new object[size()];
            int i = 0;
            for (var it = iterator(); it.hasNext();) result[i++] = it.next();
            return result;
        }

        /// <summary>Fills the given array when it is large enough, else a new array of its element type.</summary>
        public virtual object[] toArray(object[] a)
        {
            int n = size();
            object[] result = a.Length >= n ? a : (object[])System.Array.CreateInstance(a.GetType().GetElementType(), n);
            int i = 0;
            for (var it = iterator(); it.hasNext();) result[i++] = it.next();
            if (result.Length > n) result[n] = null;
            return result;
        }

        public virtual bool add(object e) => throw new java.lang.UnsupportedOperationException();

        public virtual bool remove(object o)
        {
            for (var it = iterator(); it.hasNext();)
                if (eq(o, it.next())) { it.remove(); return true; }
            return false;
        }

        public virtual bool containsAll(Collection c)
        {
            for (var it = c.iterator(); it.hasNext();)
                if (!contains(it.next())) return false;
            return true;
        }

        public virtual bool addAll(Collection c)
        {
            bool changed = false;
            for (var it = c.iterator(); it.hasNext();)
                if (add(it.next())) changed = true;
            return changed;
        }

        public virtual bool removeAll(Collection c)
        {
            bool changed = false;
            for (var it = iterator(); it.hasNext();)
                if (c.contains(it.next())) { it.remove(); changed = true; }
            return changed;
        }

        public virtual bool retainAll(Collection c)
        {
            bool changed = false;
            for (var it = iterator(); it.hasNext();)
                if (!c.contains(it.next())) { it.remove(); changed = true; }
            return changed;
        }

        public virtual void clear()
        {
            for (var it = iterator(); it.hasNext();) { it.next(); it.remove(); }
        }

        public virtual void forEach(function.Consumer action) => java.lang.Iterable.__DefaultMethods.forEach(this, action);
        public virtual Spliterator spliterator() => java.lang.Iterable.__DefaultMethods.spliterator(this);

        IEnumerator IEnumerable.GetEnumerator() => new ikvm.lang.IterableEnumerator(this);

        public override string toString()
        {
            var sb = new System.Text.StringBuilder("[");
            for (var it = iterator(); it.hasNext();)
            {
                object e = it.next();
                sb.Append(e == this ? "(this Collection)" : java.lang.String.valueOf(e));
                if (it.hasNext()) sb.Append(", ");
            }
            return sb.Append(']').ToString();
        }

        /// <summary>Java element equality: both null, or equals.</summary>
        internal static bool eq(object a, object b) => a == null ? b == null : a.Equals(b);
    }
}
