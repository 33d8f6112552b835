// Stand-in for org.eclipse.swt.layout.RowData (a control's size hints in a RowLayout).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.layout
{
    public sealed class RowData : java.lang.Object
    {
        public int width = SWT.DEFAULT, height = SWT.DEFAULT;
        public bool exclude;

        public RowData() { }
        public RowData(int width, int height) { this.width = width; this.height = height; }
        public RowData(Point point) : this(point.x, point.y) { }
    }
}
