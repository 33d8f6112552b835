// Stand-in for org.eclipse.swt.widgets.Spinner (numeric up/down field: value, range, digits; sends Modify on change).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Spinner : Composite
    {
        public const int LIMIT = 0x7FFFFFFF;
        private int selection, maximum = 100, textLimit = LIMIT;

        public Spinner(Composite parent, int style) : base(parent, style) { }

        public virtual int getSelection() { checkWidget(); return selection; }

        public virtual void setSelection(int value)
        {
            checkWidget();
            value = System.Math.Max(0, System.Math.Min(maximum, value));
            if (value == selection) return;
            selection = value;
            sendEvent(SWT.Modify);
        }

        public virtual void setMaximum(int value) { checkWidget(); if (value >= 0) { maximum = value; if (selection > value) setSelection(value); } }
        public virtual void setTextLimit(int limit) { checkWidget(); if (limit == 0) SWT.error(SWT.ERROR_CANNOT_BE_ZERO); textLimit = limit < 0 ? LIMIT : limit; }

        internal override Point preferredSize(int wHint, int hHint)
        {
            var t = textSize(maximum.ToString(), SWT.DEFAULT);
            return new Point(t.x + 24, t.y + 6);
        }

        public override Point computeSize(int wHint, int hHint, bool changed)
        {
            checkWidget();
            var p = preferredSize(wHint, hHint);
            return new Point(wHint != SWT.DEFAULT ? wHint : p.x, hHint != SWT.DEFAULT ? hHint : p.y);
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
    }
}
