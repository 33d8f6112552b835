// Stand-in for org.eclipse.jface.layout.GridDataFactory (JFace): builds GridData step by step and applies copies of it to controls
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.layout
{
    public sealed class GridDataFactory : java.lang.Object
    {
        private readonly GridData data;

        private GridDataFactory(GridData data) { this.data = data; }

        /// <summary>A factory that fills both ways without grabbing space.</summary>
        public static GridDataFactory fillDefaults() => new GridDataFactory(new GridData(SWT.FILL, SWT.FILL, false, false));

        public GridDataFactory align(int hAlign, int vAlign)
        {
            data.horizontalAlignment = hAlign;
            data.verticalAlignment = vAlign;
            return this;
        }

        public GridDataFactory grab(bool horizontal, bool vertical)
        {
            data.grabExcessHorizontalSpace = horizontal;
            data.grabExcessVerticalSpace = vertical;
            return this;
        }

        public GridDataFactory hint(int xHint, int yHint)
        {
            data.widthHint = xHint;
            data.heightHint = yHint;
            return this;
        }

        public GridDataFactory indent(int hIndent, int vIndent)
        {
            data.horizontalIndent = hIndent;
            data.verticalIndent = vIndent;
            return this;
        }

        public GridData create() => copy(data);

        public void applyTo(Control control) => control.setLayoutData(create());

        private static GridData copy(GridData d) => new GridData(d.horizontalAlignment, d.verticalAlignment, d.grabExcessHorizontalSpace, d.grabExcessVerticalSpace, d.horizontalSpan, d.verticalSpan)
        {
            widthHint = d.widthHint, heightHint = d.heightHint, horizontalIndent = d.horizontalIndent, verticalIndent = d.verticalIndent,
            minimumWidth = d.minimumWidth, minimumHeight = d.minimumHeight, exclude = d.exclude
        };
    }
}
