// Stand-in for org.eclipse.swt.widgets.Sash (a draggable divider; drags are raised as Selection events).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Sash : Control
    {
        public Sash(Composite parent, int style) : base(parent, checkBits(style, SWT.HORIZONTAL, SWT.VERTICAL, 0, 0, 0, 0)) { }

        internal override Point preferredSize(int wHint, int hHint) => (style & SWT.HORIZONTAL) != 0 ? new Point(64, 3) : new Point(3, 64);
    }
}
