// Stand-in for org.eclipse.swt.widgets.ScrollBar (range and position of a Scrollable's scroll bar).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class ScrollBar : Widget
    {
        private readonly Scrollable parent;
        private int maximum = 100, selection, thumb = 10, increment = 1, pageIncrement = 10;
        internal bool visible = true;
        private bool enabled = true;

        internal ScrollBar(Scrollable parent, int style) : base(parent, style) { this.parent = parent; }

        public virtual Scrollable getParent() { checkWidget(); return parent; }
        public virtual void setMaximum(int value) { checkWidget(); if (value > 0) { maximum = value; clamp(); } }
        public virtual int getSelection() { checkWidget(); return selection; }
        public virtual void setSelection(int value) { checkWidget(); selection = value; clamp(); }
        public virtual void setThumb(int value) { checkWidget(); if (value >= 1) { thumb = value; clamp(); } }
        public virtual void setIncrement(int value) { checkWidget(); if (value >= 1) increment = value; }
        public virtual void setPageIncrement(int value) { checkWidget(); if (value >= 1) pageIncrement = value; }

        private void clamp()
        {
            thumb = System.Math.Min(thumb, maximum);
            selection = System.Math.Max(0, System.Math.Min(selection, maximum - thumb));
        }

        public virtual Point getSize()
        {
            checkWidget();
            var area = parent.getSize();
            return (style & SWT.HORIZONTAL) != 0 ? new Point(area.x, Scrollable.ScrollBarSize) : new Point(Scrollable.ScrollBarSize, area.y);
        }

        public virtual bool isVisible() { checkWidget(); return visible && parent.isVisible(); }
        public virtual void setVisible(bool visible) { checkWidget(); this.visible = visible; }
        public virtual void setEnabled(bool enabled) { checkWidget(); this.enabled = enabled; }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
        public virtual void removeSelectionListener(SelectionListener l) => removeTypedListener(l, SWT.Selection, SWT.DefaultSelection);
    }
}
