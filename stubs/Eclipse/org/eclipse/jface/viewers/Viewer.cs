// Stand-in for org.eclipse.jface.viewers.Viewer (JFace): shows a model (its input) in an SWT control and tracks the selection
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.viewers
{
    public abstract class Viewer : java.lang.Object, ISelectionProvider
    {
        private readonly org.eclipse.core.runtime.ListenerList selectionChangedListeners = new org.eclipse.core.runtime.ListenerList();
        private System.Collections.Generic.Dictionary<string, object> data;

        public abstract Control getControl();

        public abstract object getInput();

        public abstract ISelection getSelection();

        public abstract void refresh();

        public abstract void setInput(object input);

        public virtual void setSelection(ISelection selection) => setSelection(selection, false);

        public abstract void setSelection(ISelection selection, bool reveal);

        public virtual void addSelectionChangedListener(ISelectionChangedListener listener) => selectionChangedListeners.add(listener);

        public virtual void removeSelectionChangedListener(ISelectionChangedListener listener) => selectionChangedListeners.remove(listener);

        protected internal virtual void fireSelectionChanged(SelectionChangedEvent @event)
        {
            foreach (ISelectionChangedListener l in selectionChangedListeners.getListeners())
                org.eclipse.core.runtime.SafeRunner.run(new Notify(() => l.selectionChanged(@event)));
        }

        internal sealed class Notify : org.eclipse.jface.util.SafeRunnable
        {
            private readonly System.Action action;
            internal Notify(System.Action action) { this.action = action; }
            public override void run() => action();
        }

        protected internal virtual void inputChanged(object input, object oldInput) { }

        public virtual object getData(string key) => data != null && data.TryGetValue(key, out object v) ? v : null;

        public virtual void setData(string key, object value)
        {
            if (data == null) data = new System.Collections.Generic.Dictionary<string, object>();
            if (value == null) data.Remove(key);
            else data[key] = value;
        }
    }
}
