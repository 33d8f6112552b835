// Stand-in for org.eclipse.ui.actions.ActionDelegate (the Eclipse workbench): a do-nothing IActionDelegate for subclasses to fill
using org.eclipse.jface.action;
using org.eclipse.jface.viewers;

namespace org.eclipse.ui.actions
{
    public abstract class ActionDelegate : java.lang.Object, IActionDelegate
    {
        protected ActionDelegate() { }

        public virtual void dispose() { }

        public virtual void run(IAction action) { }

        public virtual void selectionChanged(IAction action, ISelection selection) { }
    }
}
