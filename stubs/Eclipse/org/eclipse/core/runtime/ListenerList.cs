// Stand-in for org.eclipse.core.runtime.ListenerList (Eclipse runtime): a thread-safe listener list without
// duplicates; getListeners returns a snapshot.
namespace org.eclipse.core.runtime
{
    public class ListenerList : java.lang.Object
    {
        public const int EQUALITY = 0;
        public const int IDENTITY = 1;

        private readonly bool _identity;
        private volatile object[] _listeners = new object[0];

        public ListenerList() : this(EQUALITY) { }
        public ListenerList(int mode) { _identity = mode == IDENTITY; }

        private bool same(object a, object b) => _identity ? ReferenceEquals(a, b) : a.Equals(b);

        public virtual void add(object listener)
        {
            if (listener == null) throw new java.lang.IllegalArgumentException();
            lock (this)
            {
                foreach (object l in _listeners) if (same(l, listener)) return;
                var copy = new object[_listeners.Length + 1];
                _listeners.CopyTo(copy, 0);
                copy[_listeners.Length] = listener;
                _listeners = copy;
            }
        }

        public virtual void remove(object listener)
        {
            lock (this)
            {
                for (int i = 0; i < _listeners.Length; i++)
                {
                    if (!same(_listeners[i], listener)) continue;
                    var copy = new object[_listeners.Length - 1];
                    global::System.Array.Copy(_listeners, 0, copy, 0, i);
                    global::System.Array.Copy(_listeners, i + 1, copy, i, copy.Length - i);
                    _listeners = copy;
                    return;
                }
            }
        }

        public virtual object[] getListeners() => _listeners;
        public virtual bool isEmpty() => _listeners.Length == 0;
        public virtual int size() => _listeners.Length;
        public virtual void clear() { lock (this) _listeners = new object[0]; }
    }
}
