// Stand-in for org.eclipse.swt.widgets.Spinner (numeric up/down field: value, range, digits; sends Modify on change).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Spinner : Composite
    {
        public const int LIMIT = 0x7FFFFFFF;
        private int selection, minimum, maximum = 100, increment = 1, pageIncrement = 10, digits, textLimit = LIMIT;

        public Spinner(Composite parent, int style) : base(parent, style) { }

        public virtual int getSelection() { checkWidget(); return selection; }

        public virtual void setSelection(int value)
        {
            checkWidget();
            value = System.Math.Max(minimum, System.Math.Min(maximum, value));
            if (value == selection) return;
            selection = value;
            sendEvent(SWT.Modify);
        }

        public virtual int getMinimum() { checkWidget(); return minimum; }
        public virtual void setMinimum(int value) { checkWidget(); if (value <= maximum) { minimum = value; if (selection < value) setSelection(value); } }
        public virtual int getMaximum() { checkWidget(); return maximum; }
        public virtual void setMaximum(int value) { checkWidget(); if (value >= minimum) { maximum = value; if (selection > value) setSelection(value); } }
        public virtual int getIncrement() { checkWidget(); return increment; }
        public virtual void setIncrement(int value) { checkWidget(); if (value >= 1) increment = value; }
        public virtual int getPageIncrement() { checkWidget(); return pageIncrement; }
        public virtual void setPageIncrement(int value) { checkWidget(); if (value >= 1) pageIncrement = value; }
        public virtual int getDigits() { checkWidget(); return digits; }
        public virtual void setDigits(int value) { checkWidget(); if (value < 0) SWT.error(SWT.ERROR_INVALID_ARGUMENT); digits = value; }
        public virtual int getTextLimit() { checkWidget(); return textLimit; }
        public virtual void setTextLimit(int limit) { checkWidget(); if (limit == 0) SWT.error(SWT.ERROR_CANNOT_BE_ZERO); textLimit = limit < 0 ? LIMIT : limit; }

        public virtual string getText()
        {
            checkWidget();
            if (digits == 0) return selection.ToString();
            var s = System.Math.Abs(selection).ToString().PadLeft(digits + 1, '0');
            return (selection < 0 ? "-" : "") + s.Substring(0, s.Length - digits) + "." + s.Substring(s.Length - digits);
        }

        public virtual void setValues(int selection, int minimum, int maximum, int digits, int increment, int pageIncrement)
        {
            checkWidget();
            if (maximum < minimum || digits < 0 || increment < 1 || pageIncrement < 1) return;
            this.minimum = minimum; this.maximum = maximum; this.digits = digits; this.increment = increment; this.pageIncrement = pageIncrement;
            setSelection(selection);
        }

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

        public virtual void addModifyListener(ModifyListener l) => addTypedListener(l, SWT.Modify);
        public virtual void removeModifyListener(ModifyListener l) => removeTypedListener(l, SWT.Modify);
        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
        public virtual void removeSelectionListener(SelectionListener l) => removeTypedListener(l, SWT.Selection, SWT.DefaultSelection);
    }
}
