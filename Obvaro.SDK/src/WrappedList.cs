using System;
using System.Collections;

namespace Obvaro.SDK
{
    /// <summary>
    /// An IList whose items live in a java.util.ArrayList, so both sides see every change.
    /// </summary>
    public class WrappedList : IWrappedList
    {
        private readonly java.util.List _list = new java.util.ArrayList();

        public java.util.List GetJavaWrappedList()
        {
            return _list;
        }

        public int Count { get { return _list.size(); } }

        public object this[int index]
        {
            get { return _list.get(index); }
            set { _list.set(index, value); }
        }

        public int Add(object value)
        {
            _list.add(value);
            return _list.size() - 1;
        }

        public void Insert(int index, object value)
        {
            _list.add(index, value);
        }

        public bool Contains(object value)
        {
            return _list.contains(value);
        }

        public int IndexOf(object value)
        {
            return _list.indexOf(value);
        }

        public void Remove(object value)
        {
            _list.remove(value);
        }

        public void RemoveAt(int index)
        {
            _list.remove(index);
        }

        public void Clear()
        {
            _list.clear();
        }

        public void CopyTo(Array array, int index)
        {
            Array.Copy(_list.toArray(), 0, array, index, _list.size());
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        public bool IsFixedSize { get { return false; } }

        public bool IsReadOnly { get { return false; } }

        public bool IsSynchronized { get { return false; } }

        public object SyncRoot { get { return _list; } }
    }
}
