// Stand-in for org.eclipse.swt.dnd.DragSourceEffect (drag image of a control).
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.dnd
{
    public class DragSourceEffect : DragSourceAdapter
    {
        internal Control control;

        public DragSourceEffect(Control control)
        {
            if (control == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.control = control;
        }
    }
}
