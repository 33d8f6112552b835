// Stand-in for org.eclipse.swt.widgets.Scale (a slider: value within a range).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Scale : Control
    {
        private int selection, minimum, maximum = 100, increment = 1, pageIncrement = 10;

        public Scale(Composite parent, int style) : base(parent, checkBits(style, SWT.HORIZONTAL, SWT.VERTICAL, 0, 0, 0, 0)) { }

        public virtual int getSelection() { checkWidget(); return selection; }
        public virtual void setSelection(int value) { checkWidget(); selection = System.Math.Max(minimum, System.Math.Min(maximum, value)); }
        public virtual void setMinimum(int value) { checkWidget(); if (value >= 0 && value < maximum) { minimum = value; setSelection(selection); } }
        public virtual void setMaximum(int value) { checkWidget(); if (value >= 0 && value > minimum) { maximum = value; setSelection(selection); } }
        public virtual void setIncrement(int value) { checkWidget(); if (value >= 1) increment = value; }
        public virtual void setPageIncrement(int value) { checkWidget(); if (value >= 1) pageIncrement = value; }

        internal override Point preferredSize(int wHint, int hHint) => (style & SWT.HORIZONTAL) != 0 ? new Point(160, 42) : new Point(42, 160);
    }
}
