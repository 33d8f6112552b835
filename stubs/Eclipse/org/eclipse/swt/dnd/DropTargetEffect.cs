// Stand-in for org.eclipse.swt.dnd.DropTargetEffect (drag-over feedback of a control; finds the item under the cursor).
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.dnd
{
    public class DropTargetEffect : DropTargetAdapter
    {
        internal Control control;

        public DropTargetEffect(Control control)
        {
            if (control == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.control = control;
        }
    }
}
