// Stand-in for org.eclipse.jface.layout.TableColumnLayout (JFace): lays out a table's columns from their column data
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.layout
{
    public class TableColumnLayout : Layout
    {
        protected internal override org.eclipse.swt.graphics.Point computeSize(Composite composite, int wHint, int hHint, bool flushCache)
        {
            Control[] children = composite.getChildren();
            return children.Length == 0 ? new org.eclipse.swt.graphics.Point(0, 0) : children[0].computeSize(wHint, hHint, flushCache);
        }

        protected internal override void layout(Composite composite, bool flushCache)
        {
            org.eclipse.swt.graphics.Rectangle area = composite.getClientArea();
            foreach (Control child in composite.getChildren()) child.setBounds(area);
        }
    }
}
