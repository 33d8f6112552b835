// Stand-in for org.eclipse.swt.layout.FormAttachment (an edge fixed to a fraction of the parent or to another control).
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.layout
{
    public sealed class FormAttachment : java.lang.Object
    {
        public int numerator, denominator = 100, offset, alignment;
        public Control control;

        public FormAttachment(int numerator) : this(numerator, 100, 0) { }
        public FormAttachment(int numerator, int offset) : this(numerator, 100, offset) { }

        public FormAttachment(int numerator, int denominator, int offset)
        {
            if (denominator == 0) SWT.error(SWT.ERROR_CANNOT_BE_ZERO);
            this.numerator = numerator; this.denominator = denominator; this.offset = offset;
        }

        public FormAttachment(Control control) : this(control, 0, SWT.DEFAULT) { }
        public FormAttachment(Control control, int offset) : this(control, offset, SWT.DEFAULT) { }

        public FormAttachment(Control control, int offset, int alignment)
        {
            this.control = control; this.offset = offset; this.alignment = alignment;
        }

        public override string toString() =>
            "{" + (control != null ? control.toString() : numerator + "/" + denominator) + (offset >= 0 ? " + " : " - ") + System.Math.Abs(offset) + "}";
    }
}
