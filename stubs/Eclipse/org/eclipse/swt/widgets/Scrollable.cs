// Stand-in for org.eclipse.swt.widgets.Scrollable (a control with a client area and optional scroll bars).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public abstract class Scrollable : Control
    {
        private ScrollBar horizontalBar, verticalBar;

        protected internal Scrollable() { }

        public Scrollable(Composite parent, int style) : base(parent, style)
        {
            if ((style & SWT.H_SCROLL) != 0) horizontalBar = new ScrollBar(this, SWT.HORIZONTAL);
            if ((style & SWT.V_SCROLL) != 0) verticalBar = new ScrollBar(this, SWT.VERTICAL);
        }

        internal const int ScrollBarSize = 17;

        public virtual Rectangle getClientArea()
        {
            checkWidget();
            int b = getBorderWidth();
            int w = width - 2 * b - (verticalBar != null && verticalBar.visible ? ScrollBarSize : 0);
            int h = height - 2 * b - (horizontalBar != null && horizontalBar.visible ? ScrollBarSize : 0);
            return new Rectangle(0, 0, System.Math.Max(0, w), System.Math.Max(0, h));
        }

        public virtual Rectangle computeTrim(int x, int y, int width, int height)
        {
            checkWidget();
            int b = getBorderWidth();
            return new Rectangle(x - b, y - b, width + 2 * b + (verticalBar != null ? ScrollBarSize : 0),
                height + 2 * b + (horizontalBar != null ? ScrollBarSize : 0));
        }

        public virtual ScrollBar getHorizontalBar() { checkWidget(); return horizontalBar; }
        public virtual ScrollBar getVerticalBar() { checkWidget(); return verticalBar; }

        protected internal override void releaseWidget()
        {
            horizontalBar?.dispose();
            verticalBar?.dispose();
            base.releaseWidget();
        }
    }
}
