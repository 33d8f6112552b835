using org.eclipse.swt.widgets;

namespace com.daltedor.common.controls
{
    /// <summary>
    /// Composite that can repaint itself with all its children after each layout (setRedrawOnLayout), which
    /// avoids stale areas when children move under a window that paints only changed parts.
    /// </summary>
    public class RedrawComposite : Composite
    {
        private bool _redrawOnLayout;

        public RedrawComposite(Composite parent, int style) : base(parent, style)
        {
        }

        public virtual void setRedrawOnLayout(bool redrawOnLayout)
        {
            _redrawOnLayout = redrawOnLayout;
        }

        public override void layout(bool changed, bool all)
        {
            base.layout(changed, all);
            if (_redrawOnLayout && !isDisposed()) JUIUtil.redraw(this, true);
        }
    }
}
