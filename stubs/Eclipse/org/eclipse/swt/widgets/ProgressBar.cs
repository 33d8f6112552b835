// Stand-in for org.eclipse.swt.widgets.ProgressBar (progress value within a range; used by JFace progress parts).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class ProgressBar : Control
    {
        private int minimum, maximum = 100, selection, state = SWT.NORMAL;

        public ProgressBar(Composite parent, int style) : base(parent, checkBits(style | SWT.NO_FOCUS, SWT.HORIZONTAL, SWT.VERTICAL, 0, 0, 0, 0)) { }

        public virtual int getMinimum() { checkWidget(); return minimum; }
        public virtual void setMinimum(int value) { checkWidget(); if (value >= 0 && value < maximum) { minimum = value; setSelection(selection); } }
        public virtual int getMaximum() { checkWidget(); return maximum; }
        public virtual void setMaximum(int value) { checkWidget(); if (value >= 0 && value > minimum) { maximum = value; setSelection(selection); } }
        public virtual int getSelection() { checkWidget(); return selection; }
        public virtual void setSelection(int value) { checkWidget(); selection = System.Math.Max(minimum, System.Math.Min(maximum, value)); }
        public virtual int getState() { checkWidget(); return state; }
        public virtual void setState(int state) { checkWidget(); this.state = state; }

        internal override Point preferredSize(int wHint, int hHint) => (style & SWT.HORIZONTAL) != 0 ? new Point(160, 16) : new Point(16, 160);
    }
}
