using org.eclipse.swt.events;

namespace com.daltedor.common
{
    /// <summary>
    /// Base of objects disposed once: dispose marks the object disposed and runs disposeInternal the first time
    /// only. It also listens for a widget's disposal, so it can be tied to a control with addDisposeListener.
    /// </summary>
    public abstract class DisposableBase : java.lang.Object, Disposable, DisposeListener
    {
        private volatile bool _disposed;

        protected DisposableBase()
        {
        }

        public virtual bool isDisposed()
        {
            return _disposed;
        }

        public virtual void dispose()
        {
            lock (this)
            {
                if (_disposed) return;
                _disposed = true;
            }
            disposeInternal();
        }

        /// <summary>Releases what the object holds; runs once, from the first dispose.</summary>
        protected internal virtual void disposeInternal()
        {
        }

        public virtual void widgetDisposed(DisposeEvent e)
        {
            dispose();
        }

        /// <summary>A DisposableBase that also disposes, after itself, what was handed to forDisposal.</summary>
        public abstract class WithCleanup : DisposableBase
        {
            private readonly java.util.ArrayList _forDisposal = new java.util.ArrayList();

            protected WithCleanup()
            {
            }

            /// <summary>Disposes d together with this object (at once when this one is already disposed); returns d.</summary>
            public virtual T forDisposal<T>(T d) where T : org.eclipse.ui.services.IDisposable
            {
                if (d == null) return d;
                bool disposeNow;
                lock (_forDisposal)
                {
                    disposeNow = isDisposed();
                    if (!disposeNow) _forDisposal.add(d);
                }
                if (disposeNow) d.dispose();
                return d;
            }

            public override void dispose()
            {
                base.dispose();
                object[] items;
                lock (_forDisposal)
                {
                    items = _forDisposal.toArray();
                    _forDisposal.clear();
                }
                for (int i = items.Length - 1; i >= 0; i--)
                    ((org.eclipse.ui.services.IDisposable)items[i]).dispose();
            }
        }
    }
}
