// Stand-in for org.eclipse.swt.dnd.DropTargetEffect (drag-over feedback of a control; finds the item under the cursor).
using org.eclipse.swt.graphics;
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

        public virtual Control getControl() => control;

        /// <summary>The table or tree item at the display coordinates, or null.</summary>
        public virtual Widget getItem(int x, int y)
        {
            var p = control.toControl(new Point(x, y));
            if (control is Table t) return t.getItem(p);
            if (control is Tree tr) return tr.getItem(p);
            return null;
        }
    }
}
