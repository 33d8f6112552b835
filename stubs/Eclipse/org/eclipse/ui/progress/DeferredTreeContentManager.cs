// Stand-in for org.eclipse.ui.progress.DeferredTreeContentManager (the Eclipse workbench): gives a tree viewer the children of deferred elements: a placeholder at once, the real children from a background job
using org.eclipse.core.runtime;
using org.eclipse.core.runtime.jobs;
using org.eclipse.jface.viewers;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.progress
{
    public class DeferredTreeContentManager : java.lang.Object
    {
        private readonly AbstractTreeViewer treeViewer;

        public DeferredTreeContentManager(ITreeContentProvider provider, AbstractTreeViewer viewer) : this(viewer) { }

        public DeferredTreeContentManager(AbstractTreeViewer viewer) { treeViewer = viewer; }

        /// <summary>A placeholder while a job fetches the children of a deferred element; null for other elements.</summary>
        public virtual object[] getChildren(object parent)
        {
            IDeferredWorkbenchAdapter element = getAdapter(parent);
            if (element == null) return null;
            var placeholder = new PendingUpdateAdapter();
            startFetchingDeferredChildren(parent, element, placeholder);
            return new object[] { placeholder };
        }

        /// <summary>The element itself or its adapter to IDeferredWorkbenchAdapter.</summary>
        protected internal virtual IDeferredWorkbenchAdapter getAdapter(object element)
        {
            if (element is IDeferredWorkbenchAdapter d) return d;
            if (!(element is IAdaptable)) return null;
            return ((IAdaptable)element).getAdapter(java.lang.Class.forType(typeof(IDeferredWorkbenchAdapter))) as IDeferredWorkbenchAdapter;
        }

        protected internal virtual void startFetchingDeferredChildren(object parent, IDeferredWorkbenchAdapter adapter, PendingUpdateAdapter placeholder)
        {
            var job = new FetchJob(this, parent, adapter, placeholder);
            job.setRule(adapter.getRule(parent));
            job.schedule();
        }

        private sealed class FetchJob : Job
        {
            private readonly DeferredTreeContentManager owner;
            private readonly object parent;
            private readonly IDeferredWorkbenchAdapter adapter;
            private readonly PendingUpdateAdapter placeholder;

            internal FetchJob(DeferredTreeContentManager owner, object parent, IDeferredWorkbenchAdapter adapter, PendingUpdateAdapter placeholder)
                : base("Pending...")
            {
                this.owner = owner;
                this.parent = parent;
                this.adapter = adapter;
                this.placeholder = placeholder;
                setSystem(true);
            }

            public override IStatus run(IProgressMonitor monitor)
            {
                adapter.fetchDeferredChildren(parent, new Collector(owner, parent), monitor);
                owner.runClearPlaceholderJob(placeholder);
                return Status.OK_STATUS;
            }

            public override bool belongsTo(object family) => family == parent;
        }

        private sealed class Collector : java.lang.Object, IElementCollector
        {
            private readonly DeferredTreeContentManager owner;
            private readonly object parent;
            internal Collector(DeferredTreeContentManager owner, object parent) { this.owner = owner; this.parent = parent; }
            public void add(object element, IProgressMonitor monitor) => add(new[] { element }, monitor);
            public void add(object[] elements, IProgressMonitor monitor) => owner.addChildren(parent, elements, monitor);
            public void done() { }
        }

        /// <summary>Adds the fetched children to the viewer on the UI thread.</summary>
        protected internal virtual void addChildren(object parent, object[] children, IProgressMonitor monitor) =>
            inUI(() =>
            {
                if (monitor == null || !monitor.isCanceled()) treeViewer.add(parent, children);
            });

        protected internal virtual void runClearPlaceholderJob(PendingUpdateAdapter placeholder)
        {
            if (placeholder.isRemoved()) return;
            inUI(() =>
            {
                if (placeholder.isRemoved()) return;
                placeholder.setRemoved(true);
                treeViewer.remove(placeholder);
            });
        }

        private void inUI(global::System.Action action)
        {
            Control control = treeViewer.getControl();
            if (control == null || control.isDisposed()) return;
            control.getDisplay().asyncExec(new UIRunnable(treeViewer, action));
        }

        private sealed class UIRunnable : java.lang.Object, java.lang.Runnable
        {
            private readonly AbstractTreeViewer viewer;
            private readonly global::System.Action action;
            internal UIRunnable(AbstractTreeViewer viewer, global::System.Action action) { this.viewer = viewer; this.action = action; }
            public void run()
            {
                Control control = viewer.getControl();
                if (control != null && !control.isDisposed()) action();
            }
        }
    }
}
