// Stand-in for org.eclipse.swt.widgets.Canvas (a composite the code paints on).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Canvas : Composite
    {
        protected internal Canvas() { }

        public Canvas(Composite parent, int style) : base(parent, style) { }

        public virtual void drawBackground(GC gc, int x, int y, int width, int height)
        {
            checkWidget();
            if (gc == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
        }

        public virtual void scroll(int destX, int destY, int x, int y, int width, int height, bool all) { checkWidget(); }
    }
}
