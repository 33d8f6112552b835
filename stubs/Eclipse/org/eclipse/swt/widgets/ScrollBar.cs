// Stand-in for org.eclipse.swt.widgets.ScrollBar (range and position of a Scrollable's scroll bar).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class ScrollBar : Widget
    {
        private readonly Scrollable parent;
        private int minimum, maximum = 100, selection, thumb = 10, increment = 1, pageIncrement = 10;
        internal bool visible = true;
        private bool enabled = true;

        internal ScrollBar(Scrollable parent, int style) : base(parent, style) { this.parent = parent; }

        public virtual Scrollable getParent() { checkWidget(); return parent; }
        public virtual int getMinimum() { checkWidget(); return minimum; }
        public virtual void setMinimum(int value) { checkWidget(); if (value >= 0 && value < maximum) { minimum = value; clamp(); } }
        public virtual int getMaximum() { checkWidget(); return maximum; }
        public virtual void setMaximum(int value) { checkWidget(); if (value >= 0 && value > minimum) { maximum = value; clamp(); } }
        public virtual int getSelection() { checkWidget(); return selection; }
        public virtual void setSelection(int value) { checkWidget(); selection = value; clamp(); }
        public virtual int getThumb() { checkWidget(); return thumb; }
        public virtual void setThumb(int value) { checkWidget(); if (value >= 1) { thumb = value; clamp(); } }
        public virtual int getIncrement() { checkWidget(); return increment; }
        public virtual void setIncrement(int value) { checkWidget(); if (value >= 1) increment = value; }
        public virtual int getPageIncrement() { checkWidget(); return pageIncrement; }
        public virtual void setPageIncrement(int value) { checkWidget(); if (value >= 1) pageIncrement = value; }

        public virtual void setValues(int selection, int minimum, int maximum, int thumb, int increment, int pageIncrement)
        {
            checkWidget();
            if (minimum < 0 || maximum < 0 || thumb < 1 || increment < 1 || pageIncrement < 1) return;
            this.minimum = minimum; this.maximum = System.Math.Max(maximum, minimum + 1); this.thumb = thumb;
            this.increment = increment; this.pageIncrement = pageIncrement; this.selection = selection;
            clamp();
        }

        private void clamp()
        {
            thumb = System.Math.Min(thumb, maximum - minimum);
            selection = System.Math.Max(minimum, System.Math.Min(selection, maximum - thumb));
        }

        public virtual Point getSize()
        {
            checkWidget();
            var area = parent.getSize();
            return (style & SWT.HORIZONTAL) != 0 ? new Point(area.x, Scrollable.ScrollBarSize) : new Point(Scrollable.ScrollBarSize, area.y);
        }

        public virtual Rectangle getThumbBounds() { checkWidget(); return new Rectangle(0, 0, 0, 0); }
        public virtual bool getVisible() { checkWidget(); return visible; }
        public virtual bool isVisible() { checkWidget(); return visible && parent.isVisible(); }
        public virtual void setVisible(bool visible) { checkWidget(); this.visible = visible; }
        public virtual bool getEnabled() { checkWidget(); return enabled; }
        public virtual bool isEnabled() { checkWidget(); return enabled && parent.isEnabled(); }
        public virtual void setEnabled(bool enabled) { checkWidget(); this.enabled = enabled; }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
        public virtual void removeSelectionListener(SelectionListener l) => removeTypedListener(l, SWT.Selection, SWT.DefaultSelection);
    }
}
