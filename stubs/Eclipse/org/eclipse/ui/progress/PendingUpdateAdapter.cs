// Stand-in for org.eclipse.ui.progress.PendingUpdateAdapter (the Eclipse workbench): the "Pending..." placeholder shown while children are fetched
using org.eclipse.jface.resource;
using org.eclipse.ui.model;

namespace org.eclipse.ui.progress
{
    public class PendingUpdateAdapter : java.lang.Object, IWorkbenchAdapter, org.eclipse.core.runtime.IAdaptable
    {
        private bool removed;

        public virtual bool isRemoved() => removed;

        public virtual void setRemoved(bool removedValue) { removed = removedValue; }

        public virtual object getAdapter(java.lang.Class adapter) => adapter != null && adapter.isInstance(this) ? this : null;

        public virtual object[] getChildren(object o) => new object[0];

        public virtual ImageDescriptor getImageDescriptor(object @object) => null;

        public virtual string getLabel(object o) => "Pending...";

        public virtual object getParent(object o) => null;

        public override string toString() => getLabel(null);
    }
}
