using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.controls
{
    /// <summary>
    /// Read-only styled text used as a label: it can hold style ranges and images but is not editable; SWT.WRAP
    /// wraps its lines.
    /// </summary>
    public class StyledLabel : StyledText
    {
        public StyledLabel(Composite parent, int style) : base(parent, style | SWT.READ_ONLY)
        {
            setEditable(false);
            if ((style & SWT.WRAP) != 0) setWordWrap(true);
        }
    }
}
